// Stand-in for the Codejock PropertyGrid interop assembly (namespace XtremePropertyGrid): only the
// types that part 003's event provider uses. There is no property-grid OCX here.
namespace XtremePropertyGrid
{
    /// <summary>
    /// The grid's event interface as a source interface; 003's provider implements it with plain
    /// add_X/remove_X methods, so it declares no C# events.
    /// </summary>
    public interface _DPropertyGridEvents_Event
    {
    }

    /// <summary>
    /// One sink per subscribed handler: the advise cookie and the handler of its one event.
    /// </summary>
    internal sealed class _DPropertyGridEvents_SinkHelper
    {
        public int m_dwCookie;
        public _DPropertyGridEvents_AfterEditEventHandler m_AfterEditDelegate;
        public _DPropertyGridEvents_CancelEditEventHandler m_CancelEditDelegate;
        public _DPropertyGridEvents_DblClickEventHandler m_DblClickDelegate;
        public _DPropertyGridEvents_EditChangedEventHandler m_EditChangedDelegate;
        public _DPropertyGridEvents_ExpandChangedEventHandler m_ExpandChangedDelegate;
        public _DPropertyGridEvents_InplaceButtonDownEventHandler m_InplaceButtonDownDelegate;
        public _DPropertyGridEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _DPropertyGridEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _DPropertyGridEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DPropertyGridEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _DPropertyGridEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DPropertyGridEvents_PropertySortChangedEventHandler m_PropertySortChangedDelegate;
        public _DPropertyGridEvents_RClickEventHandler m_RClickDelegate;
        public _DPropertyGridEvents_RequestEditEventHandler m_RequestEditDelegate;
        public _DPropertyGridEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        public _DPropertyGridEvents_ValueChangedEventHandler m_ValueChangedDelegate;
        public _DPropertyGridEvents_VerbClickEventHandler m_VerbClickDelegate;

        public _DPropertyGridEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }
}

// Stand-in for the Codejock PropertyGrid interop assembly (namespace XtremePropertyGrid): only the
// types that part 003's event provider uses. There is no property-grid OCX here.
namespace XtremePropertyGrid
{
    /// <summary>
    /// These delegates take no parameters, unlike the grid's interop delegates, which carry their
    /// event's arguments, such as the key and shift state for KeyDown.
    /// </summary>
    public delegate void _DPropertyGridEvents_AfterEditEventHandler();
    public delegate void _DPropertyGridEvents_CancelEditEventHandler();
    public delegate void _DPropertyGridEvents_DblClickEventHandler();
    public delegate void _DPropertyGridEvents_EditChangedEventHandler();
    public delegate void _DPropertyGridEvents_ExpandChangedEventHandler();
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler();
    public delegate void _DPropertyGridEvents_KeyDownEventHandler();
    public delegate void _DPropertyGridEvents_KeyUpEventHandler();
    public delegate void _DPropertyGridEvents_MouseDownEventHandler();
    public delegate void _DPropertyGridEvents_MouseMoveEventHandler();
    public delegate void _DPropertyGridEvents_MouseUpEventHandler();
    public delegate void _DPropertyGridEvents_PropertySortChangedEventHandler();
    public delegate void _DPropertyGridEvents_RClickEventHandler();
    public delegate void _DPropertyGridEvents_RequestEditEventHandler();
    public delegate void _DPropertyGridEvents_SelectionChangedEventHandler();
    public delegate void _DPropertyGridEvents_ValueChangedEventHandler();
    public delegate void _DPropertyGridEvents_VerbClickEventHandler();
}

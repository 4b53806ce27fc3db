/*
 * Connects .NET handlers to the events of a COM property grid through the standard
 * connection-point protocol. The first add call asks the container for the matching connection
 * point. Each add call then registers a new sink helper with Advise, stores the cookie and one
 * handler on it, and keeps it in a list shared by all event kinds. Each remove call finds the
 * first helper of the same kind whose handler is equal, unregisters it by its cookie, and if it
 * was the only helper left, releases the connection point and clears the state so the next add
 * starts over. All add and remove calls lock on the instance, and Dispose runs the object's
 * finalization step early.
 */
namespace XtremePropertyGrid
{
    using System;
    using System.Threading;
    using System.Reflection;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _DPropertyGridEvents_EventProvider : _DPropertyGridEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and read only by Init, to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add call, for every event kind together. It is null
        /// before the first add and again after the last helper is removed, and remove methods
        /// treat null as "nothing subscribed".
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The point that every helper is advised on. Null means either not yet looked up or
        /// released after the last removal; add methods test this field to decide whether to call
        /// Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Only stores the container, so constructing the provider contacts nothing. The cast
        /// throws InvalidCastException when the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public _DPropertyGridEvents_EventProvider(Object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Called only from add methods, under the lock, while m_ConnectionPoint is null. It looks
        /// up the container's connection point for the events interface identified by the GUID
        /// below, then starts a new empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint aConnectionPoints = null;
            // Identifies which outgoing interface of the container to connect to. Guid(byte[])
            // accepts exactly 16 bytes.
            Guid connectionPointGuid = new Guid(new Byte[] { 50, 230, 243, 253, 138, 156, 139, 72, 141, 45, 59, 68, 90, 143, 234, 96 });
            // With the interop signature used here, a failing HRESULT (for example, when the
            // container has no such point) is thrown as an exception. m_ConnectionPoint then stays
            // null, so the next add call tries the lookup again.
            m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointGuid, out aConnectionPoints);
            m_ConnectionPoint = (IConnectionPoint)aConnectionPoints;
            // Created after the lookup succeeds. The previous list, if any, was already set to
            // null by the removal that emptied it.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call creates its own helper and its own Advise connection, even when the same
        /// handler is already registered. Adding handler h twice therefore leaves two helpers with
        /// two different cookies, and it takes two remove calls to drop both.
        /// </summary>
        public void add_PropertySortChanged(_DPropertyGridEvents_PropertySortChangedEventHandler handler)
        {
            // Locking on this serializes every add and remove method of this object, so Init, the
            // list and the connection point are never changed by two calls at once. Any other code
            // that locks this instance contends for the same lock.
            Monitor.Enter(this);
            try
            {
                // Covers both the very first add and the first add after the last removal released
                // the point.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                // The helper is added to the list only after Advise succeeds. If Advise throws,
                // the list is unchanged and the finally block still releases the lock.
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                // Unadvise needs this cookie later, so it is stored on the helper; remove methods
                // can then reach it through the handler.
                eventSinkHelper.m_dwCookie = adviseCookie;
                // Only the PropertySortChanged slot is set. The remove methods for other events
                // skip this helper, because their slot on it is null.
                eventSinkHelper.m_PropertySortChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                // Exiting in finally keeps the lock from staying held when Init or Advise throws.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one registration: the first helper whose PropertySortChanged slot equals handler
        /// under Delegate.Equals (same target and method). A handler that was never added, or a
        /// call made while the list is null, leaves everything unchanged.
        /// </summary>
        public void remove_PropertySortChanged(_DPropertyGridEvents_PropertySortChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A null list means no helper of any kind exists, so there is nothing to unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    // count is read before RemoveAt, so it includes the helper being removed.
                    // count == 1 therefore means this was the last helper of any event kind, not
                    // just of this one.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The null test comes first because helpers created by other add methods
                        // leave this slot null.
                        if ((aEventSinkHelper.m_PropertySortChangedDelegate != null) &&
                                (aEventSinkHelper.m_PropertySortChangedDelegate.Equals(handler) == true))
                        {
                            // Removing an item while looping is safe here only because the loop
                            // stops right after; RemoveAt shifts the later entries down by one.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Ends just this helper's connection, using the cookie stored when it
                            // was added. Other helpers keep their own connections.
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Example: with list [PropertySortChanged], count is 1, so the point
                            // is released and both fields are cleared. With list
                            // [SelectionChanged, PropertySortChanged], count is 2, so only
                            // Unadvise runs and the point stays.
                            if (count == 1)
                            {
                                // Drops the runtime wrapper's reference to the COM point. Nulling
                                // the fields afterwards makes the next add call run Init rather
                                // than reuse the released wrapper.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed per call, which pairs one remove
                            // with one add.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Follows the same steps as every add method. The helper here carries only the
        /// SelectionChanged handler but shares the list and the connection point with all other
        /// kinds.
        /// </summary>
        public void add_SelectionChanged(_DPropertyGridEvents_SelectionChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                // The cookie is assigned before the handler, and both are set before the helper
                // becomes visible in the list.
                eventSinkHelper.m_SelectionChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the SelectionChanged slot, so the same delegate stored under another
        /// event's slot is left in place.
        /// </summary>
        public void remove_SelectionChanged(_DPropertyGridEvents_SelectionChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Helpers for other events have a null SelectionChanged slot and fail this
                        // test at once.
                        if ((aEventSinkHelper.m_SelectionChangedDelegate != null) &&
                                (aEventSinkHelper.m_SelectionChangedDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Clearing the list together with the point keeps the two fields
                                // in step: both null, or both set.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: after adding a PropertySortChanged handler and then this one, the list holds
        /// two helpers with two cookies on one point. Init ran only for the first of the two.
        /// </summary>
        public void add_ValueChanged(_DPropertyGridEvents_ValueChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                // From Advise until Unadvise, the container holds a reference to the helper and
                // can call it.
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_ValueChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// When the list is null, m_ConnectionPoint is null too, so returning without touching
        /// either field is consistent.
        /// </summary>
        public void remove_ValueChanged(_DPropertyGridEvents_ValueChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_ValueChangedDelegate != null) &&
                                (aEventSinkHelper.m_ValueChangedDelegate.Equals(handler) == true))
                        {
                            // Removing before Unadvise means a later scan no longer sees this
                            // helper, whether or not Unadvise succeeds.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// If Init throws here, the lock is still released and the field stays null, so a later add
        /// call retries the lookup.
        /// </summary>
        public void add_InplaceButtonDown(_DPropertyGridEvents_InplaceButtonDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_InplaceButtonDownDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// A linear scan over the helpers of every kind, so its cost grows with the total number of
        /// subscriptions, not just those for InplaceButtonDown.
        /// </summary>
        public void remove_InplaceButtonDown(_DPropertyGridEvents_InplaceButtonDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_InplaceButtonDownDelegate != null) &&
                                (aEventSinkHelper.m_InplaceButtonDownDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie is the only link between this helper and its registration
                            // on the COM side.
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The lock is held across the COM Advise call. Other threads adding or removing handlers
        /// on this provider wait until Advise returns.
        /// </summary>
        public void add_DblClick(_DPropertyGridEvents_DblClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_DblClickDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: after two adds of h, the list is [h, h]. The first remove matches index 0 with
        /// count 2 and only unadvises it. The second remove sees count 1 and also releases the
        /// point.
        /// </summary>
        public void remove_DblClick(_DPropertyGridEvents_DblClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_DblClickDelegate != null) &&
                                (aEventSinkHelper.m_DblClickDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Depends on the count taken before removal; reading Count after
                            // RemoveAt would give 0 in this case instead.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds one RClick registration. Handlers of other kinds that are already registered keep
        /// their cookies.
        /// </summary>
        public void add_RClick(_DPropertyGridEvents_RClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_RClickDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Returns quietly when no helper matches, for example after the handler was already
        /// removed once.
        /// </summary>
        public void remove_RClick(_DPropertyGridEvents_RClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_RClickDelegate != null) &&
                                (aEventSinkHelper.m_RClickDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds one VerbClick registration in the same way as the other add methods.
        /// </summary>
        public void add_VerbClick(_DPropertyGridEvents_VerbClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_VerbClickDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching VerbClick registration. The point is released only if it was
        /// the last helper left.
        /// </summary>
        public void remove_VerbClick(_DPropertyGridEvents_VerbClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_VerbClickDelegate != null) &&
                                (aEventSinkHelper.m_VerbClickDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// KeyUp and KeyDown get separate helpers even when one handler object serves both events.
        /// </summary>
        public void add_KeyUp(_DPropertyGridEvents_KeyUpEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_KeyUpDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removing a KeyUp handler never affects a KeyDown helper holding an equal delegate,
        /// because each remove reads only its own slot.
        /// </summary>
        public void remove_KeyUp(_DPropertyGridEvents_KeyUpEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_KeyUpDelegate != null) &&
                                (aEventSinkHelper.m_KeyUpDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: with one KeyUp helper registered, adding a KeyDown handler skips Init and grows
        /// the list from one to two.
        /// </summary>
        public void add_KeyDown(_DPropertyGridEvents_KeyDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_KeyDownDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Continuing that example: removing the KeyDown handler sees count 2, so it unadvises only
        /// that helper, and the KeyUp connection stays live.
        /// </summary>
        public void remove_KeyDown(_DPropertyGridEvents_KeyDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_KeyDownDelegate != null) &&
                                (aEventSinkHelper.m_KeyDownDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a CancelEdit handler on the shared connection point, looking it up first if
        /// needed.
        /// </summary>
        public void add_CancelEdit(_DPropertyGridEvents_CancelEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_CancelEditDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: with list [RequestEdit, CancelEdit], removing the CancelEdit handler sees count
        /// 2 and keeps the point for the RequestEdit helper.
        /// </summary>
        public void remove_CancelEdit(_DPropertyGridEvents_CancelEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_CancelEditDelegate != null) &&
                                (aEventSinkHelper.m_CancelEditDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a RequestEdit handler through its own helper and cookie.
        /// </summary>
        public void add_RequestEdit(_DPropertyGridEvents_RequestEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_RequestEditDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first RequestEdit helper whose delegate equals handler, matching with
        /// Delegate.Equals.
        /// </summary>
        public void remove_RequestEdit(_DPropertyGridEvents_RequestEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_RequestEditDelegate != null) &&
                                (aEventSinkHelper.m_RequestEditDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an AfterEdit handler. The helper is stored only after Advise has returned a
        /// cookie.
        /// </summary>
        public void add_AfterEdit(_DPropertyGridEvents_AfterEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_AfterEditDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one AfterEdit registration. If the list held only that helper, the point is
        /// released and both fields become null.
        /// </summary>
        public void remove_AfterEdit(_DPropertyGridEvents_AfterEditEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_AfterEditDelegate != null) &&
                                (aEventSinkHelper.m_AfterEditDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an ExpandChanged handler. It is one more connection on the same point, not a
        /// new point.
        /// </summary>
        public void add_ExpandChanged(_DPropertyGridEvents_ExpandChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_ExpandChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first equal ExpandChanged registration. Later duplicates stay until removed
        /// by further calls.
        /// </summary>
        public void remove_ExpandChanged(_DPropertyGridEvents_ExpandChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_ExpandChangedDelegate != null) &&
                                (aEventSinkHelper.m_ExpandChangedDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an EditChanged handler through a fresh helper.
        /// </summary>
        public void add_EditChanged(_DPropertyGridEvents_EditChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_EditChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one EditChanged registration, using the same count-before-removal rule for
        /// releasing the point.
        /// </summary>
        public void remove_EditChanged(_DPropertyGridEvents_EditChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_EditChangedDelegate != null) &&
                                (aEventSinkHelper.m_EditChangedDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a MouseMove handler. Each helper is a separate COM connection, so the
        /// container tracks every handler on its own.
        /// </summary>
        public void add_MouseMove(_DPropertyGridEvents_MouseMoveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_MouseMoveDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one MouseMove registration; a null list means no registration is left to remove.
        /// </summary>
        public void remove_MouseMove(_DPropertyGridEvents_MouseMoveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_MouseMoveDelegate != null) &&
                                (aEventSinkHelper.m_MouseMoveDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a MouseDown handler through its own helper and cookie.
        /// </summary>
        public void add_MouseDown(_DPropertyGridEvents_MouseDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_MouseDownDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first equal MouseDown registration and ends its connection by cookie.
        /// </summary>
        public void remove_MouseDown(_DPropertyGridEvents_MouseDownEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_MouseDownDelegate != null) &&
                                (aEventSinkHelper.m_MouseDownDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a MouseUp handler, running Init first when no point is held.
        /// </summary>
        public void add_MouseUp(_DPropertyGridEvents_MouseUpEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DPropertyGridEvents_SinkHelper eventSinkHelper =
                        new _DPropertyGridEvents_SinkHelper();
                Int32 adviseCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out adviseCookie);
                eventSinkHelper.m_dwCookie = adviseCookie;
                eventSinkHelper.m_MouseUpDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one MouseUp registration. When it was the only helper left, the provider returns
        /// to its initial state.
        /// </summary>
        public void remove_MouseUp(_DPropertyGridEvents_MouseUpEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _DPropertyGridEvents_SinkHelper aEventSinkHelper = (_DPropertyGridEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((aEventSinkHelper.m_MouseUpDelegate != null) &&
                                (aEventSinkHelper.m_MouseUpDelegate.Equals(handler) == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Does not take the lock used by the add and remove methods.
        /// </summary>
        public void Dispose()
        {
            // Invoking the virtual Finalize through reflection dispatches to the most derived
            // override, so this object's finalization step runs now on the calling thread. An
            // exception thrown inside it arrives wrapped in TargetInvocationException.
            typeof(Object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Keeps the garbage collector from running the same finalization a second time.
            GC.SuppressFinalize(this);
        }
    }
}

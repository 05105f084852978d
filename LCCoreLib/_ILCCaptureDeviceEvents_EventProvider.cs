/*
 * Lets .NET code subscribe handlers to a COM object's outgoing event interface through its
 * connection point. The constructor only stores the object as a connection point container, and
 * the first subscription looks up the connection point. Each add_ method registers a new sink
 * helper with Advise, keeps the returned cookie, and records the handler in that helper's slot for
 * one event. Each remove_ method finds the matching helper and unadvises it, and it releases the
 * connection point once no helpers remain. Every add and remove locks this instance, so they all
 * work on the same connection point and helper list one at a time.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace LCCoreLib
{

    /// <summary>
    /// Implements the add and remove accessors of the event interface for all nine events, with
    /// one pair per event that differs only in which delegate slot of the sink helper it uses.
    /// </summary>
    internal sealed partial class _ILCCaptureDeviceEvents_EventProvider : _ILCCaptureDeviceEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Set only by the constructor and used only by Init to look up the connection point. It is
        /// never cleared, so Init can run again after every helper has been removed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per subscription across all event types, and each helper carries
        /// exactly one delegate. It is null before the first subscription and again after the last
        /// one is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value means the connection point has not been looked up yet, or was released with
        /// the last removal. The add_ methods test it to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only under the lock and only when m_ConnectionPoint is null. It resolves the
        /// event interface's connection point and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint aConnectionPoint = null;
            // Identifies the outgoing event interface whose connection point is requested. It must
            // match the interface the sink helper implements.
            Guid aMyGUID = new Guid(new Byte[] { 173, 74, 25, 224, 87, 157, 187, 75, 153, 127, 46, 202, 92, 230, 204, 205 });
            // The ComTypes declaration turns a failing HRESULT into an exception. In that case
            // m_ConnectionPoint stays null and the helper list is left as it was, so the next add
            // retries the lookup.
            m_ConnectionPointContainer.FindConnectionPoint(ref aMyGUID, out aConnectionPoint);
            this.m_ConnectionPoint = aConnectionPoint;
            // Creating the list here rather than in the constructor keeps it in step with the
            // connection point, because both are cleared together when the last helper is removed.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// A new helper is created on every call. If the same handler is added twice, it gets two
        /// Advise connections and is invoked twice for each event from the engine.
        /// </summary>
        public void add_OnExecCaptureAction(_ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                // Passing bLockTaken by ref means the finally block calls Monitor.Exit only when
                // the lock was actually acquired, even if an exception interrupts Enter.
                Monitor.Enter(this, ref bLockTaken);

                // This is true on first use and after the last subscription of any event was
                // removed. In both cases Init looks up the connection point again.
                if (this.m_ConnectionPoint == null)
                    this.Init();

                // Each helper fills only one of its delegate slots. The remove_ methods rely on
                // this when they search by that slot.
                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                // Advise runs before the helper is stored. If it throws, nothing is added to the
                // list and the state stays as it was.
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                // The cookie is the only handle the remove path has for calling Unadvise on this
                // connection.
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnExecCaptureActionDelegate = h;
                // The list is shared by all events, so its count reflects subscriptions of every
                // kind, not only this one.
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper, in list order, whose OnExecCaptureAction slot is equal to
        /// h, so duplicates are removed one per call. If no helper matches, or the list is null,
        /// nothing changes.
        /// </summary>
        public void remove_OnExecCaptureAction(_ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                // The list is null before any add or after the last removal, so removing in those
                // states does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is read before any change. The loop always breaks right after
                    // RemoveAt, so the stale count is never used to index the shorter list.
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        // Helpers registered for other events leave this slot null and are
                        // skipped. Delegate Equals matches the same target and method, not only
                        // the same delegate instance.
                        if (aSinkHelper.m_OnExecCaptureActionDelegate != null && aSinkHelper.m_OnExecCaptureActionDelegate.Equals(h))
                        {
                            // The helper leaves the list before Unadvise. If Unadvise throws, the
                            // helper is already gone and cannot be found again by a later removal.
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            // nCount is the size before removal, so a value above 1 means other
                            // helpers, possibly for other events, are still advised. Example: with
                            // an error handler and a status handler subscribed, removing either
                            // sees 2 and keeps the connection point.
                            if (nCount > 1)
                                break;

                            // Reached only when the removed helper was the last one. Releasing the
                            // connection point and nulling both fields makes the next add run Init
                            // again and start with a fresh list.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Follows the same lock, lazy Init, Advise and store steps, but records h in the helper's
        /// OnChangeStatus slot.
        /// </summary>
        public void add_OnChangeStatus(_ILCCaptureDeviceEvents_OnChangeStatusEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnChangeStatusDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the OnChangeStatus slot. Like the other remove_ methods, it releases the
        /// connection point only when this was the last helper of any kind.
        /// </summary>
        public void remove_OnChangeStatus(_ILCCaptureDeviceEvents_OnChangeStatusEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnChangeStatusDelegate != null && aSinkHelper.m_OnChangeStatusDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an OnError handler through its own helper and Advise cookie. Errors are then
        /// delivered to each registered helper separately.
        /// </summary>
        public void add_OnError(_ILCCaptureDeviceEvents_OnErrorEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnErrorDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes the first helper whose OnError slot equals h. The connection point survives
        /// while helpers for any event remain.
        /// </summary>
        public void remove_OnError(_ILCCaptureDeviceEvents_OnErrorEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnErrorDelegate != null && aSinkHelper.m_OnErrorDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers h in a new helper's OnChangeConfig slot after making sure the connection point
        /// exists.
        /// </summary>
        public void add_OnChangeConfig(_ILCCaptureDeviceEvents_OnChangeConfigEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnChangeConfigDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Searches only the OnChangeConfig slots. When no helper matches, the list and the
        /// connection point stay untouched.
        /// </summary>
        public void remove_OnChangeConfig(_ILCCaptureDeviceEvents_OnChangeConfigEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnChangeConfigDelegate != null && aSinkHelper.m_OnChangeConfigDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same subscription steps, storing h as the helper's OnDetectedMotion delegate. A failing
        /// Advise leaves the list unchanged.
        /// </summary>
        public void add_OnDetectedMotion(_ILCCaptureDeviceEvents_OnDetectedMotionEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnDetectedMotionDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one OnDetectedMotion subscription. If it was the very last helper, the
        /// connection point and list are released.
        /// </summary>
        public void remove_OnDetectedMotion(_ILCCaptureDeviceEvents_OnDetectedMotionEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnDetectedMotionDelegate != null && aSinkHelper.m_OnDetectedMotionDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Advises a new helper whose OnStartRec slot holds h and keeps it in the shared list.
        /// </summary>
        public void add_OnStartRec(_ILCCaptureDeviceEvents_OnStartRecEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnStartRecDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches h against OnStartRec slots only. Other events' helpers count toward nCount, so
        /// they keep the connection point alive.
        /// </summary>
        public void remove_OnStartRec(_ILCCaptureDeviceEvents_OnStartRecEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnStartRecDelegate != null && aSinkHelper.m_OnStartRecDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds an OnEndRec subscription. Calling it twice with one handler gives two connections,
        /// and both must be removed separately.
        /// </summary>
        public void add_OnEndRec(_ILCCaptureDeviceEvents_OnEndRecEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnEndRecDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching OnEndRec helper and unadvises its cookie before deciding
        /// whether to release the connection point.
        /// </summary>
        public void remove_OnEndRec(_ILCCaptureDeviceEvents_OnEndRecEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnEndRecDelegate != null && aSinkHelper.m_OnEndRecDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a helper for OnChangeVideoSize under the same lock as every other
        /// accessor.
        /// </summary>
        public void add_OnChangeVideoSize(_ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnChangeVideoSizeDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes an OnChangeVideoSize handler. It does nothing when the list is null.
        /// </summary>
        public void remove_OnChangeVideoSize(_ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnChangeVideoSizeDelegate != null && aSinkHelper.m_OnChangeVideoSizeDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an OnCreatedRecFile handler. Init runs here if no other subscription currently
        /// exists.
        /// </summary>
        public void add_OnCreatedRecFile(_ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint == null)
                    this.Init();

                _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = new _ILCCaptureDeviceEvents_SinkHelper();
                Int32 nCookie = 0;
                this.m_ConnectionPoint.Advise(aSinkHelper, out nCookie);
                aSinkHelper.m_dwCookie = nCookie;
                aSinkHelper.m_OnCreatedRecFileDelegate = h;
                this.m_aEventSinkHelpers.Add(aSinkHelper);
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one OnCreatedRecFile subscription. The release branch clears the shared state,
        /// so the next add for any event looks up the connection point again.
        /// </summary>
        public void remove_OnCreatedRecFile(_ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler h)
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_aEventSinkHelpers != null)
                {
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        _ILCCaptureDeviceEvents_SinkHelper aSinkHelper = (_ILCCaptureDeviceEvents_SinkHelper)this.m_aEventSinkHelpers[nIndex];

                        if (aSinkHelper.m_OnCreatedRecFileDelegate != null && aSinkHelper.m_OnCreatedRecFileDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(nIndex);
                            this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                            if (nCount > 1)
                                break;

                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only stores the object. No connection point lookup or Advise happens until the first
        /// add_ call.
        /// </summary>
        public _ILCCaptureDeviceEvents_EventProvider(Object RCWObject)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
        }

        public void Dispose()
        {
            // Calls Finalize directly; it is the provider's own cleanup method, not a destructor, so
            // the runtime never calls it a second time.
            Finalize();

            GC.SuppressFinalize(this);
        }
    }

}

/*
 * Forwards callbacks from a COM capture-manager object to managed delegates through the standard
 * connection-point protocol. The event provider wraps the source's IConnectionPointContainer and
 * looks up the connection point for the manager's event interface on the first subscription. For
 * each handler added, it creates a separate sink helper, advises it and keeps it in a list
 * together with its cookie. When the source calls a sink, the sink invokes only the delegate it
 * was created for and ignores every other callback. Removing a handler unadvises its sink, and
 * removing the last sink releases the connection point, so the next subscription looks it up
 * again.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LCCoreLib {

    #region _ILCCaptureManagerEvents_SinkHelper

    /// <summary>Help class which implements an event sink.</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ILCCaptureManagerEvents_SinkHelper : _ILCCaptureManagerEvents
    {
        /// <summary>Delegate for event ILCCaptureManagerEvents.OnAddDevice.</summary>
        public _ILCCaptureManagerEvents_OnAddDeviceEventHandler m_OnAddDeviceDelegate = null;

        /// <summary>Delegate for event ILCCaptureManagerEvents.OnDelDevice.</summary>
        public _ILCCaptureManagerEvents_OnDelDeviceEventHandler m_OnDelDeviceDelegate = null;

        /// <summary>Delegate for event ILCCaptureManagerEvents.OnLoad.</summary>
        public _ILCCaptureManagerEvents_OnLoadEventHandler m_OnLoadDelegate = null;

        /// <summary>Delegate for event ILCCaptureManagerEvents.OnSave.</summary>
        public _ILCCaptureManagerEvents_OnSaveEventHandler m_OnSaveDelegate = null;
        
        /// <summary>Holds the value for the cookie established by the client, for use by the event supplier.</summary>
        public int m_dwCookie = 0;
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureManagerEvents.OnAddDevice event. </summary>
        /// <param name="pDevice">The device that was added.</param>
        public void OnAddDevice(object pDevice)
        {
            // Each sink is advised for the whole event interface, so the source calls every method
            // on every sink. Only a sink created by add_OnAddDevice has this delegate set, and all
            // other sinks return here without doing anything.
            if (m_OnAddDeviceDelegate != null)
            {
                // The argument is passed through unchanged. Two subscribed handlers mean two
                // sinks, so the source calls this method once per sink.
                m_OnAddDeviceDelegate(pDevice);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureManagerEvents.OnDelDevice event. </summary>
        /// <param name="DeviceIndex">The index the device had in the list.</param>
        /// <param name="pDevice">The device that was removed.</param>
        public void OnDelDevice(int DeviceIndex, object pDevice)
        {
            // Sinks made for other events leave this field null, so the check keeps an OnDelDevice
            // callback from failing on them.
            if (m_OnDelDeviceDelegate != null)
            {
                m_OnDelDeviceDelegate(DeviceIndex, pDevice);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureManagerEvents.OnLoad event. </summary>
        public void OnLoad()
        {
            // A parameterless callback; only a sink created by add_OnLoad gets past this check.
            if (m_OnLoadDelegate != null)
            {
                m_OnLoadDelegate();
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureManagerEvents.OnSave event. </summary>
        public void OnSave()
        {
            // A parameterless callback; only a sink created by add_OnSave gets past this check.
            if (m_OnSaveDelegate != null)
            {
                m_OnSaveDelegate();
            }
        }
        
        /// <summary>Class constructor.</summary>
        internal _ILCCaptureManagerEvents_SinkHelper()
        { 
        }
    }
    #endregion

    #region _ILCCaptureManagerEvents_EventProvider

    /// <summary>Class that provides the _ILCCaptureManagerEvents_Event event.</summary>
    internal sealed partial class _ILCCaptureManagerEvents_EventProvider : _ILCCaptureManagerEvents_Event, IDisposable
    {

        #region Private Member variables.

        /// <summary>Connection point container of the event source.</summary>
        private IConnectionPointContainer m_ConnectionPointContainer = null;
        
        /// <summary>Collection of event sinks.</summary>
        private ArrayList m_aEventSinkHelpers = null;

        /// <summary>Reference to the connection point for this event.</summary>
        private IConnectionPoint m_ConnectionPoint = null;
        
        #endregion
        
        /// <summary>Initializes event handling.</summary>
        private void Init()
        {
            // Called from the add_ methods under the lock whenever no connection point is held.
            // That is both the first subscription and any subscription after the last handler was
            // removed.
            IConnectionPoint tmpConnectionPoint = null;
            // Builds the IID of the manager's event interface from its sixteen bytes. The
            // connection point container uses it to choose the outgoing interface this provider
            // listens on.
            Guid tmpIID = new Guid(new byte[] { 152, 61, 140, 152, 44, 91, 156, 78, 147, 114, 199, 126, 70, 242, 79, 6 });
            // If this lookup throws, m_ConnectionPoint stays null, so the next add_ call tries
            // Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            // A new list is made each time. The old one was set to null when the last sink was
            // removed, so sinks from an earlier round never mix with new ones.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>Adds an event handler to the OnAddDevice event.</summary>
        public void add_OnAddDevice(_ILCCaptureManagerEvents_OnAddDeviceEventHandler handler)
        {
            // Locking on the provider instance makes all add_ and remove_ calls mutually
            // exclusive. This keeps the connection point, the sink list and their lazy setup and
            // teardown consistent across threads.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // A new sink is made for every subscription, even for a handler already added.
                // Adding the same delegate twice yields two sinks and two calls per event.
                _ILCCaptureManagerEvents_SinkHelper eventSink = new _ILCCaptureManagerEvents_SinkHelper();
                int cookie;
                // Advise registers the sink with the source and returns a cookie. From this call
                // on, the source may call the sink; an event arriving before the delegate is
                // assigned below is dropped by the sink's null check.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Setting only this delegate ties the sink to OnAddDevice, and remove_OnAddDevice
                // finds the sink again by comparing exactly this field.
                eventSink.m_OnAddDeviceDelegate = handler;
                // The list keeps the sink alive while the source may still call it, and keeps its
                // cookie available for Unadvise.
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        
        /// <summary>Removes an event handler from the OnAddDevice event.</summary>
        public void remove_OnAddDevice(_ILCCaptureManagerEvents_OnAddDeviceEventHandler handler)
        {
            // Uses the same lock as the add_ methods, so a removal never interleaves with an add
            // that is creating or advising a sink.
            lock (this)
            {
                // The list is null before the first add and after the last removal, and removal is
                // then a no-op. Removing a handler that was never added also changes nothing.
                if (m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal, so the loop must stop right after
                    // RemoveAt; the break below ensures that.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _ILCCaptureManagerEvents_SinkHelper eventSink = (_ILCCaptureManagerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate equality compares target and method, so an equal delegate built
                        // later also matches. Only the first matching sink is removed, so a
                        // handler added twice must be removed twice.
                        if ((eventSink.m_OnAddDeviceDelegate != null) && eventSink.m_OnAddDeviceDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie saved at Advise identifies this sink's connection; after
                            // Unadvise the source no longer calls the sink.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // cnt still holds the size before removal, so 1 means this was the
                            // last sink of any event type. Example: with one OnLoad sink and one
                            // OnSave sink, removing OnSave sees cnt 2 and keeps the connection
                            // point.
                            if (cnt <= 1)
                            {
                                // Releasing the connection point and clearing both fields returns
                                // the provider to its starting state, so the next add_ call runs
                                // Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>Adds an event handler to the OnDelDevice event.</summary>
        public void add_OnDelDevice(_ILCCaptureManagerEvents_OnDelDeviceEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ILCCaptureManagerEvents_SinkHelper eventSink = new _ILCCaptureManagerEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // This sink forwards only OnDelDevice callbacks, whose handler receives an int and
                // an object.
                eventSink.m_OnDelDeviceDelegate = handler;
                m_aEventSinkHelpers.Add(eventSink);
            }
        }

        /// <summary>Removes an event handler from the OnDelDevice event.</summary>
        public void remove_OnDelDevice(_ILCCaptureManagerEvents_OnDelDeviceEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _ILCCaptureManagerEvents_SinkHelper eventSink = (_ILCCaptureManagerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks created for other events have this field null and are skipped, so
                        // this call removes only an OnDelDevice subscription.
                        if ((eventSink.m_OnDelDeviceDelegate != null) && eventSink.m_OnDelDeviceDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if (cnt <= 1)
                            {
                                // Reached only when the sink just unadvised was the last of all
                                // event types, not just the last OnDelDevice sink.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>Adds an event handler to the OnLoad event.</summary>
        public void add_OnLoad(_ILCCaptureManagerEvents_OnLoadEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ILCCaptureManagerEvents_SinkHelper eventSink = new _ILCCaptureManagerEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // This sink forwards only OnLoad callbacks; its other delegate fields stay null.
                eventSink.m_OnLoadDelegate = handler;
                m_aEventSinkHelpers.Add(eventSink);
            }
        }

        /// <summary>Removes an event handler from the OnLoad event.</summary>
        public void remove_OnLoad(_ILCCaptureManagerEvents_OnLoadEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _ILCCaptureManagerEvents_SinkHelper eventSink = (_ILCCaptureManagerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only the first sink whose OnLoad delegate equals the handler is removed,
                        // because of the break below.
                        if ((eventSink.m_OnLoadDelegate != null) && eventSink.m_OnLoadDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if (cnt <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>Adds an event handler to the OnSave event.</summary>
        public void add_OnSave(_ILCCaptureManagerEvents_OnSaveEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ILCCaptureManagerEvents_SinkHelper eventSink = new _ILCCaptureManagerEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // This sink forwards only OnSave callbacks; its other delegate fields stay null.
                eventSink.m_OnSaveDelegate = handler;
                m_aEventSinkHelpers.Add(eventSink);
            }
        }

        /// <summary>Removes an event handler from the OnSave event.</summary>
        public void remove_OnSave(_ILCCaptureManagerEvents_OnSaveEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _ILCCaptureManagerEvents_SinkHelper eventSink = (_ILCCaptureManagerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only sinks whose OnSave delegate is set can match; the others are
                        // skipped.
                        if ((eventSink.m_OnSaveDelegate != null) && eventSink.m_OnSaveDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if (cnt <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>Class constructor.</summary>
        public _ILCCaptureManagerEvents_EventProvider(object container)
        { 
            // The cast throws InvalidCastException unless the source implements
            // IConnectionPointContainer. No connection point is looked up until the first add_
            // call.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>Dispose method</summary>
        public void Dispose()
        {
            // Runs the provider's Finalize cleanup directly.
            Finalize();
            // Finalize is not a destructor, so the garbage collector never runs the same cleanup a
            // second time.
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region _ILCCaptureDeviceEvents_SinkHelper

    /// <summary>Help class which implements an event sink.</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ILCCaptureDeviceEvents_SinkHelper : _ILCCaptureDeviceEvents
    {
        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnExecCaptureAction.</summary>
        public _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler m_OnExecCaptureActionDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnChangeStatus.</summary>
        public _ILCCaptureDeviceEvents_OnChangeStatusEventHandler m_OnChangeStatusDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnError.</summary>
        public _ILCCaptureDeviceEvents_OnErrorEventHandler m_OnErrorDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnChangeConfig.</summary>
        public _ILCCaptureDeviceEvents_OnChangeConfigEventHandler m_OnChangeConfigDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnDetectedMotion.</summary>
        public _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler m_OnDetectedMotionDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnStartRec.</summary>
        public _ILCCaptureDeviceEvents_OnStartRecEventHandler m_OnStartRecDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnEndRec.</summary>
        public _ILCCaptureDeviceEvents_OnEndRecEventHandler m_OnEndRecDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnChangeVideoSize.</summary>
        public _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler m_OnChangeVideoSizeDelegate = null;

        /// <summary>Delegate for event ILCCaptureDeviceEvents.OnCreatedRecFile.</summary>
        public _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler m_OnCreatedRecFileDelegate = null;
        
        /// <summary>Holds the value for the cookie established by the client, for use by the event supplier.</summary>
        public int m_dwCookie = 0;
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnExecCaptureAction event. </summary>
        /// <param name="pDevice">The device that ran the action.</param>
        /// <param name="ActionTime">When the action ran.</param>
        /// <param name="Trigger">What caused the action, an ActionTrigger value.</param>
        public void OnExecCaptureAction(object pDevice, System.DateTime ActionTime, int Trigger)
        {
            // Device sinks follow the same pattern as the manager sink: a sink made for one device
            // event has only that delegate set, and calls for any other method return here at
            // once.
            if (m_OnExecCaptureActionDelegate != null)
            {
                // The object, timestamp and integer are forwarded exactly as the source supplied
                // them.
                m_OnExecCaptureActionDelegate(pDevice, ActionTime, Trigger);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnChangeStatus event. </summary>
        /// <param name="pDevice">The device whose status changed.</param>
        /// <param name="Status">The new status, a combination of Status values.</param>
        public void OnChangeStatus(object pDevice, int Status)
        {
            // Only a sink holding an OnChangeStatus handler forwards the object and its integer
            // status value.
            if (m_OnChangeStatusDelegate != null)
            {
                m_OnChangeStatusDelegate(pDevice, Status);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnError event. </summary>
        /// <param name="pDevice">The device that failed.</param>
        /// <param name="ErrCode">The error, an ErrorCode value.</param>
        /// <param name="Parameter">A value that goes with the error.</param>
        public void OnError(object pDevice, int ErrCode, int Parameter)
        {
            // Both integers reach the handler in the order the source passed them.
            if (m_OnErrorDelegate != null)
            {
                m_OnErrorDelegate(pDevice, ErrCode, Parameter);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnChangeConfig event. </summary>
        /// <param name="pDevice">The device whose configuration changed.</param>
        /// <param name="ConfigType">The areas changed, a combination of ConfigType values.</param>
        public void OnChangeConfig(object pDevice, int ConfigType)
        {
            // A null delegate means the sink was made for another device event, and the
            // configuration change is ignored here.
            if (m_OnChangeConfigDelegate != null)
            {
                m_OnChangeConfigDelegate(pDevice, ConfigType);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnDetectedMotion event. </summary>
        /// <param name="pDevice">The device that detected motion.</param>
        /// <param name="DetectedTime">When the motion was detected.</param>
        public void OnDetectedMotion(object pDevice, System.DateTime DetectedTime)
        {
            // The timestamp is passed on as the source supplied it, with no conversion.
            if (m_OnDetectedMotionDelegate != null)
            {
                m_OnDetectedMotionDelegate(pDevice, DetectedTime);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnStartRec event. </summary>
        /// <param name="pDevice">The device that started recording.</param>
        public void OnStartRec(object pDevice)
        {
            // A one-argument callback; only the sink holding an OnStartRec handler reacts.
            if (m_OnStartRecDelegate != null)
            {
                m_OnStartRecDelegate(pDevice);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnEndRec event. </summary>
        /// <param name="pDevice">The device that stopped recording.</param>
        public void OnEndRec(object pDevice)
        {
            // A one-argument callback; only the sink holding an OnEndRec handler reacts.
            if (m_OnEndRecDelegate != null)
            {
                m_OnEndRecDelegate(pDevice);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnChangeVideoSize event. </summary>
        /// <param name="pDevice">The device whose video size changed.</param>
        /// <param name="lWidth">The new width.</param>
        /// <param name="lHeight">The new height.</param>
        public void OnChangeVideoSize(object pDevice, int lWidth, int lHeight)
        {
            // The two integers are passed through in the source's order, without checks on their
            // values.
            if (m_OnChangeVideoSizeDelegate != null)
            {
                m_OnChangeVideoSizeDelegate(pDevice, lWidth, lHeight);
            }
        }
        
        /// <summary>Wraps the method defined by the managed event sink for the ILCCaptureDeviceEvents.OnCreatedRecFile event. </summary>
        /// <param name="pDevice">The device that is recording.</param>
        /// <param name="strFilePath">The path of the new recording file.</param>
        public void OnCreatedRecFile(object pDevice, string strFilePath)
        {
            // The string is handed to the handler as received, including null if the source sends
            // none.
            if (m_OnCreatedRecFileDelegate != null)
            {
                m_OnCreatedRecFileDelegate(pDevice, strFilePath);
            }
        }
        
        /// <summary>Class constructor.</summary>
        internal _ILCCaptureDeviceEvents_SinkHelper()
        { 
        }
    }
    #endregion
}

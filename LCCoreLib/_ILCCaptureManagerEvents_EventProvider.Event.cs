/*
 * The other part of the manager's event provider: joins the _ILCCaptureManagerEvents_Event
 * interface to the provider's add_ and remove_ methods, so that "manager.OnSave += handler" reaches
 * the connection point, and holds the Finalize cleanup that Dispose runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LCCoreLib {

    internal sealed partial class _ILCCaptureManagerEvents_EventProvider
    {
        /// <summary>Subscribes and unsubscribes OnAddDevice handlers.</summary>
        event _ILCCaptureManagerEvents_OnAddDeviceEventHandler _ILCCaptureManagerEvents_Event.OnAddDevice
        {
            add { add_OnAddDevice(value); }
            remove { remove_OnAddDevice(value); }
        }

        /// <summary>Subscribes and unsubscribes OnDelDevice handlers.</summary>
        event _ILCCaptureManagerEvents_OnDelDeviceEventHandler _ILCCaptureManagerEvents_Event.OnDelDevice
        {
            add { add_OnDelDevice(value); }
            remove { remove_OnDelDevice(value); }
        }

        /// <summary>Subscribes and unsubscribes OnLoad handlers.</summary>
        event _ILCCaptureManagerEvents_OnLoadEventHandler _ILCCaptureManagerEvents_Event.OnLoad
        {
            add { add_OnLoad(value); }
            remove { remove_OnLoad(value); }
        }

        /// <summary>Subscribes and unsubscribes OnSave handlers.</summary>
        event _ILCCaptureManagerEvents_OnSaveEventHandler _ILCCaptureManagerEvents_Event.OnSave
        {
            add { add_OnSave(value); }
            remove { remove_OnSave(value); }
        }

        /// <summary>Finalize method: unadvises every sink still listed and releases the connection point.</summary>
        public void Finalize()
        {
            lock (this)
            {
                // A finalizer must not throw, so any failure of the source ends the cleanup quietly.
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        foreach (_ILCCaptureManagerEvents_SinkHelper eventSink in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        }
                        // Both fields are cleared before the release, which only a COM object accepts.
                        IConnectionPoint connectionPoint = m_ConnectionPoint;
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                        Marshal.ReleaseComObject(connectionPoint);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

/*
 * The other part of the device's event provider: joins the _ILCCaptureDeviceEvents_Event interface
 * to the provider's add_ and remove_ methods, so that "device.OnError += h" reaches the connection
 * point, and holds the Finalize cleanup that Dispose runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace LCCoreLib
{

    internal sealed partial class _ILCCaptureDeviceEvents_EventProvider
    {
        /// <summary>
        /// Subscribes and unsubscribes OnExecCaptureAction handlers through add_OnExecCaptureAction and remove_OnExecCaptureAction.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler _ILCCaptureDeviceEvents_Event.OnExecCaptureAction
        {
            add { this.add_OnExecCaptureAction(value); }
            remove { this.remove_OnExecCaptureAction(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnChangeStatus handlers through add_OnChangeStatus and remove_OnChangeStatus.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnChangeStatusEventHandler _ILCCaptureDeviceEvents_Event.OnChangeStatus
        {
            add { this.add_OnChangeStatus(value); }
            remove { this.remove_OnChangeStatus(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnError handlers through add_OnError and remove_OnError.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnErrorEventHandler _ILCCaptureDeviceEvents_Event.OnError
        {
            add { this.add_OnError(value); }
            remove { this.remove_OnError(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnChangeConfig handlers through add_OnChangeConfig and remove_OnChangeConfig.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnChangeConfigEventHandler _ILCCaptureDeviceEvents_Event.OnChangeConfig
        {
            add { this.add_OnChangeConfig(value); }
            remove { this.remove_OnChangeConfig(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnDetectedMotion handlers through add_OnDetectedMotion and remove_OnDetectedMotion.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler _ILCCaptureDeviceEvents_Event.OnDetectedMotion
        {
            add { this.add_OnDetectedMotion(value); }
            remove { this.remove_OnDetectedMotion(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnStartRec handlers through add_OnStartRec and remove_OnStartRec.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnStartRecEventHandler _ILCCaptureDeviceEvents_Event.OnStartRec
        {
            add { this.add_OnStartRec(value); }
            remove { this.remove_OnStartRec(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnEndRec handlers through add_OnEndRec and remove_OnEndRec.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnEndRecEventHandler _ILCCaptureDeviceEvents_Event.OnEndRec
        {
            add { this.add_OnEndRec(value); }
            remove { this.remove_OnEndRec(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnChangeVideoSize handlers through add_OnChangeVideoSize and remove_OnChangeVideoSize.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler _ILCCaptureDeviceEvents_Event.OnChangeVideoSize
        {
            add { this.add_OnChangeVideoSize(value); }
            remove { this.remove_OnChangeVideoSize(value); }
        }

        /// <summary>
        /// Subscribes and unsubscribes OnCreatedRecFile handlers through add_OnCreatedRecFile and remove_OnCreatedRecFile.
        /// </summary>
        event _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler _ILCCaptureDeviceEvents_Event.OnCreatedRecFile
        {
            add { this.add_OnCreatedRecFile(value); }
            remove { this.remove_OnCreatedRecFile(value); }
        }

        /// <summary>
        /// Unadvises every helper still listed and releases the connection point, under the same
        /// lock as the accessors. It never throws, as a finalizer must not.
        /// </summary>
        public void Finalize()
        {
            bool bLockTaken = false;
            try
            {
                Monitor.Enter(this, ref bLockTaken);

                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ILCCaptureDeviceEvents_SinkHelper aSinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                    // Both fields are cleared before the release, which only a COM object accepts.
                    IConnectionPoint aConnectionPoint = this.m_ConnectionPoint;
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                    Marshal.ReleaseComObject(aConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (bLockTaken)
                    Monitor.Exit(this);
            }
        }
    }

}

/*
 * Binds a creatable COM class, identified by its CLSID, so that constructing it with new asks COM
 * to create the native capture-device object. Every method is an extern forwarding stub that
 * carries the same DispId as its ILCCaptureDevice counterpart. The nine events are raised by the
 * native object through the event interface named in ComSourceInterfaces. All device state lives
 * in the COM object behind the wrapper, not in managed fields.
 */
namespace LCCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so callers reach the object
    /// only through the interfaces listed. The ComSourceInterfaces string is a list of interface
    /// names ended by a double null, and here it holds one entry.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("27ab5d76-deec-4af4-a49f-2519c27e0559"), ComSourceInterfaces("LCCoreLib._ILCCaptureDeviceEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class LCCaptureDeviceClass : ILCCaptureDevice, LCCaptureDevice, _ILCCaptureDeviceEvents_Event
    {
        /// <summary>
        /// Each stub has no managed body; the runtime routes the call to the native object. Keep
        /// each DispId equal to the one on the matching ILCCaptureDevice member, because late-bound
        /// callers find the method by that number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void InitializeFromXML([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SaveToXML();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LockPreviewMap([In] uint TimeoutMS);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnlockPreviewMap();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartRec([In, MarshalAs(UnmanagedType.BStr)] string bstrOutDir, [In, MarshalAs(UnmanagedType.BStr)] string bstrRecName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void StopRec();
        /// <summary>
        /// The returned stream refers to data held by the native side. Read it through RemoteRead
        /// and RemoteSeek on the IStream declared in this library.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IStream SnapShot();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern void StartMonitoring();
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopMonitoring();
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Connect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern void Disconnect();
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDeviceConfig();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern void SetRecConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)]
        public virtual extern string GetRecConfig();
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMonitoringConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMonitoringConfig();
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetTimerConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
        public virtual extern string GetTimerConfig();
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetManualConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetManualConfig();
        /// <summary>
        /// The trigger goes through unchanged and the wrapper adds no validation, so any rule about
        /// allowed values is enforced only by the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        public virtual extern void DoCaptureAction([In] int Trigger);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
        public virtual extern void DoCaptureActionByXML([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBroadcastConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern string GetBroadcastConfig();
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceConnectionConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        public virtual extern string GetDeviceConnectionConfig();
        [return: MarshalAs(UnmanagedType.Interface)][DispId(0x26), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern IStream GetCurrentAudioFrame();
        /// <summary>
        /// A failing native call throws, and the out values must not be used after that.
        /// </summary>
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioStreamInfo(out int BitsPerSample, out int Channels, out int SamplesPerSec);
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InvertVideo([In] bool v, [In] bool h);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableAudioOutput([In] bool newVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)]
        public virtual extern void RotateVideo([In] int newVal);
        [DispId(0x2d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern float GetCurrentSensorVal();
        /// <summary>
        /// The handle crosses as a 32-bit int under the OLE_HANDLE alias, so a pointer-sized window
        /// handle must be converted to int before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)]
        public virtual extern void ShowSettingDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
        /// <summary>
        /// The VARIANT result arrives as a boxed object whose type depends on what the native side
        /// stores, so callers should test it before they cast.
        /// </summary>
        [DispId(0x2f), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetCurrentPreviewImage();
        /// <summary>
        /// Attaching a handler with += to any of these events connects a managed sink to the native
        /// object's connection point for the event interface named above.
        /// </summary>
        public virtual extern event _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler OnExecCaptureAction;
        public virtual extern event _ILCCaptureDeviceEvents_OnChangeStatusEventHandler OnChangeStatus;
        public virtual extern event _ILCCaptureDeviceEvents_OnErrorEventHandler OnError;
        public virtual extern event _ILCCaptureDeviceEvents_OnChangeConfigEventHandler OnChangeConfig;
        public virtual extern event _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler OnDetectedMotion;
        public virtual extern event _ILCCaptureDeviceEvents_OnStartRecEventHandler OnStartRec;
        public virtual extern event _ILCCaptureDeviceEvents_OnEndRecEventHandler OnEndRec;
        public virtual extern event _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler OnChangeVideoSize;
        public virtual extern event _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler OnCreatedRecFile;
    }
}

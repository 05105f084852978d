/*
 * Declares the managed view of a COM capture-device interface, which the runtime binds to a native
 * object by the GUID on the interface. Every member forwards straight to native code, so the
 * managed side holds no state of its own. Configuration goes in and out as XML strings marshaled
 * as BSTRs. Snapshot and audio data come back as IStream objects, and the preview image comes back
 * as a VARIANT. The creatable class in this library implements each member again with the same
 * DispId.
 */
namespace LCCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The dual flags let callers bind either early through the vtable or late through IDispatch by
    /// DispId. Vtable slots follow the declaration order of the members below, so moving, inserting
    /// or removing a member shifts every later slot and breaks early-bound calls. Changing a DispId
    /// breaks late-bound calls.
    /// </summary>
    [Guid("FC1CE34E-50EB-44FD-B61C-F7DDB2E83281"), ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ILCCaptureDevice
    {
        /// <summary>
        /// The whole device description goes in as one BSTR, and SaveToXML hands one back. The
        /// marshaler converts each string in both directions, so no BSTR handling is needed on the
        /// managed side.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeFromXML([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        string SaveToXML();
        /// <summary>
        /// The timeout is an unsigned 32-bit millisecond count, so a negative value cannot be
        /// passed. Nothing in this declaration forces a call to UnlockPreviewMap after this one, so
        /// callers must keep the two calls paired.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void LockPreviewMap([In] uint TimeoutMS);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void UnlockPreviewMap();
        /// <summary>
        /// Both the output directory and the recording name are marshaled as BSTRs, and a null
        /// string reaches native code as a null BSTR.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void StartRec([In, MarshalAs(UnmanagedType.BStr)] string bstrOutDir, [In, MarshalAs(UnmanagedType.BStr)] string bstrRecName);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void StopRec();
        /// <summary>
        /// The result is a COM stream interface, not a byte array. Callers read the snapshot data
        /// through the IStream methods declared in this library.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)][DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        IStream SnapShot();
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void StartMonitoring();
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void StopMonitoring();
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        void Connect();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        void Disconnect();
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        void SetDeviceConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)]
        string GetDeviceConfig();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        void SetRecConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        string GetRecConfig();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)]
        void SetMonitoringConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [return: MarshalAs(UnmanagedType.BStr)][DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)]
        string GetMonitoringConfig();
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        void SetTimerConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)][return: MarshalAs(UnmanagedType.BStr)]
        string GetTimerConfig();
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)]
        void SetManualConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        string GetManualConfig();
        /// <summary>
        /// The trigger is a plain 32-bit integer that is passed through unchanged, and
        /// DoCaptureActionByXML is the XML-string form under its own DispId.
        /// </summary>
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCaptureAction([In] int Trigger);
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCaptureActionByXML([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall)]
        void SetBroadcastConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x23), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        string GetBroadcastConfig();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)]
        void SetDeviceConnectionConfig([In, MarshalAs(UnmanagedType.BStr)] string XML);
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        string GetDeviceConnectionConfig();
        [return: MarshalAs(UnmanagedType.Interface)][DispId(0x26), MethodImpl(MethodImplOptions.InternalCall)]
        IStream GetCurrentAudioFrame();
        /// <summary>
        /// The three out parameters return the audio format as separate integers. If the native
        /// call reports failure, the runtime throws instead of returning, so the values are only
        /// meaningful after a call that returns normally.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x27)]
        void GetAudioStreamInfo(out int BitsPerSample, out int Channels, out int SamplesPerSec);
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall)]
        void InvertVideo([In] bool v, [In] bool h);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall)]
        void EnableAudioOutput([In] bool newVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)]
        void RotateVideo([In] int newVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)]
        float GetCurrentSensorVal();
        /// <summary>
        /// The parent window handle is typed as a 32-bit int through the OLE_HANDLE alias, so a
        /// pointer-sized window handle must be narrowed to int before this call.
        /// </summary>
        [DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowSettingDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
        /// <summary>
        /// MarshalAs Struct on an object return converts the native VARIANT into a boxed managed
        /// object. Callers must check its runtime type before they cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2f)][return: MarshalAs(UnmanagedType.Struct)]
        object GetCurrentPreviewImage();
    }
}

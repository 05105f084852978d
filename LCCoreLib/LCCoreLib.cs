/*
 * Declares the managed view of a COM capture library: the records it passes, the state, trigger,
 * config and error values it reports, the dispatch sink interfaces its objects call back through,
 * and the manager coclass that clients create. Calls on the manager go through the runtime
 * straight to the COM object, and nothing here holds state or checks arguments. Events flow the
 * other way. The COM object invokes a sink method by DispId, and the runtime turns that into a
 * call to the matching delegate subscribed through an _Event interface. A device reaches managed
 * code as an IDispatch object argument or as the LCCaptureDevice returned by the manager.
 */
namespace LCCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Mirrors the Win32 LARGE_INTEGER union through its 64-bit QuadPart alone, so the struct is
    /// eight bytes with no separate low and high halves.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _LARGE_INTEGER
    {
        public long QuadPart;
    }

    /// <summary>
    /// Unsigned counterpart used for tagSTATSTG.cbSize, so a byte count above long.MaxValue still
    /// fits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _ULARGE_INTEGER
    {
        public ulong QuadPart;
    }

    /// <summary>
    /// Dispatch sink for device notifications. The COM object calls these methods by DispId, not by
    /// vtable order, so each DispId must stay paired with the same method and argument list.
    /// </summary>
    [ComImport, Guid("E0194AAD-9D57-4BBB-997F-2ECA5CE6CCCD"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ILCCaptureDeviceEvents
    {
        /// <summary>
        /// ActionTime arrives as an OLE Automation DATE and is marshaled to DateTime before the
        /// handler sees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnExecCaptureAction([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] DateTime ActionTime, [In] int Trigger);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnChangeStatus([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int Status);
        /// <summary>
        /// ErrCode and Parameter are plain ints here, and no enum type limits which values the COM
        /// object sends.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OnError([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int ErrCode, [In] int Parameter);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnChangeConfig([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int ConfigType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnDetectedMotion([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] DateTime DetectedTime);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void OnStartRec([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void OnEndRec([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void OnChangeVideoSize([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int lWidth, [In] int lHeight);
        /// <summary>
        /// strFilePath is marshaled from a BSTR, so the handler gets an ordinary managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void OnCreatedRecFile([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In, MarshalAs(UnmanagedType.BStr)] string strFilePath);
    }

    /// <summary>
    /// Each delegate below has the exact parameters and marshaling of one sink method, which lets a
    /// sink call be forwarded to subscribed handlers unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnChangeConfigEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int ConfigType);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnChangeStatusEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int Status);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int lWidth, [In] int lHeight);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In, MarshalAs(UnmanagedType.BStr)] string strFilePath);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] DateTime DetectedTime);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnEndRecEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnErrorEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] int ErrCode, [In] int Parameter);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice, [In] DateTime ActionTime, [In] int Trigger);

    [ComVisible(false)]
    public delegate void _ILCCaptureDeviceEvents_OnStartRecEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);

    /// <summary>
    /// Managed event surface for the device sink. Adding or removing a handler goes through the
    /// provider type named in ComEventInterface, which connects to the COM object's source
    /// interface for that event.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_ILCCaptureDeviceEvents), typeof(_ILCCaptureDeviceEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILCCaptureDeviceEvents_Event
    {
        event _ILCCaptureDeviceEvents_OnExecCaptureActionEventHandler OnExecCaptureAction;
        event _ILCCaptureDeviceEvents_OnChangeStatusEventHandler OnChangeStatus;
        event _ILCCaptureDeviceEvents_OnErrorEventHandler OnError;
        event _ILCCaptureDeviceEvents_OnChangeConfigEventHandler OnChangeConfig;
        event _ILCCaptureDeviceEvents_OnDetectedMotionEventHandler OnDetectedMotion;
        event _ILCCaptureDeviceEvents_OnStartRecEventHandler OnStartRec;
        event _ILCCaptureDeviceEvents_OnEndRecEventHandler OnEndRec;
        event _ILCCaptureDeviceEvents_OnChangeVideoSizeEventHandler OnChangeVideoSize;
        event _ILCCaptureDeviceEvents_OnCreatedRecFileEventHandler OnCreatedRecFile;
    }

    /// <summary>
    /// Manager-level sink. OnDelDevice passes both the index the device had and the device object
    /// itself.
    /// </summary>
    [ComImport, Guid("988C3D98-5B2C-4E9C-9372-C77E46F24F06"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ILCCaptureManagerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnAddDevice([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnDelDevice([In] int DeviceIndex, [In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OnLoad();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnSave();
    }

    [ComVisible(false)]
    public delegate void _ILCCaptureManagerEvents_OnAddDeviceEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);

    [ComVisible(false)]
    public delegate void _ILCCaptureManagerEvents_OnDelDeviceEventHandler([In] int DeviceIndex, [In, MarshalAs(UnmanagedType.IDispatch)] object pDevice);

    [ComVisible(false)]
    public delegate void _ILCCaptureManagerEvents_OnLoadEventHandler();

    [ComVisible(false)]
    public delegate void _ILCCaptureManagerEvents_OnSaveEventHandler();

    /// <summary>
    /// Event surface for the manager sink, exposed on LCCaptureManagerClass as its four extern
    /// events.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_ILCCaptureManagerEvents), typeof(_ILCCaptureManagerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILCCaptureManagerEvents_Event
    {
        event _ILCCaptureManagerEvents_OnAddDeviceEventHandler OnAddDevice;
        event _ILCCaptureManagerEvents_OnDelDeviceEventHandler OnDelDevice;
        event _ILCCaptureManagerEvents_OnLoadEventHandler OnLoad;
        event _ILCCaptureManagerEvents_OnSaveEventHandler OnSave;
    }

    /// <summary>
    /// Win32 FILETIME split into two 32-bit halves. The full value is ((ulong)dwHighDateTime
    /// &lt;&lt; 32) | dwLowDateTime, counted in 100-nanosecond ticks since 1601. For example, high
    /// 1 and low 0 give 4294967296 ticks, about 429 seconds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    /// <summary>
    /// Connection states are distinct powers of two, each a single bit, with NoConnect as zero. The
    /// enum has no Flags attribute, so ToString prints a bare number for any value that isn't one
    /// of these names.
    /// </summary>
    public enum Status
    {
        Recording = 8,
        Monitoring = 4,
        Active = 2,
        Connecting = 1,
        NoConnect = 0
    }

    /// <summary>
    /// Same names and values as Status, but a separate type, so a value moves between the two only
    /// through an explicit cast.
    /// </summary>
    public enum __MIDL___MIDL_itf_LCCore_0000_0002_0001
    {
        Recording = 8,
        Monitoring = 4,
        Active = 2,
        Connecting = 1,
        NoConnect = 0
    }

    /// <summary>
    /// Trigger kinds, one bit each, with NoTrigger as zero.
    /// </summary>
    public enum __MIDL___MIDL_itf_LCCore_0000_0002_0002
    {
        ManualTrigger = 4,
        MotionTrigger = 2,
        TimerTrigger = 1,
        NoTrigger = 0
    }

    /// <summary>
    /// Configuration kinds as single bits from 1 to 0x40, with NoConfig as zero. OnChangeConfig's
    /// ConfigType is declared as an int, not as this type.
    /// </summary>
    public enum __MIDL___MIDL_itf_LCCore_0000_0002_0003
    {
        DeviceConnectionConfig = 0x40,
        BroadcastConfig = 0x20,
        ManualConfig = 0x10,
        MotionConfig = 8,
        TimerConfig = 4,
        RecordingConfig = 2,
        DeviceConfig = 1,
        NoConfig = 0
    }

    /// <summary>
    /// Codes are grouped by their high hex digits: 0x1000 program, 0x2000 stream, 0x30xx HTTP,
    /// 0x40xx recording, 0x41xx snapshot to disk, 0x42xx snapshot over FTP, 0x43xx mail, 0x44xx
    /// external action and 0x5000 reconnect. For example, 0x4205 falls in the FTP group as
    /// CaptureActionSnapFTPErrorUploadFailed.
    /// </summary>
    public enum __MIDL___MIDL_itf_LCCore_0000_0002_0004
    {
        CaptureActionMailErrorEditImageFailed = 0x4303,
        CaptureActionMailErrorAuthenticateFailed = 0x4302,
        CaptureActionMailErrorSendCommandFailed = 0x4301,
        CaptureActionMailErrorConnectServerFailed = 0x4300,
        CaptureActionSnapFTPErrorEditImageFailed = 0x4206,
        CaptureActionSnapFTPErrorUploadFailed = 0x4205,
        CaptureActionSnapFTPErrorCreateDirectoryFailed = 0x4204,
        CaptureActionSnapFTPErrorChangeDirectoryFailed = 0x4203,
        CaptureActionSnapFTPErrorLoginFailed = 0x4202,
        CaptureActionSnapFTPErrorCreateTempFileFailed = 0x4201,
        CaptureActionSnapFTPErrorOpenInternetFailed = 0x4200,
        CaptureActionSnapHDDErrorSaveImageFailed = 0x4103,
        CaptureActionSnapHDDErrorEditImageFailed = 0x4102,
        CaptureActionSnapHDDErrorCreateDirectoryFailed = 0x4101,
        CaptureActionSnapHDDErrorInvalidArgument = 0x4100,
        CaptureActionRecErrorLimitOfDiskFreeSpace = 0x4013,
        CaptureActionRecErrorStartRecFailed = 0x4012,
        CaptureActionRecErrorCreateDirectoryFailed = 0x4011,
        CaptureActionRecErrorInvalidArgument = 0x4010,
        CaptureActionRecErrorLoadSoundFailed = 0x4000,
        HttpStatusError = 0x3004,
        RecvHttpResponseFailed = 0x3003,
        SendHttpRequestFailed = 0x3002,
        OpenHttpConnectionFailed = 0x3001,
        OpenHttpSessionFailed = 0x3000,
        AutoReconnectFailedRecording = 0x5000,
        CaptureActionExtErrorExecuteFailed = 0x4401,
        CaptureActionExtErrorInvalidArgument = 0x4400,
        StreamErrorStopped = 0x2000,
        ProgramError = 0x1000,
        NoError = 0
    }

    /// <summary>
    /// Mirrors the OLE STATSTG record field for field. Order and Pack=8 must stay as they are
    /// because the native side reads fields by offset. cbSize lands on an eight-byte boundary after
    /// the name pointer and type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct tagSTATSTG
    {
        /// <summary>
        /// pwcsName is marshaled as a pointer to a null-terminated UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsName;
        public uint type;
        public _ULARGE_INTEGER cbSize;
        public _FILETIME mtime;
        public _FILETIME ctime;
        public _FILETIME atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public Guid clsid;
        public uint grfStateBits;
        public uint reserved;
    }

    /// <summary>
    /// With ComImport and CoClass, new LCCaptureDevice() in C# creates an LCCaptureDeviceClass
    /// instance. The interface merges the device methods with its managed events.
    /// </summary>
    [ComImport, Guid("FC1CE34E-50EB-44FD-B61C-F7DDB2E83281"), CoClass(typeof(LCCaptureDeviceClass))]
    public interface LCCaptureDevice : ILCCaptureDevice, _ILCCaptureDeviceEvents_Event
    {
    }

    /// <summary>
    /// Likewise, new LCCaptureManager() creates an LCCaptureManagerClass, and the interface merges
    /// the manager methods with its four events.
    /// </summary>
    [ComImport, Guid("5AA36BCD-830B-40D6-B378-EC68DF262431"), CoClass(typeof(LCCaptureManagerClass))]
    public interface LCCaptureManager : ILCCaptureManager, _ILCCaptureManagerEvents_Event
    {
    }

    /// <summary>
    /// Creatable coclass for the manager. ComSourceInterfaces takes a list of sink interface names
    /// ended by a double null, here naming only _ILCCaptureManagerEvents. ClassInterfaceType.None
    /// means no extra class interface is exposed to COM. No ordering between Initialize,
    /// Uninitialize and the other calls is checked on this side, since each extern call goes
    /// straight to the COM object.
    /// </summary>
    [ComImport, Guid("C9A15C35-9E73-47F8-87BD-C5155D3616F6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("LCCoreLib._ILCCaptureManagerEvents\0\0")]
    public class LCCaptureManagerClass : ILCCaptureManager, LCCaptureManager, _ILCCaptureManagerEvents_Event
    {
        /// <summary>
        /// XML is passed as a BSTR. Any parsing or rejection of it happens in the COM object, and a
        /// failure surfaces as an exception mapped from the returned HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void AddDevice([In, MarshalAs(UnmanagedType.BStr)] string XML);
        /// <summary>
        /// Like AddDevice, but also hands back the new device through ppDevice. It is typed as the
        /// merged LCCaptureDevice interface, so its events can be subscribed directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void AddDevice2([In, MarshalAs(UnmanagedType.BStr)] string XML, [MarshalAs(UnmanagedType.Interface)] out LCCaptureDevice ppDevice);
        /// <summary>
        /// Index is passed through unchecked, so an out-of-range index is handled by the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LCCaptureDevice GetDevice([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void DelDevice([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void Save();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void LockDeviceArray();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void UnlockDeviceArray();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void Initialize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern void Uninitialize();
        /// <summary>
        /// hParentWnd carries a window handle as a 32-bit int typed OLE_HANDLE.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void ShowAddNewDeviceDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void ShowSystemSettingDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
        /// <summary>
        /// These event accessors are extern as well. Subscribing wires the handler through the
        /// manager's event provider to the sink method of the same name.
        /// </summary>
        public virtual extern event _ILCCaptureManagerEvents_OnAddDeviceEventHandler OnAddDevice;
        public virtual extern event _ILCCaptureManagerEvents_OnDelDeviceEventHandler OnDelDevice;
        public virtual extern event _ILCCaptureManagerEvents_OnLoadEventHandler OnLoad;
        public virtual extern event _ILCCaptureManagerEvents_OnSaveEventHandler OnSave;
    }
}

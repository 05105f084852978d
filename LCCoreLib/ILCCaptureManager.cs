/*
 * Declares the COM interface that manages a collection of capture devices. Devices are added from
 * XML strings, reached or removed by integer index, and handed back as LCCaptureDevice objects.
 * Every member forwards to native code through a dual interface, so member order and DispIds must
 * stay as declared.
 */
namespace LCCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("5AA36BCD-830B-40D6-B378-EC68DF262431")]
    public interface ILCCaptureManager
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void AddDevice([In, MarshalAs(UnmanagedType.BStr)] string XML);
        /// <summary>
        /// Takes an XML string like AddDevice does, and also returns a device through the out
        /// parameter, which is set only when the call returns without throwing.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void AddDevice2([In, MarshalAs(UnmanagedType.BStr)] string XML, [MarshalAs(UnmanagedType.Interface)] out LCCaptureDevice ppDevice);
        /// <summary>
        /// The index is a signed int and is not range-checked on the managed side. An index that
        /// the native side rejects comes back as a thrown exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][return: MarshalAs(UnmanagedType.Interface)]
        LCCaptureDevice GetDevice([In] int Index);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void DelDevice([In] int Index);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        /// <summary>
        /// Nothing in this declaration ties LockDeviceArray to UnlockDeviceArray, so callers are
        /// responsible for keeping the two calls paired.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void LockDeviceArray();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void UnlockDeviceArray();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void Initialize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void Uninitialize();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowAddNewDeviceDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowSystemSettingDialog([In, ComAliasName("stdole.OLE_HANDLE")] int hParentWnd);
    }
}

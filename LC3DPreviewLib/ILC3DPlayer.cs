/*
 * Dual interface for the player, callable through either its vtable or dispatch IDs one to three.
 * Member order must match the native interface's slot order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    /// <summary>
    /// Interface ILC3DPlayer wrapping COM interface LC3DPreviewLib.ILC3DPlayer.
    /// </summary>
    [ComImport]
    [Guid("F54DB84D-D120-4174-ADC9-F1F65C746AB1")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ILC3DPlayer
    {

        /// <summary>
        /// Each dispatch ID must keep matching the native type library's value.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Initialize();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Show();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Destroy();
    }
}

/*
 * Creatable class for the native player whose three methods have no managed bodies; the runtime
 * forwards each call to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    /// <summary>
    /// Handlers attached through the event interface are connected to the native event source named
    /// in ComSourceInterfaces.
    /// </summary>
    [ComImport]
    [Guid("8CE2EF8D-D49B-4312-A344-A13952DABA80")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("LC3DPreviewLib._ILC3DPlayerEvents\0\0")]
    public class LC3DPlayerClass : ILC3DPlayer, LC3DPlayer, _ILC3DPlayerEvents_Event
    {

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Show();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Destroy();
    }
}

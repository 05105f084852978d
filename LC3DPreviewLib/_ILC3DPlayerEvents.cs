/*
 * Outgoing dispatch interface of the native player. The type library declares no methods on it,
 * so the sink helper implements none.
 */
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    [ComImport]
    [Guid("528447FA-23A0-4381-BF71-6C4FA3BBE272")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ILC3DPlayerEvents
    {
    }
}

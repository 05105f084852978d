/*
 * Coclass interface for the native player: the type that code declares and creates, so that
 * "new LC3DPlayer()" makes an LC3DPlayerClass object.
 */
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    [ComImport]
    [Guid("F54DB84D-D120-4174-ADC9-F1F65C746AB1")]
    [CoClass(typeof(LC3DPlayerClass))]
    public interface LC3DPlayer : ILC3DPlayer, _ILC3DPlayerEvents_Event
    {
    }
}

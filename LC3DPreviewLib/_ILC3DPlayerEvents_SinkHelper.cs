/*
 * Hidden object that implements the player's event interface and can only be constructed inside
 * this assembly.
 */
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ILC3DPlayerEvents_SinkHelper : _ILC3DPlayerEvents
    {

        /// <summary>
        /// Public and writable, so other code assigns it; it stays zero until then.
        /// </summary>
        public int m_dwCookie;

        internal _ILC3DPlayerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

}

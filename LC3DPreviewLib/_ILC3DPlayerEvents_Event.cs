/*
 * Managed event interface for the player's outgoing interface; the runtime creates the provider it
 * names for an object. It has no events, since the outgoing interface has no methods.
 */
using System.Runtime.InteropServices;

namespace LC3DPreviewLib
{
    [ComVisible(false)]
    [ComEventInterface(typeof(_ILC3DPlayerEvents), typeof(_ILC3DPlayerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILC3DPlayerEvents_Event
    {
    }
}

/*
 * Stand-in for the native 3D preview player (a renderer), which this machine lacks: it only keeps
 * the state that its three calls leave. Its outgoing interface has no events to raise.
 */
using LC3DPreviewLib;

namespace Stubs
{
    public sealed class Player3D : ConnectionPoint<_ILC3DPlayerEvents>, LC3DPlayer
    {
        /// <summary>"created", then "initialized", "shown" or "destroyed" after the last call.</summary>
        public string State { get; private set; } = "created";

        public void Initialize() => State = "initialized";

        public void Show() => State = "shown";

        public void Destroy() => State = "destroyed";
    }
}

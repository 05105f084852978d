/*
 * The other part of the player's event provider: the Finalize cleanup that Dispose runs. The event
 * interface has no events, so there are no add and remove accessors to join.
 */
namespace LC3DPreviewLib
{
    internal sealed partial class _ILC3DPlayerEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink still listed and releases the connection point under the
        /// provider's lock; it never throws, as a finalizer must not.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        foreach (_ILC3DPlayerEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        // Both fields are cleared before the release, which only a COM object accepts.
                        System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = m_ConnectionPoint;
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(connectionPoint);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}

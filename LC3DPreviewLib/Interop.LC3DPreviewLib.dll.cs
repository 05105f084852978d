/*
 * Wraps a COM object's connection-point container: the constructor stores it, Init uses it to find
 * the event connection point and start an empty sink list, and Dispose runs the finalizer cleanup.
 */
namespace LC3DPreviewLib
{
    
    
    internal sealed partial class _ILC3DPlayerEvents_EventProvider : _ILC3DPlayerEvents_Event, System.IDisposable
    {
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Needs the container set by the constructor; FindConnectionPoint throws a COMException if
        /// the container has no point for this interface ID.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            System.Guid g = new System.Guid(new byte[] { 250, 71, 132, 82, 160, 35, 129, 67, 191, 113, 108, 79, 163, 187, 226, 114 });
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pConnectionPoint);
            m_ConnectionPoint = pConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when pContainer does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public _ILC3DPlayerEvents_EventProvider(object pContainer)
        {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }
        
        public void Dispose()
        {
            this.Finalize();
            // Finalize is the provider's own cleanup method, not a destructor, so the garbage
            // collector never runs it; there is no second run to suppress.
            System.GC.SuppressFinalize(this);
        }
    }
}

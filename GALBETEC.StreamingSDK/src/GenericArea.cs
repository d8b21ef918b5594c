/*
 * Disposes GenericArea, which holds a native aftDoc pointer: the public Dispose passes true to the
 * protected overload, which runs dx for true and dy for false.
 */
using System; 
using System.Runtime.InteropServices; 
namespace GALBETEC.StreamingSDK 
{ 
    public partial class GenericArea : IDisposable 
    { 
        #region Private Member Data 
        private unsafe aftDoc* aftDoc_; 
        #endregion Private Member Data 
        #region Private Methods 
        /// <summary> 
        /// Implemented as per the standard dispose pattern which cleans up managed and unmanaged resources 
        /// </summary> 
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool t) 
        { 
            if (t) 
            { 
                dx(); 
            } 
            else 
            { 
                dy(); 
            } 
        } 
        #endregion Private Methods
        #region Public Methods 
        public void Dispose() 
        {
            Dispose(true); 
            // Runs only after Dispose(true) returns, so if cleanup throws the finalizer is still
            // left registered.
            GC.SuppressFinalize(this);
        } 
        #endregion Public Methods 
    } 
} 

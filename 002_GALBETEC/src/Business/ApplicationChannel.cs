using GALBETEC.StreamingSDK;
using System;

namespace GALBETEC.Business
{
    /// <summary>
    /// Application Channel
    /// </summary>
    class ApplicationChannel
    {
        private StreamingMessage msg;

        /// <summary>
        /// Streaming Message interface
        /// </summary>
        public StreamingMessage message
        {
            get { return msg; }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ApplicationChannel()
        {
            try
            {
                // Re-registers the proxy for finalization. The empty catch absorbs any exception,
                // such as the ArgumentNullException thrown when init never ran and msg is null.
                System.GC.ReRegisterForFinalize(this.msg);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="AppName"></param>
        public void init(string AppName)
        {
            //Get the remoting interface.
            msg = (StreamingMessage)Activator.GetObject(
                typeof(StreamingMessage),
                "ipc://" + AppName + "/message");
        }
    }
}

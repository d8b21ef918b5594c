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

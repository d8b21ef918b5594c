/*
 * Forwards pen events to a client application through a single StreamingMessage remoting proxy,
 * which the constructor gets from ApplicationChannel. Each method passes its arguments unchanged,
 * in the same order, to the method of the same name on the proxy. Every call therefore goes
 * through the remoting channel to the other process.
 */
using GALBETEC.StreamingSDK;
using System;

namespace GALBETEC.Business
{
    /// <summary>
    /// RemoteEvents definition
    /// </summary>
    sealed class RemoteEvents
    {
        /// <summary>
        /// Set once in the constructor and never replaced; every forwarding method uses this same
        /// proxy.
        /// </summary>
        private StreamingMessage streamingMessage;

        /// <summary>
        /// Create a RemoteEvents Object.
        /// </summary>
        public RemoteEvents(String send)
        {
            // Get remoting interface.
            ApplicationChannel apc = new ApplicationChannel();
            apc.init(send);
            // Getting the proxy does not contact the client, so a client that is not listening
            // shows up only when the first event is forwarded, not here.
            streamingMessage = apc.message;
        }

        public void remoting_NewCoordinate(string penSerial, int penType, ulong time, string page,
                                int x, int y, byte imgSeqNbr, byte force)
        {
            // The forwarding calls are synchronous: the caller waits until the client's method
            // returns. Nothing is caught here, so exceptions from the channel or from the client
            // reach the caller.
            this.streamingMessage.NewCoordinate(penSerial, penType, time, page,
                                         x, y, imgSeqNbr, force);
        }
        
        public void remoting_Hover(string penSerial, int penType, ulong time, string page, 
                                    int x, int y, byte imgSeqNbr, byte force)
        {
            // Takes the same arguments as NewCoordinate; only the remote method name tells the
            // client this is a hover rather than a written coordinate.
            this.streamingMessage.Hover(penSerial, penType, time, page, 
                                        x, y, imgSeqNbr, force);
        }
        
        public void remoting_PenUp(string penSerial, int penType, ulong time, byte penDownSeqNbr,
                                   int isSpcdGenerated, string page)
        {
            // PenUp and PenDown both carry penDownSeqNbr and isSpcdGenerated, with page passed
            // last in each.
            this.streamingMessage.PenUp(penSerial, penType, time, penDownSeqNbr,
                                        isSpcdGenerated, page);
        }
        
        public void remoting_PenDown(string penSerial, int penType, ulong time, byte penDownSeqNbr,
                                    int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page)
        {
            // PenDown is the only event with tip type and colour. r, g and b are forwarded
            // whatever isValidColor holds, so the flag travels alongside them unchanged.
            this.streamingMessage.PenDown
                (penSerial, penType, time, penDownSeqNbr,
                 PenTipType, isValidColor, r, g, b, isSpcdGenerated, page);
        }    
      
        public void remoting_PenConnected(string penSerial, int penType, ulong time,
                                          String productName, UInt16 pid)
        {
            // Carries only pid, while PenInfo carries both vid and pid.
            this.streamingMessage.PenConnected(penSerial, penType, time, productName, pid);
        }
        
        public void remoting_PenDisconnected(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenDisconnected(penSerial, penType, time);
        }
        
        public void remoting_PenInfo(string penSerial, int penType, ulong time,
                                         string productName, String reportDefinitionVersion,
                                         string penSerialReal, string hwVersion, string swVersion,
                                         string btAddress, ushort vid, ushort pid)
        {
            // penSerial and penSerialReal are separate arguments, and both are forwarded as given
            // without any conversion here.
            this.streamingMessage.
                                PenInfo
                                    (penSerial, penType, time, productName, reportDefinitionVersion,
                                     penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
        }

        public void remoting_PenBatteryCritical(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenBatteryCritical(penSerial, penType, time);
        }        
        public void remoting_PenBatteryWarning(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenBatteryWarning(penSerial, penType, time);
        }
        public void remoting_PenCongested(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenCongested(penSerial, penType, time);
        }
        public void remoting_PenDecodingStatus(string penSerial, int penType, ulong time,
                                               byte imgSeqNbr, int DecodingStatusType)
        {
            // Carries the image sequence number, the same kind of byte that NewCoordinate and
            // Hover pass.
            this.streamingMessage.PenDecodingStatus
                                        (penSerial, penType, time, imgSeqNbr, DecodingStatusType);
        }
        public void remoting_PenActionArea(string penSerial, int penType, ulong time, 
                                           byte penDownSeqNbr, byte areaType, UInt16 areaValue)
        {
            this.streamingMessage.PenActionArea(penSerial, penType, time, penDownSeqNbr,
                                                areaType, areaValue);
        }
        public void remoting_PenStarted(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenStarted(penSerial, penType, time);
        }
        public void remoting_PenStartSend(string penSerial, int penType, ulong time)
        {
            this.streamingMessage.PenStartSend(penSerial, penType, time);
        }
        public void remoting_BtDisconnected(string penSerial, int penType, ulong time, byte reason)
        {
            this.streamingMessage.BtDisconnected(penSerial, penType, time, reason);
        }
        public void remoting_CameraRestarted(string penSerial, int penType, ulong time, byte restartTime)
        {
            this.streamingMessage.CameraRestarted(penSerial, penType, time, restartTime);
        }
        
        public void remoting_PenError(int errorCode)
        {
            // The only event without a pen serial, pen type or time; just the error code is sent.
            this.streamingMessage.PenError(errorCode);
        }                

    }
}

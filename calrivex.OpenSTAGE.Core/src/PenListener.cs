/*
 * Turns raw coordinate, pen-up and hover callbacks from the pen streaming SDK into down, move, up
 * and hover events. currentPoint holds the last coordinate of every pen that is currently
 * touching. An entry's presence is what separates a down from a move, and it supplies the position
 * for pen-up, whose SDK callback carries none. Example: for one serial, coordinates (10,20) and
 * (12,22) followed by a pen-up raise PenDown(10,20), PenMove(12,22) and PenUp(12,22).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using calrivex.OpenSTAGE.Common;
using GALBETEC.StreamingSDK;

namespace calrivex.OpenSTAGE.Core
{
    public class PenListener
    {
        //ペンイベント受け口
        GALBETECGenericStreamer galbetecPenManager = null;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers never
        /// throws.
        /// </summary>
        public event PenDownEventHandler PenDownEvent = delegate { };
        public event PenMoveEventHandler PenMoveEvent = delegate { };
        public event PenUpEventHandler PenUpEvent = delegate { };
        public event HoverEventHandler HoverEvent = delegate { };

        /// <summary>
        /// Guards currentPoint and serializes down, move and up, because handlers are raised while
        /// it is held.
        /// </summary>
        private object objLock = new object();
        private Dictionary<string, Point> currentPoint = new Dictionary<string, Point>();

        public PenListener()
        {
            galbetecPenManager = new GALBETECGenericStreamer(CommonProperties.COMPANYNAME, CommonProperties.APPNAME);

            //新座標受取
            galbetecPenManager.NewCoordinate += new GALBETECGenericStreamer._IDSPDStreamingEvents_NewCoordinateEventHandler(PenManager_NewCoordinate);
            //ペンアップ受取
            galbetecPenManager.PenUp += new GALBETECGenericStreamer._IDSPDStreamingEvents_PenUPEventHandler(PenManager_PenUp);
            //ホバー受取
            galbetecPenManager.Hover += new GALBETECGenericStreamer._IDSPDStreamingEvents_HoverEventHandler(PenManager_Hover);

            galbetecPenManager.Start();
        }

        private void PenManager_PenUp(string penSerial, int penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated, string page)
        {
            try
            {
                int x, y;
                lock (objLock)
                {
                    // A pen-up for a serial with no stored coordinate is dropped, so no up is
                    // raised without a matching down.
                    if (!this.currentPoint.ContainsKey(penSerial))
                    {
                        return;
                    }
                    x = this.currentPoint[penSerial].X;
                    y = this.currentPoint[penSerial].Y;
                    // Removing the entry makes this pen's next coordinate raise PenDown again.
                    currentPoint.Remove(penSerial);
                    this.PenUpEvent(penSerial, page, x, y);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or from handlers are traced with serial, page,
                // message and stack trace instead of being passed back to the SDK.
                Trace.WriteLine(string.Concat(new string[]
				{
					penSerial, 
					"\t", 
					page, 
					"\tUpException\t", 
					ex.Message, 
					Environment.NewLine, 
					"\t\t", 
					ex.StackTrace
				}));
            }

        }

        private void PenManager_NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            try
            {
                lock (objLock)
                {
                    if (!this.currentPoint.ContainsKey(penSerial))
                    {
                        this.currentPoint.Add(penSerial, new Point(x, y));
                        this.PenDownEvent(penSerial, page, x, y);
                    }
                    else
                    {
                        this.currentPoint[penSerial] = new Point(x, y);
                        this.PenMoveEvent(penSerial, page, x, y);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Concat(new string[]
				{
					penSerial, 
					"\t", 
					page, 
					"\tNewCoorException\t", 
					ex.Message, 
					Environment.NewLine, 
					"\t\t", 
					ex.StackTrace
				}));
            }

        }

        private void PenManager_Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            // Hover neither locks nor touches currentPoint, so it never changes a pen's down
            // state.
            this.HoverEvent(penSerial, page, x, y);
        }
    }
}

/*
 * Receives paper-coordinate pen events, decides per page whether calibration is available, and
 * re-raises the events in screen coordinates converted by Calibration. IsListenData gates every
 * event. It turns on during forced or automatic calibration, when a stored calibration for the
 * page is found on pen-down, or after the first pen-up that ChoiceCorner accepts. Pen-up also
 * feeds raw positions to ChoiceCorner.
 */
using System.Collections.Generic;
using System.Drawing;

namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// キャリブレーションを設定するPenListener
    /// </summary>
    public class CalibrationPenListener : IPenListener
    {
        /// <summary>
        /// The field is private and is only ever set to true here, so once listening starts it
        /// lasts for the life of the instance.
        /// </summary>
        private bool IsListenData = false;

        public event PenDownEventHandler PenDownEvent = delegate { };
        public event PenMoveEventHandler PenMoveEvent = delegate { };
        public event PenUpEventHandler PenUpEvent = delegate { };
        public event HoverEventHandler HoverEvent = delegate { };

        public Calibration m_Cali = new Calibration();
        public string m_DisplayNo = "A";

        public CalibrationPenListener(MainCoreForm parentForm)
        {
            m_Cali.init(parentForm);
        }

        #region IPenListener メンバ

        void IPenListener.PenDown(string penSerial, string page, int x, int y)
        {
            CalibrationInfo info;
            // Forced or automatic calibration takes priority over any stored calibration for the
            // page.
            if (CalibrationInfoManager.forcingCalibSatus != CalibrationInfoManager.FocingCalibration.None || CalibrationInfoManager.isAutoCalibration)
            {
                // 強制キャリブレーション中
                IsListenData = true;
                // Start is handled once: the page's old calibration entry is removed and the
                // status moves to Busy, so later pen-downs do not remove it again.
                if (CalibrationInfoManager.forcingCalibSatus == CalibrationInfoManager.FocingCalibration.Start)
                {
                    m_Cali.m_CalibrationList.Remove(page);
                    CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.Busy;
                }
            }
            else
            {
                // 強制キャリブレーション中でない
                info = CalibrationInfoManager.getCalibratedPosition(page);
                if (info != null)
                {
                    IsListenData = true;
                    // The stored calibration replaces any existing entry for the page and is
                    // prepared before conversion; the mode is then reset to None.
                    m_Cali.m_CalibrationList[page] = info;
                    m_Cali.PrepareCalibration(page);
                    m_Cali.m_CalibrationMode = Calibration.CalibrationMode.None;
                }
            }

            // Without calibration data the pen-down is swallowed and nothing is raised.
            if (IsListenData == false)
            {
                return;
            }

            Point p = new Point();
            p = m_Cali.ConvertPosition(page, new Point(x, y));
            this.PenDownEvent(penSerial, page, p.X, p.Y);
        }

        void IPenListener.PenMove(string penSerial, string page, int x, int y)
        {
            if (IsListenData == false)
            {
                return;
            }
            Point p = new Point();
            p = m_Cali.ConvertPosition(page, new Point(x, y));
            this.PenMoveEvent(penSerial, page, p.X, p.Y);
        }

        void IPenListener.PenUp(string penSerial, string page, int x, int y)
        {
            Calibration.ChoiceCornerState r = Calibration.ChoiceCornerState.NoCalib;
            // ChoiceCorner receives the raw paper coordinates, not converted ones.
            r = m_Cali.ChoiceCorner(page, x, y, m_DisplayNo);

            // NoCalib and BusyCalib both stop here, so no pen-up is raised while corners are being
            // chosen.
            if (r == Calibration.ChoiceCornerState.NoCalib)
            {
                return;
            }
            else if (r == Calibration.ChoiceCornerState.BusyCalib)
            {
                return;
            }
            else if (IsListenData == false)
            {
                // When not yet listening, the first accepted pen-up only turns listening on and is
                // not raised.
                IsListenData = true;
                return;
            }

            Point p = new Point();
            p = m_Cali.ConvertPosition(page, new Point(x, y));
            this.PenUpEvent(penSerial, page, p.X, p.Y);
        }

        void IPenListener.Hover(string penSerial, string page, int x, int y)
        {
            if (IsListenData == false)
            {
                return;
            }
            Point p = new Point();
            // Unlike PenMove, hover prepares the page's calibration before each conversion.
            m_Cali.PrepareCalibration(page);
            p = m_Cali.ConvertPosition(page, new Point(x, y));
            this.HoverEvent(penSerial, page, p.X, p.Y);
        }

        #endregion

        #region IPenListener メンバー

        /// <summary>
        /// The explicit interface events forward subscriptions to the public events, so both views
        /// share one invocation list.
        /// </summary>
        event PenDownEventHandler IPenListener.PenDownEvent
        {
            add { PenDownEvent+=value; }
            remove { PenDownEvent-=value; }
        }

        event PenMoveEventHandler IPenListener.PenMoveEvent
        {
            add { PenMoveEvent+=value; }
            remove { PenMoveEvent-=value; }
        }

        event PenUpEventHandler IPenListener.PenUpEvent
        {
            add { PenUpEvent += value; }
            remove { PenUpEvent -= value; }
        }

        event HoverEventHandler IPenListener.HoverEvent
        {
            add { HoverEvent+=value; }
            remove { HoverEvent-=value; }
        }

        #endregion
    }

    /// <summary>
    /// Projector用のキャリブレーションを設定するPenListener
    /// </summary>
    public class ProjectorPenListener : CalibrationPenListener
    {
        public ProjectorPenListener(MainCoreForm parentForm)
            : base(parentForm)
        {
        }
    }
}

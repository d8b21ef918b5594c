using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;


namespace calrivex.OpenSTAGE.Core
{
    public class Calibration
    {
        public Calibration()
        {
            CalibrationInfoManager.Init(ref m_CalibrationList);
        }
        public enum CalibrationMode
        {
            None,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
        }
        public enum ChoiceCornerState
        {
            Success,
            NoCalib,
            BusyCalib
        }
        private MainCoreForm m_ParentForm;
        public CalibrationMode m_CalibrationMode;
        private MouseGuideForm m_MouseGuideForm = new MouseGuideForm();
        private ScreenIDForm m_ScreenIDForm = new ScreenIDForm();   
        /// <summary>
        ///  ページアドレス → 校正情報
        /// </summary>
        public Dictionary<string, CalibrationInfo> m_CalibrationList = new Dictionary<string, CalibrationInfo>();

        private Rectangle rectangle = Screen.PrimaryScreen.Bounds;


        /// <summary>
        /// displayNoをScreenIDに変換
        /// </summary>
        /// <param name="displayNo"></param>
        /// <returns></returns>
        public static string getScreenID(int displayNo)
        {
            int tmp = 65 + displayNo; //Capital Letter [A...Z]
            if (tmp > 90)
                return "";
            return ((char)tmp).ToString();
        }

        /// <summary>
        /// ScreenIDをdisplayNoに変換
        /// </summary>
        /// <param name="screenID"></param>
        /// <returns></returns>
        private int getDisplayNo(string screenID)
        {
            int iDisplayNo = -1;
            char c;
            if (char.TryParse(screenID, out c))
                iDisplayNo = (c - 65);
            return iDisplayNo;
        }

        /// <summary>
        /// 四隅の位置から係数を求める。
        /// </summary>
        public void PrepareCalibration(string PageAddress)
        {

            //対角線の傾きを求める。
            double m_12 = (m_CalibrationList[PageAddress].BottomRight.Y - m_CalibrationList[PageAddress].TopLeft.Y) / (m_CalibrationList[PageAddress].BottomRight.X - m_CalibrationList[PageAddress].TopLeft.X);
            double m_34 = (m_CalibrationList[PageAddress].BottomLeft.Y - m_CalibrationList[PageAddress].TopRight.Y) / (m_CalibrationList[PageAddress].BottomLeft.X - m_CalibrationList[PageAddress].TopRight.X);
            //画面中心水平方向の生データ（中心）
            double a = (m_12 * m_CalibrationList[PageAddress].TopLeft.X - m_CalibrationList[PageAddress].TopLeft.Y - m_34 * m_CalibrationList[PageAddress].TopRight.X + m_CalibrationList[PageAddress].TopRight.Y) / (m_12 - m_34);

            //画面中心垂直方向の生データ（中心）
            double b= (m_CalibrationList[PageAddress].BottomRight.Y - m_CalibrationList[PageAddress].TopLeft.Y) / (m_CalibrationList[PageAddress].BottomRight.X - m_CalibrationList[PageAddress].TopLeft.X) * (a - m_CalibrationList[PageAddress].TopLeft.X) +
                          m_CalibrationList[PageAddress].TopLeft.Y;

            // 四隅を中心から1/0.85倍の位置に伸ばす
            double a_1 = a + (m_CalibrationList[PageAddress].TopLeft.X - a) / 0.85;
            double b_1 = b + (m_CalibrationList[PageAddress].TopLeft.Y - b) / 0.85;
            double a_2 = a + (m_CalibrationList[PageAddress].TopRight.X - a) / 0.85;
            double b_2 = b + (m_CalibrationList[PageAddress].TopRight.Y - b) / 0.85;
            double a_3 = a + (m_CalibrationList[PageAddress].BottomRight.X - a) / 0.85;
            double b_3 = b + (m_CalibrationList[PageAddress].BottomRight.Y - b) / 0.85;
            double a_4 = a + (m_CalibrationList[PageAddress].BottomLeft.X - a) / 0.85;
            double b_4 = b + (m_CalibrationList[PageAddress].BottomLeft.Y - b) / 0.85;

            //変数D、D1、D2、D3を求める。
            double d1 = (a_2 - a_1) * (b_3 - b_1) - (a_3 - a_1) * (b_2 - b_1);
            double d = (a_2 - a_1) * (b_4 - b_1) - (a_4 - a_1) * (b_2 - b_1);
            double d3 = (a_3 - a_1) * (b_4 - b_1) - (a_4 - a_1) * (b_3 - b_1);
            double d2 = d1 + d3 - d;
            m_CalibrationList[PageAddress].TopL_X = a_1;
            m_CalibrationList[PageAddress].TopL_Y = b_1;

            //変数A1、A2、B1、B2、A0、B0、C0を求める。 
            m_CalibrationList[PageAddress].A1 = d3 * (a_2 - a_1);
            m_CalibrationList[PageAddress].A2 = d3 * (b_2 - b_1);
            m_CalibrationList[PageAddress].B1 = d1 * (a_4 - a_1);
            m_CalibrationList[PageAddress].B2 = d1 * (b_4 - b_1);
            m_CalibrationList[PageAddress].A0 = d3 - d2;
            m_CalibrationList[PageAddress].B0 = d1 - d2;
            m_CalibrationList[PageAddress].C0 = d2;
        }

        /// <summary>
        /// コーディネート変換
        /// </summary>
        /// <param name="PageAddress">ページアドレス</param>
        /// <param name="penPoint">ペンポイント</param>
        /// <returns>座標値</returns>
        public Point ConvertPosition(string PageAddress, Point penPoint)
        {
            //ペン座標値(正規化前)を左上隅を起点に正規化
            double dblX_Cnv = penPoint.X - m_CalibrationList[PageAddress].TopL_X;
            double dblY_Cnv = penPoint.Y - m_CalibrationList[PageAddress].TopL_Y;

            //ペン座標値を正規化
            double nX1 = (m_CalibrationList[PageAddress].A0 * dblY_Cnv - m_CalibrationList[PageAddress].A2) * m_CalibrationList[PageAddress].C0 * dblX_Cnv - (m_CalibrationList[PageAddress].A0 * dblX_Cnv - m_CalibrationList[PageAddress].A1) * m_CalibrationList[PageAddress].C0 * dblY_Cnv;
            double nX2 = (m_CalibrationList[PageAddress].A0 * dblY_Cnv - m_CalibrationList[PageAddress].A2) * (m_CalibrationList[PageAddress].B1 - m_CalibrationList[PageAddress].B0 * dblX_Cnv) - (m_CalibrationList[PageAddress].A0 * dblX_Cnv - m_CalibrationList[PageAddress].A1) * (m_CalibrationList[PageAddress].B2 - m_CalibrationList[PageAddress].B0 * dblY_Cnv);
            double dblX = nX1 / nX2;

            double dblY = ((m_CalibrationList[PageAddress].B2 - m_CalibrationList[PageAddress].B0 * dblY_Cnv) * dblX - m_CalibrationList[PageAddress].C0 * dblY_Cnv) / (m_CalibrationList[PageAddress].A0 * dblY_Cnv - m_CalibrationList[PageAddress].A2);
            
            Rectangle rect = rectangle; //default

            int displayNo = getDisplayNo(m_CalibrationList[PageAddress].ScreenID);
            if (displayNo >= 0 && displayNo < Screen.AllScreens.Length)
            {
                rect = Screen.AllScreens[displayNo].Bounds;
            }

            double diblScreenW = rect.Width;
            double diblScreenH = rect.Height;

            // For Multiple Screens
            double dblCalculateX = dblY * diblScreenW + rect.Left;
            double dblCalculateY = dblX * diblScreenH + rect.Top;

            Point Result = new Point();
            Result.X = (int)dblCalculateX;
            Result.Y = (int)dblCalculateY;

            return Result;
        }

        public void init(MainCoreForm parentForm)
        {
            m_ParentForm = parentForm;
            // マウスガイドフォーム非表示
            m_MouseGuideForm.HideWindow();
        }

        /// <summary>
        /// 校正ガイド表示
        /// </summary>
        /// <param name="screenID"> screenID </param>
        public void CalibrationGude(string screenID)
        {
            try
            {
                this.m_ParentForm.StartCalibration();

                int iDisplayNo = getDisplayNo(screenID);
                if (iDisplayNo < 0)
                    return;

                m_MouseGuideForm.setScreenBounds(Screen.AllScreens[iDisplayNo].Bounds);
                this.m_ScreenIDForm.setBounds(Screen.AllScreens[iDisplayNo].Bounds);

                m_MouseGuideForm.Invoke(new ShowScreenIDDelegate(m_ScreenIDForm.ShowScreenID), screenID);
                m_MouseGuideForm.Invoke(
                    (MethodInvoker)delegate()
                    {
                        m_ScreenIDForm.Refresh();
                    }
                );
                // 校正モードを左上にしてガイド表示
                m_CalibrationMode = CalibrationMode.TopLeft;
                m_MouseGuideForm.Invoke(new ShowTopLeftDelegate(m_MouseGuideForm.ShowTopLeft));
                m_MouseGuideForm.Invoke((MethodInvoker)
                    delegate() { m_MouseGuideForm.Refresh(); }
                );
                // The guide covers the whole screen: the screen letter goes back above it.
                m_MouseGuideForm.Invoke((MethodInvoker)delegate() { m_ScreenIDForm.BringToFront(); });
            }
            catch
            {
                m_CalibrationMode = CalibrationMode.None;
                CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.None;
                if (this.m_ParentForm != null)
                    this.m_ParentForm.FinishCalibration();
            }
        }

        private delegate void HideWindowDelegate();
        /// <summary>
        /// マウスの位置で校正
        /// </summary>
        /// <param name="PageAddress">ページアドレス</param>
        /// <param name="x">コーナーのX座標</param>
        /// <param name="y">コーナーのY座標</param>
        public ChoiceCornerState ChoiceCorner(string PageAddress, int x, int y,string screenID)
        {
            if (IsCalibration)
            {   // 校正モードならペン座標を記録。
                switch (this.AddCalibrationPos(PageAddress, x, y, screenID))
                {   // 次ならガイドダイアログ表示
                    case CalibrationMode.BottomLeft:
                        m_MouseGuideForm.Invoke(new ShowBottomLeftDelegate(m_MouseGuideForm.ShowBottomLeft));
                        break;
                    case CalibrationMode.TopRight:
                        m_MouseGuideForm.Invoke(new ShowTopRightDelegate(m_MouseGuideForm.ShowTopRight));
                        break;
                    case CalibrationMode.BottomRight:
                        m_MouseGuideForm.Invoke(new ShowBottomRightDelegate(m_MouseGuideForm.ShowBottomRight));
                        break;
                    case CalibrationMode.None:
                    default:
                        // mouseForm非表示
                        m_MouseGuideForm.Invoke(new HideWindowDelegate(m_MouseGuideForm.HideWindow));
                        m_MouseGuideForm.Invoke(new HideWindowDelegate(m_ScreenIDForm.HideWindow));
                        // マウス復帰
                        this.m_ParentForm.FinishCalibration();
                        return ChoiceCornerState.Success;
                }
                return ChoiceCornerState.BusyCalib;
            }
            else
            {
                if (!this.GetCalibrationInfo(PageAddress))
                {
                    this.CalibrationGude(screenID);
                    return ChoiceCornerState.NoCalib;
                }
                else
                    return ChoiceCornerState.Success;
            }
        }
        /// <summary>
        /// 四隅の校正情報が存在するか
        /// </summary>
        /// <param name="PageAddress">ページアドレス</param>
        public bool GetCalibrationInfo(string PageAddress)
        {
            if (m_CalibrationList.ContainsKey(PageAddress))
            {
                return true;
            }
            return false;
        }
        #region 校正プロパティ
        /// <summary>
        /// 校正中か
        /// </summary>
        public bool IsCalibration
        {
            get
            {
                if (CalibrationMode.None == m_CalibrationMode)
                    return false;
                return true;
            }
        }
        #endregion
        /// <summary>
        /// 4隅の座標を記録する
        /// 校正後次校正モードへ
        /// 校正中はプロパティ　IsCalibrationをtrue
        /// 4隅登録後IsCalibrationをfalse
        /// </summary>
        /// <param name="PageAddress">ペン識別情報</param>
        /// <param name="x">写り込んだ位置</param>
        /// <param name="y">写り込んだ位置</param>
        /// <returns>次の校正モード（終了ならNone）</returns>
        public CalibrationMode AddCalibrationPos(string PageAddress, int x, int y,string scrennID)
        {
            // リストになければ追加
            if (!m_CalibrationList.ContainsKey(PageAddress))
            {
                m_CalibrationList.Add(PageAddress, new CalibrationInfo(scrennID)); ;
            }
            if (CalibrationMode.TopLeft == this.m_CalibrationMode)
            {
                // 左上から始める場合はキャリブレーション情報を初期化
                m_CalibrationList[PageAddress] = new CalibrationInfo(scrennID); ;
            }
            CalibrationInfo calinfo = m_CalibrationList[PageAddress];
            if (0 == calinfo.TopLeft.X && 0 == calinfo.TopLeft.Y)
            {
                calinfo.TopLeft = new Point(x, y);
                // 値更新
                m_CalibrationList[PageAddress] = calinfo;
                this.m_CalibrationMode = CalibrationMode.BottomLeft;
                return this.m_CalibrationMode;
            }
            else if (0 == calinfo.BottomLeft.X && 0 == calinfo.BottomLeft.Y)
            {
                calinfo.BottomLeft = new Point(x, y);
                m_CalibrationList[PageAddress] = calinfo;
                this.m_CalibrationMode = CalibrationMode.TopRight;
                return this.m_CalibrationMode;
            }
            else if (0 == calinfo.TopRight.X && 0 == calinfo.TopRight.Y)
            {
                calinfo.TopRight = new Point(x, y);
                m_CalibrationList[PageAddress] = calinfo;
                this.m_CalibrationMode = CalibrationMode.BottomRight;
                return this.m_CalibrationMode;
            }
            else if (0 == calinfo.BottomRight.X && 0 == calinfo.BottomRight.Y)
            {
                calinfo.BottomRight = new Point(x, y);
                m_CalibrationList[PageAddress] = calinfo;
                this.PrepareCalibration(PageAddress);
                CalibrationInfoManager.setCaribration(PageAddress, calinfo);
                this.m_CalibrationMode = CalibrationMode.None;
                CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.None;
                return this.m_CalibrationMode;
            }

            this.m_CalibrationMode = CalibrationMode.None;
            CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.None;
            return this.m_CalibrationMode;
        }
        private delegate void ShowBottomLeftDelegate();
        private delegate void ShowBottomRightDelegate();
        private delegate void ShowCenterDelegate();
        private delegate void ShowScreenIDDelegate(string displayID);
        private delegate void ShowTopLeftDelegate();
        private delegate void ShowTopRightDelegate();
    }
}

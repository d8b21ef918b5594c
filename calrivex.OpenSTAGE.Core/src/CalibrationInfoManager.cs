/*
 * Saves and loads calibration data for each page address in one XML file under the machine's
 * common documents folder. Every public call opens and fully deserializes that file through
 * XmlSerializer, and every write rewrites the whole file, so only the static isAutoCalibration and
 * forcingCalibSatus fields hold state between calls. Writes go through setCaribration, which asks
 * isCariblated for the file's state and then chooses create, update or append. Reads go through
 * getCalibratedPosition for one address or Init for all addresses. Corner points are stored as
 * invariant-culture strings and parsed back the same way, and a value that cannot be read comes
 * back as (-1, -1).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using Microsoft.Win32;
using System.Diagnostics;
using System.Xml;
using System.Globalization;

namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// All members are static, and the static constructor fixes FILEPATH before any of them runs,
    /// so every method works on the same file.
    /// </summary>
    public class CalibrationInfoManager
    {
        /// <summary>
        /// Despite its name, this names each per-address entry element inside the document; the
        /// document's root element takes the CaribratedInfomations class name instead.
        /// </summary>
        const string XML_ROOT                   = "CariblatedInfo";

        const string XML_ELE_AUTOCALIBRATION     = "autoCalibration";
        const string XML_ELE_ATR_VALUE          = "value";
        
        const string XML_ELE_PROJECTOR          = "screen";            //画面情報
        const string XML_ELE_ATR_ADDRESS        = "address";
        const string XML_ELE_ATR_DISPLAY        = "display";  

        const string XML_ELE_POSITION           = "positionIfo";
        const string XML_ELE_ATR_POSITION       = "position";
        /// <summary>
        /// These corner names are written into the position attribute and matched back by exact
        /// string comparison, so changing any of them stops corners in existing files from being
        /// recognised on read and from being changed on update.
        /// </summary>
        const string XML_ELE_POS_TOPLEFT        = "topLeft";
        const string XML_ELE_POS_TOPRIGHT       = "topRigtht";
        const string XML_ELE_POS_BOTTOMLEFT     = "bottomLeft";
        const string XML_ELE_POS_BOTTOMRIGHT    = "bottomRight";
        
        const string XML_ELE_ATR_POS_X          = "x";
        const string XML_ELE_ATR_POS_Y          = "y";

        /// <summary>
        /// Full path of the calibration file, built once by the static constructor and used by
        /// every read and write.
        /// </summary>
        static string FILEPATH = null;
        /// <summary>
        /// Only createXML and appendXML apply this formatting; updateXML and setAutoCaribration
        /// serialize straight to a FileStream without it.
        /// </summary>
        static XmlWriterSettings settings = new XmlWriterSettings();

        /// <summary>
        /// Cached auto-calibration flag. setAutoCaribration updates it only after a successful
        /// write, and isAutoCaribration updates it only after a successful read; isAutoCaribration
        /// returns it unchanged when reading fails.
        /// </summary>
        public static bool isAutoCalibration = false;
        /// <summary>
        /// Set to Start when the file's flag reads as on and back to None otherwise.
        /// </summary>
        public static FocingCalibration forcingCalibSatus  = FocingCalibration.None;

        static CalibrationInfoManager()
        {
            // By default GetValue expands environment variables in REG_EXPAND_SZ values, so the
            // folder comes back as a usable path.
            using (RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine)
            using (RegistryKey commonDocumentsKey = 
                regKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders"))
            {
                string Common_Documents = commonDocumentsKey.GetValue("Common Documents") as string;

                string directory = Path.Combine(Common_Documents,@"DORDARIO");
                if (!Directory.Exists(directory))
                {
                    // Failures to create the folder are swallowed here; later file operations on
                    // FILEPATH then fail where they touch the file.
                    try
                    {
                        Directory.CreateDirectory(directory);
                    }
                    catch (System.Exception)
                    {

                    }
                }
                string filepath = Path.Combine(directory, "MouseEmulator");
                if (!Directory.Exists(filepath))
                {
                    try
                    {
                        Directory.CreateDirectory(filepath);
                    }
                    catch (System.Exception)
                    {

                    }
                }

                // The file itself is not created here; the first setCaribration call creates it.
                FILEPATH = Path.Combine(filepath, "CalibrationInfo.xml");

                settings.Encoding = System.Text.Encoding.UTF8;
                settings.Indent = true;
                settings.IndentChars = "  ";
            }
        }

        /// <summary>
        /// 投影状態の設定
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="work"></param>
        public static void setCaribration(String pageAddress, CalibrationInfo work)
        {
            //投影状態の取得
            CaribrationState state = isCariblated(pageAddress);
            // Missing or empty file: write a new document holding only this entry. Existing entry
            // for the address: rewrite it in place. No entry: append one. The Exception state
            // falls to default and writes nothing, so this method never replaces a file it could
            // not parse.
            switch (state)
            {
                case CaribrationState.No_XMLFile:                   //ファイルが無い
                case CaribrationState.FileEmpty:                    //ファイルが空
                    createXML(pageAddress, work);
                    break;
                case CaribrationState.Caribrated:                   //投影あり
                    updateXML(pageAddress, work);
                    break;
                case CaribrationState.No_CaribrationData:           //投影なし
                    appendXML(pageAddress, work);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 投影状態の取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <returns></returns>
        public static CaribrationState isCariblated(String pageAddress )
        {
            // Any failure is returned as Exception rather than thrown, including an unreadable
            // file, malformed XML or an entry with no address attribute (its null Address throws
            // on Equals).
            try
            {
                if (!File.Exists(FILEPATH))
                {
                    return CaribrationState.No_XMLFile;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));
                CaribratedInfomations work;
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    work = (CaribratedInfomations)serializer.Deserialize(stream);
                }

                if (work == null)
                {
                    return CaribrationState.FileEmpty;
                }
                // The first entry whose address matches by ordinal, case-sensitive string equality
                // decides the result.
                foreach (CaribratedInfo CaribratedInfo in work.calibList)
                {
                    if (CaribratedInfo.caribScreen.Address.Equals(pageAddress))
                    {
                        return CaribrationState.Caribrated;
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                return CaribrationState.Exception;
            }
            // Reached when the file parsed and no entry matched, which includes a file with zero
            // entries.
            return CaribrationState.No_CaribrationData;

        }

        /// <summary>
        /// XMLファイルの新規作成
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="work"></param>
        private static void createXML(String pageAddress, CalibrationInfo work)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

                // The document is built from scratch, so any existing file is overwritten and the
                // auto-calibration flag is written as its default "0".
                CaribratedInfomations calibs = new CaribratedInfomations();

                CaribratedInfo calib = new CaribratedInfo();
                calib.caribScreen.Address = pageAddress;
                calib.caribScreen.Display = work.ScreenID;

                // Corners are added in a fixed order, each formatted with the invariant culture;
                // for example (12.5, 300) becomes x="12.5" y="300" on any locale.
                calib.addPositionInfo(XML_ELE_POS_TOPLEFT, work.TopLeft);
                calib.addPositionInfo(XML_ELE_POS_TOPRIGHT, work.TopRight);
                calib.addPositionInfo(XML_ELE_POS_BOTTOMLEFT, work.BottomLeft);
                calib.addPositionInfo(XML_ELE_POS_BOTTOMRIGHT, work.BottomRight);

                calibs.calibList.Add(calib);

                using (XmlWriter xmlWriter = XmlWriter.Create(FILEPATH, settings))
                {
                    serializer.Serialize(xmlWriter, calibs);
                }
            }
            catch (Exception e)
            {
                // The error is only traced, and the caller has no sign that nothing was saved.
                System.Diagnostics.Trace.WriteLine(e.Message);
                return;
            }
        }


		/// <summary>
        /// 投影状態の更新
		/// </summary>
		/// <param name="pageAddress"></param>
		/// <param name="work"></param>
        private static void updateXML(String pageAddress, CalibrationInfo work)
        {
            // This read is outside any try block, so a failure while loading the file here reaches
            // the caller of setCaribration.
            XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

            CaribratedInfomations calibs;
            using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
            {
                calibs = (CaribratedInfomations)serializer.Deserialize(stream);
            }

            if (calibs == null)
            {
                return;
            }
            
            // Only the first entry with this address is updated, because break ends the scan.
            for(int s = 0; s < calibs.calibList.Count; s++)
            {
                
                if (calibs.calibList[s].caribScreen.Address.Equals(pageAddress) )
                {
                    calibs.calibList[s].caribScreen.Display = work.ScreenID;

                    // Each stored corner is overwritten by its name. A corner missing from the
                    // stored entry is not added, and elements with other names are left as they
                    // are.
                    foreach(PositionInfo positionInfo in calibs.calibList[s].posInf)
                    {
                        if(positionInfo.Position.Equals(XML_ELE_POS_TOPLEFT))
                        {
                            positionInfo.setPos(work.TopLeft);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_TOPRIGHT))
                        {
                            positionInfo.setPos(work.TopRight);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMLEFT))
                        {
                            positionInfo.setPos(work.BottomLeft);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMRIGHT))
                        {
                            positionInfo.setPos(work.BottomRight);
                        }

                    }
                    break;
                }
            }

            try
            {
                // FileMode.Create truncates the existing file, so the whole document is rewritten.
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Create))
                {
                    serializer.Serialize(stream, calibs);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// 投影状態の追加
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="work"></param>
        private static void appendXML(String pageAddress, CalibrationInfo work)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

                CaribratedInfomations calibs;
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    calibs = (CaribratedInfomations)serializer.Deserialize(stream);
                }

                if (calibs == null)
                {
                    return;
                }
                
                // No duplicate check is done here, because setCaribration calls this only after
                // isCariblated found no entry for the address.
                CaribratedInfo calib = new CaribratedInfo();
                calib.caribScreen.Address = pageAddress;
                calib.caribScreen.Display = work.ScreenID;

                calib.addPositionInfo(XML_ELE_POS_TOPLEFT, work.TopLeft);
                calib.addPositionInfo(XML_ELE_POS_TOPRIGHT, work.TopRight);
                calib.addPositionInfo(XML_ELE_POS_BOTTOMLEFT, work.BottomLeft);
                calib.addPositionInfo(XML_ELE_POS_BOTTOMRIGHT, work.BottomRight);

                calibs.calibList.Add(calib);

                // The whole document is rewritten, with the old entries first and the new one at
                // the end.
                using (XmlWriter xmlWriter = XmlWriter.Create(FILEPATH, settings))
                {
                    serializer.Serialize(xmlWriter, calibs);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// 投影座標中にあるページアドレスをキーに、補正値取得を取得する
        /// </summary>
        public static CalibrationInfo getCalibratedPosition(String pageAddress)
        {
            // Stays null when no entry has this address; a missing or unreadable file ends in the
            // catch below, which also returns null.
            CalibrationInfo ret = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

                CaribratedInfomations calibs;
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    calibs = (CaribratedInfomations)serializer.Deserialize(stream);
                }
                foreach (CaribratedInfo CaribratedInfo in calibs.calibList)
                {
                    if (CaribratedInfo.caribScreen.Address.Equals(pageAddress))
                    {
                        // Corners the stored entry lacks keep whatever the CalibrationInfo
                        // constructor gives them, and corners that fail to parse become (-1, -1)
                        // through ConvertPoint.
                        ret = new CalibrationInfo(CaribratedInfo.caribScreen.Display);
                        
                        foreach(PositionInfo positionInfo in CaribratedInfo.posInf)
                        {
                            if (positionInfo.Position.Equals(XML_ELE_POS_TOPLEFT))
                            {
                                ret.TopLeft = ConvertPoint(positionInfo.PosX,positionInfo.PosY);
                            }
                            else if (positionInfo.Position.Equals(XML_ELE_POS_TOPRIGHT))
                            {
                                ret.TopRight = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                            }
                            else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMLEFT))
                            {
                                ret.BottomLeft = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                            }
                            else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMRIGHT))
                            {
                                ret.BottomRight = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                            }
                        }
                        
                        break;

                    }
                    else
                    {
                        ret = null;
                    }
                }

            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                return null;
            }

            return ret;
        }
        /// <summary>
        /// If either coordinate fails to parse, both are discarded: ("10", "abc") gives (-1, -1),
        /// not (10, -1).
        /// </summary>
        private static PointF ConvertPoint(string str_X, string str_Y)
        {
            float posX;
            float posY;

            if (TryParseFloat(str_X, out posX) && TryParseFloat(str_Y, out posY))
            {
                return new PointF(posX, posY);
            }
            return new PointF(-1, -1);
        }
        /// <summary>
        /// Parses with the invariant culture to match how addPositionInfo and setPos write the
        /// values, so "1.5" reads as 1.5 even where the locale uses a comma as the decimal
        /// separator. A missing attribute (null) simply fails.
        /// </summary>
        private static bool TryParseFloat(string src, out float dest)
        {
            bool ret = false;
            ret = float.TryParse(src, NumberStyles.Float, CultureInfo.InvariantCulture, out dest);
            return ret;
        }
        
        /// <summary>
        /// 自動補正フラグの設定
        /// </summary>
        public static void setAutoCaribraiton(Boolean AutoCalibFlag)
        {
            // Needs an existing file. If the file is missing, opening it throws, the error is
            // traced, nothing is written and isAutoCalibration keeps its old value.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

                CaribratedInfomations calibs;
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    calibs = (CaribratedInfomations)serializer.Deserialize(stream);
                }

                if (calibs == null)
                {
                    return;
                }

                // The flag is stored as "1" or "0", and isAutoCaribration treats only "1" as on.
                if (AutoCalibFlag)
                {
                    calibs.autoCaribration.Value = "1";
                }
                else
                {
                    calibs.autoCaribration.Value = "0";
                }

                using (FileStream stream = new FileStream(FILEPATH, FileMode.Create))
                {
                    serializer.Serialize(stream, calibs);
                }

                // The cached flag changes only after the file write has succeeded.
                CalibrationInfoManager.isAutoCalibration = AutoCalibFlag;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// 自動補正フラグの状態取得
        /// </summary>
        /// <returns></returns>
        public static bool isAutoCaribration()
        {
            // Reads the flag from the file and refreshes both static fields; if the read fails,
            // the value cached earlier is returned unchanged.
            try
            {
                if (!File.Exists(FILEPATH))
                {
                    return false;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));
                CaribratedInfomations calibs;

                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    calibs = (CaribratedInfomations)serializer.Deserialize(stream);
                }

                if (calibs == null)
                {
                    return false;
                }

                // Any value other than "1" counts as off and resets forcingCalibSatus to None.
                // That includes the default "0" kept when the attribute is absent.
                if (calibs.autoCaribration.Value.Equals("1"))
                {
                    isAutoCalibration = true;
                    forcingCalibSatus = FocingCalibration.Start;
                }
                else
                {
                    isAutoCalibration = false;
                    forcingCalibSatus = FocingCalibration.None;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

            return CalibrationInfoManager.isAutoCalibration;

        }

        /// <summary>
        /// キャリブレーション情報を取得します
        /// </summary>
        /// <param name="m_CaliList"></param>
        public static void Init(ref Dictionary<string, CalibrationInfo> m_CaliList)
        {
            // Adds one dictionary entry per stored address, without clearing the dictionary first.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CaribratedInfomations));

                CaribratedInfomations calibs;
                using (FileStream stream = new FileStream(FILEPATH, FileMode.Open))
                {
                    calibs = (CaribratedInfomations)serializer.Deserialize(stream);
                }

                CalibrationInfo Calib;
                foreach (CaribratedInfo CaribratedInfo in calibs.calibList)
                {
                    Calib = new CalibrationInfo(CaribratedInfo.caribScreen.Display);

                    foreach (PositionInfo positionInfo in CaribratedInfo.posInf)
                    {
                        if (positionInfo.Position.Equals(XML_ELE_POS_TOPLEFT))
                        {
                            Calib.TopLeft = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_TOPRIGHT))
                        {
                            Calib.TopRight = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMLEFT))
                        {
                            Calib.BottomLeft = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                        }
                        else if (positionInfo.Position.Equals(XML_ELE_POS_BOTTOMRIGHT))
                        {
                            Calib.BottomRight = ConvertPoint(positionInfo.PosX, positionInfo.PosY);
                        }
                    }

                    // Dictionary.Add throws on an address that is already present, whether it came
                    // from the dictionary or from earlier in the file. The empty catch then stops
                    // loading: entries already added stay, and the rest are skipped. A missing
                    // file leaves the dictionary untouched.
                    m_CaliList.Add(CaribratedInfo.caribScreen.Address, Calib);
                }
            }
            catch (Exception)
            {
            }
        }
        #region "補正情報格納クラス"
        /// <summary>
        /// Serialization model of the whole document. The root element takes this class's name, and
        /// the list items are written as repeated elements named by XML_ROOT.
        /// </summary>
        public class CaribratedInfomations
        {
            /// <summary>
            /// If this element is absent on read, the initializer's object with value "0" stays, so
            /// such files read as auto-calibration off.
            /// </summary>
            [XmlElement(XML_ELE_AUTOCALIBRATION)]
            public AutoCaribration autoCaribration = new AutoCaribration();

            [XmlElement(XML_ROOT)]
            public List<CaribratedInfo> calibList = new List<CaribratedInfo>();
        }

        /// <summary>
        /// One page address with its display and its corner elements.
        /// </summary>
        public class CaribratedInfo
        {
            [XmlElement(XML_ELE_PROJECTOR)]
            public CaribScreen caribScreen = new CaribScreen();
            
            [XmlElement(XML_ELE_POSITION)]
            public List<PositionInfo> posInf = new List<PositionInfo>();

            /// <summary>
            /// Appends without checking for an existing corner of the same name.
            /// </summary>
            public void addPositionInfo(String position, PointF point)
            {
                PositionInfo temp = new PositionInfo();
                
                temp.Position = position;
                temp.PosX = point.X.ToString(CultureInfo.InvariantCulture);
                temp.PosY = point.Y.ToString(CultureInfo.InvariantCulture);

                posInf.Add(temp);
            }
        }

        /// <summary>
        /// Address is the lookup key for every method above; Display holds the value taken from
        /// CalibrationInfo.ScreenID.
        /// </summary>
        public class CaribScreen
        {
            [XmlAttribute(XML_ELE_ATR_ADDRESS)]
            public String Address
            {
                set
                {
                    m_address = value;
                }
                get
                {
                    return m_address;
                }
            }

            private String m_address;

            [XmlAttribute(XML_ELE_ATR_DISPLAY)]
            public String Display
            {
                set
                {
                    m_display = value;
                }
                get
                {
                    return m_display;
                }
            }
            private String m_display;
        }

        /// <summary>
        /// Coordinates are kept as strings, formatted and parsed with the invariant culture so the
        /// file reads the same on any locale.
        /// </summary>
        public class PositionInfo
        {
            private String m_position;
            private String m_posX;
            private String m_posY;

            [XmlAttribute(XML_ELE_ATR_POSITION)]
            public String Position
            {
                set
                {
                    m_position = value;
                }
                get
                {
                    return m_position;
                }
            }

            [XmlAttribute(XML_ELE_ATR_POS_X)]
            public String PosX
            {
                set
                {
                    m_posX = value;
                }
                get
                {
                    return m_posX;
                }
            }

            [XmlAttribute(XML_ELE_ATR_POS_Y)]
            public String PosY
            {
                set
                {
                    m_posY = value;
                }
                get
                {
                    return m_posY;
                }
            }

            /// <summary>
            /// ポジション情報を格納します
            /// </summary>
            /// <param name="pos"></param>
            public void setPos(PointF pos)
            {
                // Rewrites only the coordinates; the corner name in Position is kept.
                m_posX = pos.X.ToString(CultureInfo.InvariantCulture);
                m_posY = pos.Y.ToString(CultureInfo.InvariantCulture);
            }

        }

        public class AutoCaribration
        {
            [XmlAttribute(XML_ELE_ATR_VALUE)]
            public String Value
            {
                set
                {
                    m_value = value;
                }
                get
                {
                    return m_value;
                }
            }
            /// <summary>
            /// Default for new documents and for files read without this attribute.
            /// </summary>
            private String m_value = "0";
        }
        #endregion 

        #region "列挙型"
        /// <summary>
        /// Result of isCariblated, which setCaribration uses to choose between create, update and
        /// append.
        /// </summary>
        public enum CaribrationState
        {
            No_XMLFile = 0,
            FileEmpty = 1,
            No_CaribrationData = 2,
            Caribrated = 3,
            Exception = 4
        };

        /// <summary>
        /// Only None and Start are assigned in this class.
        /// </summary>
        public enum FocingCalibration
        {
            None = 0,
            AutoCalib = 1,
            Start = 2,
            Busy = 3,
            Finish = 4
        }
        #endregion
    }
}

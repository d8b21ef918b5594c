/*
 * Names, folders, remoting results and drawing settings shared by the core, the adapters and the
 * annotation controls. Folders are worked out at run time: shipped files sit in the install
 * folder (the program's folder, or its parent for an adapter kept in an App_<n> folder) and
 * per-user files under the Personal folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;

namespace calrivex.OpenSTAGE.Common
{
    public static class CommonProperties
    {
        #region 名称
        public const string COMPANYNAME = "IXVONO";
        public const string APPNAME = "OpenSTAGE";
        public const string APPSTARTERNAME = "OpenSTAGEStarter";
        /// <summary>起動キー（コアがアダプタに第2引数として渡す）</summary>
        public const string STARTUPKEY = "OpenSTAGE_STARTUP";
        /// <summary>アダプタフォルダの接頭辞</summary>
        public const string ADAPTER_FLDKEY = "App_";
        /// <summary>一時フォルダの接頭辞</summary>
        public const string FLDNAME = "OpenSTAGE_DD";
        public const string PARENT_APPSETTINGS_FNAME = "AppSettings.xml";
        #endregion

        #region フォルダ
        /// <summary>インストールフォルダ（App_n フォルダ内のアダプタはその親）</summary>
        private static readonly string Dir_Install = GetInstallDir();
        /// <summary>ユーザーごとのデータフォルダ</summary>
        private static readonly string Dir_User = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), APPNAME);
        /// <summary>ログフォルダ</summary>
        internal static readonly string Dir_Log = Path.Combine(Dir_User, "Log");

        public static readonly string Dir_AppInfo = Path.Combine(Dir_User, "AppInfo");
        public static readonly string Dir_MouseCtrl = Path.Combine(Dir_Install, "MouseCtrl", "OperateSettings");
        public static readonly string Path_Help = Path.Combine(Dir_Install, "OpenSTAGE.chm");
        public static readonly string Path_BasePADFile = Path.Combine(Dir_Install, "MouseCtrl", "Base.pad");
        public static readonly string Path_DefaultTBXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelectedButton_DD.xml");
        #endregion

        /// <summary>オブジェクトを配置した端末のIP</summary>
        public static readonly string IPAddress = GetIPAddress();

        #region リモーティング戻り値
        public const int REMOTING_RET_SUCCESS = 0;
        public const int REMOTING_RET_CANCEL = 1;
        public const int REMOTING_RET_ERROR = -1;
        public const int REMOTING_RET_STARTUPERROR = -2;
        #endregion

        #region ツールバー
        /// <summary>ツールバー標準位置（作業領域中央からの上方向オフセット）</summary>
        public const int ADAPTER_APP_STANDARD_POS = 100;
        public const int ADAPTER_APP_MARGIN = 10;
        public static readonly Color btnBGColor = Color.White;
        public static readonly Color btnBGColorSelect = Color.DarkOrange;
        #endregion

        #region 描画
        public static readonly Color SELECTCOLOR = Color.DodgerBlue;
        public static readonly float SELECTWIDTH = 2f;
        /// <summary>1 = 曲線で描画、それ以外 = 折れ線</summary>
        public static int quality = 1;
        public static int minsize = 10;
        public static int handlesize = 8;

        /// <summary>
        /// 色の透過。v は 0（透明）～255（不透明）に丸められます。
        /// </summary>
        public static Color Trasparency(Color c, int v)
        {
            if (v < 0) v = 0;
            if (v > 255) v = 255;
            return Color.FromArgb(v, c);
        }
        #endregion

        private static string GetInstallDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (Path.GetFileName(dir).StartsWith(ADAPTER_FLDKEY))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        private static string GetIPAddress()
        {
            try
            {
                foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return System.Net.IPAddress.Loopback.ToString();
        }
    }
}

/*
 * Loads one PAD XML file into a PADManage instance and forwards page, user-area, zoom and save
 * requests to it. Initialize must run first: until it has created the PADManage, each method
 * returns an empty array, an empty rectangle, zero, null or false, or does nothing. Lookups turn
 * the internal User_area and app_info records into UserArea and AppInfo wrappers that refer to
 * those same records, so later edits made through SetAreaBoundsOfUserArea show through wrappers
 * already handed out. Lookup methods reject a null page address or area name with
 * ArgumentNullException before checking whether a file is loaded.
 */
using System;
using System.Collections.Generic;
using calrivex.PADStruct;
using System.Xml.Serialization;

namespace calrivex.PADAreaManage
{
    /**
     * <summary>PADファイルを操作するためのクラスです。</summary>
     * 
     * <para>PADファイルを操作するのに必要なメソッドが収録されています。</para>
     * 
     */
    public class AreaManager
    {
        /// <summary>
        /// Created by Initialize and null until a path to an existing file has been passed; each
        /// method tests it to decide whether anything is loaded.
        /// </summary>
        private PADManage m_padData;
        private GALBETEC.TextHelperLib.TextHelper m_hepler;

        public AreaManager()
        {
            // Fetches a text-helper instance for a fixed settings file under the common program
            // files folder; the path does not depend on any PAD file.
            m_hepler = GALBETEC.TextHelperLib.TextHelper.GetInstance(System.IO.Path.Combine(GALBETEC.TextHelperLib.TextHelper.CommonProgramFiles, @"settings\res\GALBETEC.StreamingSDK.PADAreaManage.ini"));
        }

        /**
         * <summary>PADファイルを読み込みます。</summary>
         * 
         * <param name="padFilePath">PADファイルの絶対パス。</param>
         * <returns>成功時はtrue、失敗時はfalseを返します。</returns>
         */
        public bool Initialize(String padFilePath)
        {

            if (padFilePath == null)
            {
                throw new ArgumentNullException("padFilePath");
            }

            // A missing file returns false and leaves any previously loaded data in place, because
            // m_padData is only replaced after this check.
            if (!System.IO.File.Exists(padFilePath))
            {
                return false;
            }
            // The new PADManage is assigned before reading, so if ReadPADFile throws (for example
            // on XML that does not match the PAD classes) the exception reaches the caller and
            // this manager keeps an object with no loaded PAD, whose area and application-info
            // lookups then return empty results.
            m_padData = new PADManage();



            m_padData.ReadPADFile(padFilePath);

            return true;
        }

        /**
         * <summary>指定のページにあるユーザエリアを全て取得します。</summary>
         * 
         * <param name="pageAddress">取得したいユーザエリアの属するページのアドレス。</param>
         * <returns></returns>
         */
        public UserArea[] GetUserAreas(String pageAddress)
        {
            if (pageAddress == null)
            {
                throw new ArgumentNullException("pageAddress");
            }

            if (m_padData == null)
            {
                return new UserArea[0];
            }

            // The wrappers built below share the User_area objects with the loaded data, in the
            // order the drawing areas and user areas appear in the file.
            User_area[] user_Areas = m_padData.GetUserAreas(pageAddress);
            System.Collections.Generic.List<UserArea> list = new System.Collections.Generic.List<UserArea>();

            foreach (User_area item in user_Areas)
            {
                list.Add(new UserArea(item));
            }

            return list.ToArray();
        }

        /**
         * <summary>指定のアドレスにあるページの、指定のユーザエリア領域の座標を取得します。</summary>
         * 
         * <param name="pageAddress">指定のアドレス名</param>
         * <param name="userArea">ユーザエリア名</param>
         * <returns></returns>
         */
        public System.Drawing.RectangleF GetUserAreaBounds(string pageAddress, string userArea)
        {
            if (pageAddress == null)
            {
                throw new ArgumentNullException("pageAddress");
            }

            if (userArea == null)
            {
                throw new ArgumentNullException("userArea");
            }

            if (m_padData == null)
            {
                // An all-zero rectangle stands for both nothing loaded and area not found, so the
                // result alone does not tell these apart.
                return new System.Drawing.RectangleF();
            }

            // The rectangle holds the area's raw left, top, width and height from the file, not
            // the corrected coordinates.
            return m_padData.GetUserAreaBounds(pageAddress, userArea);
        }

        /**
         * <summary>PADファイル全体のアプリケーション情報を取得します。</summary>
         * 
         * <returns></returns>
         */
        public AppInfo[] GetPADApplicationInfo()
        {
            if (m_padData == null)
            {
                return new AppInfo[0];
            }

            app_info[] app_Infos = m_padData.GetPADApplicationInfo();
            System.Collections.Generic.List<AppInfo> list = new System.Collections.Generic.List<AppInfo>();

            foreach (app_info item in app_Infos)
            {
                list.Add(new AppInfo(item));
            }

            return list.ToArray();
        }

        /**
         * <summary>指定のページの、アプリケーション情報を取得します。</summary>
         * 
         * <param name="pageAddress">指定のページアドレス</param>
         * <returns></returns>
         */
        public AppInfo[] GetPageApplicationInfo(string pageAddress)
        {
            if (pageAddress == null)
            {
                throw new ArgumentNullException("pageAddress");
            }

            if (m_padData == null)
            {
                return new AppInfo[0];
            }

            app_info[] app_Infos = m_padData.GetPageApplicationInfo(pageAddress);
            System.Collections.Generic.List<AppInfo> list = new System.Collections.Generic.List<AppInfo>();

            foreach (app_info item in app_Infos)
            {
                list.Add(new AppInfo(item));
            }

            return list.ToArray();
        }

        /**
         * <summary>指定のページの、指定の座標にどのユーザエリアが存在するのかを調べます。</summary>
         * 
         * <param name="pageAddress">ページアドレス</param>
         * <param name="x">X座標(DP座標) x*100しています。内部で除算するのでそのままご入力願います。</param>
         * <param name="y">Y座標(DP座標) y*100しています。内部で除算するのでそのままご入力願います。</param>
         * @return 指定の座標にあるユーザエリアのリストを返します。
         */
        public UserArea[] CheckUserAreas(string pageAddress, int x, int y)
        {
            if (pageAddress == null)
            {
                throw new ArgumentNullException("pageAddress");
            }

            if (m_padData == null)
            {
                return new UserArea[0];
            }

            // The coordinates are passed on unchanged; PADManage divides them by 8 with integer
            // division before comparing, so x = 800 becomes 100.
            User_area[] user_Areas = m_padData.CheckUserAreas(pageAddress, x, y);
            System.Collections.Generic.List<UserArea> list = new System.Collections.Generic.List<UserArea>();

            foreach (User_area item in user_Areas)
            {
                list.Add(new UserArea(item));
            }

            return list.ToArray();
        }

        public Page[] GetPages()
        {
            if (m_padData == null)
            {
                // Returns null rather than an empty array when nothing is loaded, unlike the other
                // array-returning methods.
                return null;
            }

            // Hands back the loaded page array itself, so changes to its elements alter the data
            // that SavePadFile writes.
            return m_padData.GetPages();
        }

        public float GetComZoom()
        {
            if (m_padData == null)
            {
                // 0 means nothing is loaded, and is also the value read from a file with no
                // comzoom attribute.
                return 0;
            }

            return m_padData.GetComZoom();
        }

        public void SetComZoom(float comzoom)
        {
            if (m_padData == null)
            {
                // Without a loaded file the value is dropped silently.
                return;
            }

            m_padData.SetComZoom(comzoom);
        }

        public bool SetAreaBoundsOfUserArea(Page pg, string userArea, float top, float left, float width, float height)
        {
            if (userArea == null)
            {
                throw new ArgumentNullException("userArea");
            }

            if (m_padData == null)
            {
                return false;
            }

            // Only pg's address is used; when userArea names a drawing area instead of a user
            // area, only that drawing area's width and height change.
            return m_padData.SetAreaBoundsOfUserArea(pg, userArea, top, left, width, height);
        }

        public bool AddUserAreas(string pageAddress, System.Collections.Generic.List<User_area> userAreas)
        {
            if (userAreas == null)
            {
                throw new ArgumentNullException("userArea");
            }

            if (m_padData == null)
            {
                return false;
            }

            // Returns true whenever a file is loaded, even if no page has the given address.
            return m_padData.AddUserAreas(pageAddress, userAreas);
        }

        public bool SavePadFile(string padPath)
        {
            if (m_padData == null)
            {
                return false;
            }

            // Any I/O or serialization exception propagates; true only means a loaded object
            // existed when the write began.
            m_padData.SavePADFile(padPath);

            return true;
        }
    }
}

/*
 * Holds the deserialized PAD document and implements the reads, hit tests and edits that
 * AreaManager exposes, plus a save that writes the same object graph back as XML. The lookup and
 * edit methods check m_PAD for null and return empty, null or false results until ReadPADFile has
 * set it. On load, each user area gets corrected coordinates by shifting it by the difference
 * between its drawing area's origin and the layout position of the same name.
 * SetAreaBoundsOfUserArea keeps that shift when it moves an area, and CheckUserAreas recomputes it
 * on every call. Page addresses and area names are compared with exact, case-sensitive string
 * equality.
 */
using System.Collections.Generic;
using System;
using System.Text;
using calrivex.PADStruct;
using System.Xml.Serialization;

namespace calrivex.PADAreaManage
{
    /**
     * <summary>PADファイルを操作するためのクラスです。</summary>
     * 
     * <para>PADファイルを操作するのに必要なメソッドが収録されています。同じ名前の関数が数種類あるのは、アプリケーションの仕様を見ながら修正し易いように用意してあります。</para>
     * 
     */
    public class PADManage
    {
        /// <summary>
        /// padクラスを保持しています。
        /// </summary>
        private calrivex.PADStruct.PAD m_PAD;

        /**
         * <summary>PADファイル情報をm_Padに読み込みます。</summary>
         * 
         * <param name="padPath">PADファイルの絶対パス。</param>
         *  
         * 
         */
        internal void ReadPADFile(String padPath)
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(PAD));

            // FileMode.Open with read access throws if the file is missing; AreaManager checks
            // that it exists beforehand.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(padPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // PAD files carry a DOCTYPE declaration (SavePADFile writes one), which the
                // reader's default of prohibiting DTDs would reject; with the resolver set to
                // null, the external DTD it names is not retrieved.
                settings.DtdProcessing = System.Xml.DtdProcessing.Parse;
                settings.XmlResolver = null;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileStream, settings))
                {
                    // Deserialize throws InvalidOperationException when the XML does not match the
                    // PAD classes, and m_PAD then keeps its previous value.
                    m_PAD = (PAD)xmlSerializer.Deserialize(reader);
                }

                // Corrected coordinates are computed once here for every user area of every
                // drawing area; they are internal, so they are not stored in the file and are
                // rebuilt on each load.
                foreach (Page item in m_PAD.pages.page)
                {
                    foreach (Drawing_area drawingarea in item.drawing_area)
                    {
                        // A default Position is (0,0), so a drawing area with no layout position
                        // of the same name is shifted only by its own negated origin.
                        Position nowPosition = new Position();
                        foreach (Position position in item.layout.positions)
                        {
                            if (position.name == drawingarea.name)
                            {
                                nowPosition = position;
                                break;
                            }
                        }

                        // Shift from drawing-area coordinates to layout coordinates: for a drawing
                        // area at left 100 placed at a position with left 30, moveX = -100 + 30 =
                        // -70, so a user area with left 150 gets correctLeft 80 and correctRight
                        // 80 plus its width.
                        int moveX = (drawingarea.left * -1) + nowPosition.left;
                        int moveY = (drawingarea.top * -1) + nowPosition.top;

                        for (int i = 0; i < drawingarea.user_areas.Length; i++)
                        {
                            drawingarea.user_areas[i].correctTop = drawingarea.user_areas[i].top + moveY;
                            drawingarea.user_areas[i].correctBottom = drawingarea.user_areas[i].bottom + moveY;

                            drawingarea.user_areas[i].correctLeft = drawingarea.user_areas[i].left + moveX;
                            drawingarea.user_areas[i].correctRight = drawingarea.user_areas[i].right + moveX;

                            // The drawing-area offsets equal correctLeft and correctTop at load,
                            // and SetAreaBoundsOfUserArea keeps them equal afterwards.
                            drawingarea.user_areas[i].drawingareaOffsetX = drawingarea.user_areas[i].left + moveX;
                            drawingarea.user_areas[i].drawingareaOffsetY = drawingarea.user_areas[i].top + moveY;

                        }
                    }
                }
            }
        }

        /**
         * <summary>PADファイル全体のアプリケーション情報を取得します。</summary>
         * 
         * <returns></returns>
         */
        internal app_info[] GetPADApplicationInfo()
        {

            List<app_info> retList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[0];
            }

            // Returns the document-level application_info entries of the pages element, not those
            // of individual pages or user areas.
            foreach (app_info item in m_PAD.pages.application_info)
            {
                retList.Add(item);
            }
            return retList.ToArray();
        }

        /**
         * <summary>指定のアドレスのページを返します。</summary>
         * 
         * <param name="pageAddress">取得したいPageA_Strokeのアドレス。</param>
         * <returns></returns>
         */
        internal Page GetPage(string pageAddress)
        {
            if (m_PAD == null)
            {
                return null;
            }

            Page backpg;
            // The first page with a matching address wins; the result is null when none matches.
            foreach (Page item in m_PAD.pages.page)
            {
                if (item.address == pageAddress)
                {
                    backpg = item;
                    return backpg;
                }
            }
            return null;

        }

        /**
         * <summary>指定のページの、アプリケーション情報を取得します。</summary>
         * 
         * <param name="pageAddress">指定のページアドレス</param>
         * <returns></returns>
         */
        internal app_info[] GetPageApplicationInfo(string pageAddress)
        {
            List<app_info> retList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[0];
            }

            // Only the first page with a matching address is used, because of the break; an
            // unknown address yields an empty array.
            foreach (Page item in m_PAD.pages.page)
            {
                if (item.address == pageAddress)
                {
                    foreach (app_info info in item.application_info)
                    {
                        retList.Add(info);
                    }
                    break;
                }
            }

            return retList.ToArray();
        }

        /**
         * <summary>指定のページの、指定の座標にどのユーザエリアが存在するのかを調べます。</summary>
         * 
         * <param name="pageAddress">ページアドレス</param>
         * <param name="x">X座標(DP座標) x*100しています。内部で除算するのでそのままご入力願います。</param>
         * <param name="y">Y座標(DP座標) y*100しています。内部で除算するのでそのままご入力願います。</param>
         * @return 指定の座標にあるユーザエリアのリストを返します。
         */
        internal User_area[] CheckUserAreas(string pageAddress, int x, int y)
        {
            List<User_area> retList = new List<User_area>();
            if (m_PAD == null)
            {
                return new User_area[0];
            }

            // Unlike GetPageApplicationInfo, every page with the address is scanned, so duplicate
            // addresses contribute areas from each of them.
            foreach (Page page in m_PAD.pages.page)
            {
                if (page.address != pageAddress)
                {
                    continue;
                }
                foreach (Drawing_area drawingarea in page.drawing_area)
                {
                    Position nowPosition = new Position();
                    foreach (Position position in page.layout.positions)
                    {
                        if (position.name == drawingarea.name)
                        {
                            nowPosition = position;
                            break;
                        }
                    }

                    // The shift is recomputed from the layout rather than read from the stored
                    // corrected fields, so areas added by AddUserAreas, whose corrected fields
                    // were never set, are still tested at their shifted position.
                    int moveX = (drawingarea.left * -1) + nowPosition.left;
                    int moveY = (drawingarea.top * -1) + nowPosition.top;

                    foreach (User_area userArea in drawingarea.user_areas)
                    {
                        float top = userArea.top + moveY;
                        float bottom = userArea.bottom + moveY;

                        float left = userArea.left + moveX;
                        float right = userArea.right + moveX;

                        // The input coordinates are scaled down by 8 with integer division,
                        // truncating toward zero; the zero tests only skip a division whose result
                        // would also be 0.
                        int correctX = 0;
                        int correctY = 0;

                        if (y != 0)
                            correctY = y / 8;
                        if (x != 0)
                            correctX = x / 8;

                        // Bounds are inclusive on every side and all overlapping areas are
                        // returned: for x = 800 and y = 400 the point is (100, 50), which lies in
                        // a shifted area spanning left 90 to right 120 and top 40 to bottom 60.
                        if (top <= correctY && bottom >= correctY && left <= correctX && right >= correctX)
                        {
                            retList.Add(userArea);
                        }
                    }
                }
            }

            return retList.ToArray();

        }


        /**
         * <summary>指定のユーザエリアが指定しているアプリケーション情報を返します。</summary>
         * <param name="userArea">ユーザーエリア</param>
         * <returns></returns>
         */
        internal app_info[] GetApplicationInfoOfUserArea(String userArea)
        {
            // Every page and drawing area is searched, so entries from all user areas sharing the
            // name are concatenated, and areas without application_info are skipped.
            List<app_info> retList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[0];
            }
            foreach (Page page in m_PAD.pages.page)
            {
                foreach (Drawing_area drawingarea in page.drawing_area)
                {
                    foreach (User_area area in drawingarea.user_areas)
                    {
                        if (area.name == userArea && area.application_info != null)
                        {
                            foreach (app_info info in area.application_info)
                            {
                                retList.Add(info);
                            }
                        }
                    }
                }
            }
            return retList.ToArray();
        }


        /**
         * <summary>指定のページが持っているユーザーエリアを返します。</summary>
         * <param name="pageAddress">ページアドレス</param>
         * <returns></returns>
         */
        internal User_area[] GetUserAreas(String pageAddress)
        {
            if (m_PAD == null)
            {
                return new User_area[0];
            }

            // Collects areas from every page with the address, in file order across drawing areas;
            // the array refers to the same User_area objects that edits and saves use.
            List<User_area> retList = new List<User_area>();
            foreach (Page page in m_PAD.pages.page)
            {
                if (page.address != pageAddress)
                {
                    continue;
                }

                foreach (Drawing_area drawingarea in page.drawing_area)
                {
                    foreach (User_area area in drawingarea.user_areas)
                    {
                        retList.Add(area);
                    }
                }
            }

            return retList.ToArray();
        }

        /**
         * <summary>指定のアドレスにあるページの、指定のユーザエリア領域の座標を取得します。</summary>
         * 
         * <param name="pageAddress">指定のページアドレス</param>
         * <param name="userArea">ユーザエリア名</param>
         * <returns></returns>
         */
        internal System.Drawing.RectangleF GetUserAreaBounds(string pageAddress, string userArea)
        {
            if (m_PAD == null)
            {
                return new System.Drawing.RectangleF();
            }

            // Returns the first user area with the name on a matching page, using its raw file
            // bounds rather than the corrected ones; an empty rectangle means no match.
            foreach (Page page in m_PAD.pages.page)
            {
                if (page.address.Equals(pageAddress))
                {
                    foreach (Drawing_area drawingarea in page.drawing_area)
                    {
                        foreach (User_area userarea in drawingarea.user_areas)
                        {
                            if (userarea.name.Equals(userArea))
                            {
                                return new System.Drawing.RectangleF(userarea.left, userarea.top, userarea.width, userarea.height);
                            }
                        }
                    }
                }
            }

            return new System.Drawing.RectangleF();
        }

        internal Page[] GetPages()
        {
            if (m_PAD == null)
            {
                return null;
            }

            // The loaded array itself is returned, not a copy.
            return m_PAD.pages.page;
        }

        internal float GetComZoom()
        {
            // comzoom lives on the root element and is written back by SavePADFile.
            return m_PAD.comzoom;
        }

        internal void SetComZoom(float comzoom)
        {
            m_PAD.comzoom = comzoom;
        }

        /**
         * <summary>指定のページのユーザーエリアの領域を変更します。</summary>
         * <param name="pg">1.ユーザーエリアを変更したいページのIDです。</param>
         * <param name="userArea">2.変更するユーザーエリアの名称</param>
         * <param name="top">3.変更するユーザーエリアの上端</param>
         * <param name="left">4.変更するユーザーエリアの左端</param>
         * <param name="width">5.変更するユーザーエリアの横幅</param>
         * <param name="height">6.変更するユーザーエリアの縦幅</param>
         * <returns></returns>
         */
        internal bool SetAreaBoundsOfUserArea(Page pg, string userArea, float top, float left, float width, float height)
        {
            if (m_PAD == null)
            {
                return false;
            }


            bool flag = false;
            // Every page whose address equals pg.address is edited, not only the passed object,
            // and every match is updated; flag records whether any drawing area or user area
            // matched.
            foreach (Page page in m_PAD.pages.page)
            {
                if (page.address.Equals(pg.address))
                {
                    foreach (Drawing_area drawingarea in page.drawing_area)
                    {
                        // A drawing area of that name takes only the new width and height,
                        // truncated toward zero to int (120.9 becomes 120); top and left are
                        // ignored for it and its user areas are not searched.
                        if (drawingarea.name.Equals(userArea))
                        {
                            drawingarea.width = (int)width;
                            drawingarea.height = (int)height;
                            flag = true;
                        }
                        else
                        {
                            foreach (User_area userarea in drawingarea.user_areas)
                            {
                                if (userarea.name.Equals(userArea))
                                {
                                    // The shift applied at load is recovered before the bounds
                                    // change so the area keeps its place relative to the layout:
                                    // with left 150 and correctLeft 80 the offset is -70, and a
                                    // new left of 200 gives correctLeft 130.
                                    float offsetX = userarea.correctLeft - userarea.left;
                                    float offsetY = userarea.correctTop - userarea.top;

                                    userarea.top = top;
                                    userarea.left = left;
                                    userarea.width = width;
                                    userarea.height = height;

                                    userarea.correctTop = userarea.top + offsetY;
                                    // bottom and right are derived from top plus height and left
                                    // plus width, so they already reflect the new values here.
                                    userarea.correctBottom = userarea.bottom + offsetY;

                                    userarea.correctLeft = userarea.left + offsetX;
                                    userarea.correctRight = userarea.right + offsetX;

                                    userarea.drawingareaOffsetX = userarea.left + offsetX;
                                    userarea.drawingareaOffsetY = userarea.top + offsetY;

                                    flag = true;
                                }
                            }
                        }
                    }
                }
            }

            return flag;

        }

        internal bool AddUserAreas(string pageAddress, List<User_area> userAreas)
        {
            if (m_PAD == null)
            {
                return false;
            }

            foreach (Page page in m_PAD.pages.page)
            {
                if (page.address != pageAddress)
                {
                    continue;
                }

                // The same userAreas objects are appended to every drawing area of every page with
                // the address, so one object can be shared by several drawing areas; their
                // corrected coordinates stay at the default 0 until the file is saved and read
                // again.
                foreach (Drawing_area drawingarea in page.drawing_area)
                {
                    List<User_area> tmp = new List<User_area>();

                    foreach (User_area area in drawingarea.user_areas)
                    {
                        tmp.Add(area);
                    }

                    foreach (User_area addArea in userAreas)
                    {
                        tmp.Add(addArea);
                    }

                    drawingarea.user_areas = tmp.ToArray();
                }
            }

            // True whenever a file is loaded, whether or not any page matched.
            return true;

        }

        internal void SavePADFile(String padPath)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PAD));

            // FileMode.Create overwrites any existing file at the path.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(padPath, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(fileStream, Encoding.GetEncoding("UTF-8"))) {
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.Indentation = 2;
                    // Writes the XML declaration with standalone set to no, then a DOCTYPE naming
                    // the pad DTD, which is why ReadPADFile enables DTD parsing.
                    writer.WriteStartDocument(false);
                    writer.WriteDocType("pad", "pad1.0", "http://dtd.evmetix.com/dtds/pad1.0.dtd", null);

                    // Only the public serialized members are written; the internal corrected
                    // coordinates and offsets are dropped and rebuilt by the next ReadPADFile.
                    xmlSerializer.Serialize(writer, m_PAD);
                }
            }
        }

    }
}

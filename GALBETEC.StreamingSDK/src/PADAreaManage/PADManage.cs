/*
 * Loads a PAD layout from an XML file into memory and answers queries against it: which pages
 * match an address, which application info belongs to the PAD, a page or a user area, and which
 * user areas a pen point or stroke falls into. ReadPADFile must run first. Until then, every
 * method that reads the one shared field, m_PAD, returns an empty array or null. Page lookups use
 * either exact string equality or AddressMatcher, which compares the leading parts of four-part
 * dot-separated addresses. Stroke queries divide raw coordinates by 8, shift each user area by its
 * drawing area's offset on the page layout, and test the points against the shifted rectangle with
 * one of five JudgeType rules. Hits are then scored, sorted from the highest score down, and
 * filtered by a minimum percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using GALBETEC.StreamingSDK.PADStruct;

namespace GALBETEC.StreamingSDK.PADAreaManage
{
    /// <summary>
    /// Holds one deserialized PAD at a time; each successful ReadPADFile replaces the previous one,
    /// and all lookups below read from that single instance.
    /// </summary>
    public class PADManage
    {
        /// <summary>
        /// Root of the deserialized PAD; null until ReadPADFile finishes deserializing, and each
        /// lookup method checks it before walking pages.
        /// </summary>
        private PAD m_PAD;

        /// <summary>
        /// PADファイルを読込む
        /// </summary>
        /// <param name="padPath">PADファイルパス</param>
        internal void ReadPADFile(String padPath)
        {
            // A missing file throws from the FileStream opened with FileMode.Open, and malformed
            // XML throws from Deserialize before m_PAD is assigned, so a failed read leaves any
            // earlier PAD in place.
            XmlSerializer serializer = new XmlSerializer(typeof(PAD));
            using (FileStream fromFs = new FileStream(padPath, FileMode.Open, FileAccess.Read))
            {
                // m_PAD is replaced here, before the offsets below are computed; if the loop
                // throws, the new PAD stays loaded with only some of its user areas given
                // corrected coordinates.
                m_PAD = (PAD)serializer.Deserialize(fromFs);

                Position tmpPosition;
                int tmpLeft, tmpTop;
                // Walks each page, drawing area and user area once to precompute page-space
                // coordinates for every user area.
                foreach (Page tmpPage in m_PAD.pages.page)
                {
                    foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                    {
                        // Fallback when no layout position shares the drawing area's name: the
                        // offset then comes from a freshly constructed Position instead of a
                        // layout entry.
                        tmpPosition = new Position();
                        //入れ物の位置情報
                        foreach (Position tmpPositioin in tmpPage.layout.positions)
                        {
                            // Names are compared with ==, which is ordinal and case-sensitive, and
                            // the first position with that name wins.
                            if (tmpPositioin.name == tmpDrawingarea.name)
                            {
                                tmpPosition = tmpPositioin;
                                break;
                            }
                        }

                        // The offset moves a coordinate from the drawing area's own space onto the
                        // page: position minus drawing-area origin. Example: a drawing area with
                        // left 100 placed at position left 20 gives tmpLeft = -80, so a user area
                        // with left 150 lands at correctLeft 70. CheckUserAreas recomputes this
                        // same formula instead of reading the stored correct* fields, so both
                        // places must change together.
                        tmpLeft = tmpDrawingarea.left * -1 + tmpPosition.left;
                        tmpTop = tmpDrawingarea.top * -1 + tmpPosition.top;

                        for (int i = 0; i < tmpDrawingarea.user_areas.Length; i++)
                        {
                            // The corrected edges are written back into the deserialized User_area
                            // objects, so the arrays from GetUserAreas and CheckUserAreas carry
                            // page-space coordinates alongside the file's local ones.
                            tmpDrawingarea.user_areas[i].correctTop = tmpDrawingarea.user_areas[i].top + tmpTop;
                            tmpDrawingarea.user_areas[i].correctBottom = tmpDrawingarea.user_areas[i].bottom + tmpTop;
                            tmpDrawingarea.user_areas[i].correctLeft = tmpDrawingarea.user_areas[i].left + tmpLeft;
                            tmpDrawingarea.user_areas[i].correctRight = tmpDrawingarea.user_areas[i].right + tmpLeft;
                            //drawingareaのオフセット情報を持たせる
                            tmpDrawingarea.user_areas[i].drawingareaOffsetX = tmpDrawingarea.user_areas[i].left + tmpLeft;
                            // drawingareaOffsetX and drawingareaOffsetY end up equal to
                            // correctLeft and correctTop, the user area's top-left corner in page
                            // space.
                            tmpDrawingarea.user_areas[i].drawingareaOffsetY = tmpDrawingarea.user_areas[i].top + tmpTop;
                        }
                    }
                }
            }
        }
        #region page

        /// <summary>
        /// ページアドレスの取得
        /// </summary>
        /// <returns></returns>
        internal String[] GetPageAddress()
        {
            // Collects every page's address in document order; duplicate addresses are kept as
            // separate entries.
            List<String> tmpList = new List<string>();
            if (m_PAD == null)
            {
                return new String[] { };
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                tmpList.Add(tmpPage.address);
            }

            return tmpList.ToArray();
        }

        /// <summary>
        /// アプリケーション情報の取得
        /// </summary>
        /// <returns></returns>
        internal app_info[] GetPADApplicationInfo()
        {
            // Returns the PAD-level application_info entries, held under pages, in document order.
            List<app_info> tmpList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[] { };
            }

            foreach (app_info tmpAppinfo in m_PAD.pages.application_info)
            {
                tmpList.Add(tmpAppinfo);
            }

            return tmpList.ToArray();
        }

        /// <summary>
        /// ページの取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <returns></returns>
        internal Page GetPage(String pageAddress)
        {
            // Returns the first page whose address equals pageAddress exactly, with ordinal,
            // case-sensitive comparison; later pages with the same address can't be reached here,
            // and no match gives null.
            if (m_PAD == null)
            {
                return null;
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (tmpPage.address == pageAddress)
                {
                    return tmpPage;
                }
            }
            return null;
        }

        /// <summary>
        /// ページの取得
        /// </summary>
        /// <param name="pageAddress">B社所定</param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal Page GetPage(String pageAddress, AddressJudgeType type)
        {
            if (m_PAD == null)
            {
                return null;
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (AddressMatcher(tmpPage.address, pageAddress, type))
                {
                    return tmpPage;
                }
            }
            return null;
        }

        /// <summary>
        /// アプリケーション情報の取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <returns></returns>
        internal app_info[] GetPageApplicationInfo(String pageAddress)
        {
            // Only the first page with an exactly equal address contributes, because of the break.
            // A later page with the same address is ignored, unlike GetUserAreas, which gathers
            // from all of them. No match gives an empty array.
            List<app_info> tmpList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[] { };
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (tmpPage.address == pageAddress)
                {
                    foreach (app_info tmpAppinfo in tmpPage.application_info)
                    {
                        tmpList.Add(tmpAppinfo);
                    }
                    break;
                }
            }

            return tmpList.ToArray();
        }

        /// <summary>
        /// アプリケーション情報の取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal app_info[] GetPageApplicationInfo(String pageAddress, AddressJudgeType type)
        {
            // The prefix version of the lookup above: the first page accepted by AddressMatcher
            // supplies all the entries, and the loop stops there.
            List<app_info> tmpList = new List<app_info>();
            if (m_PAD == null)
            {
                return new app_info[] { };
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (AddressMatcher(tmpPage.address, pageAddress, type))
                {
                    foreach (app_info tmpAppinfo in tmpPage.application_info)
                    {
                        tmpList.Add(tmpAppinfo);
                    }
                    break;
                }
            }

            return tmpList.ToArray();
        }

        #endregion page

        /// <summary>
        /// アドレスのマッチング
        /// </summary>
        /// <param name="baseAddress"></param>
        /// <param name="checkAddress"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool AddressMatcher(String baseAddress, String checkAddress, AddressJudgeType type)
        {
            // Null or empty on either side never matches, even under ENABLE_ALL with two empty
            // strings.
            if (String.IsNullOrEmpty(baseAddress))
            {
                return false;
            }
            if (String.IsNullOrEmpty(checkAddress))
            {
                return false;
            }

            string[] tmpBaseAddress = baseAddress.Split('.');
            string[] tmpCheckAddress = checkAddress.Split('.');
            if (tmpBaseAddress == null)
            {
                return false;
            }
            if (tmpCheckAddress == null)
            {
                return false;
            }
            // Both addresses must split into exactly four dot-separated parts. '1.2.3' or
            // '1.2.3.4.5' fails every mode, including ENABLE_ALL when both strings are identical.
            if (4 != tmpBaseAddress.Length)
            {
                return false;
            }
            if (4 != tmpCheckAddress.Length)
            {
                return false;
            }

            switch (type)
            {
                case AddressJudgeType.ENABLE_ALL:
                    if (baseAddress == checkAddress)
                    {
                        return true;
                    }
                    break;
                case AddressJudgeType.ENABLE_SEGMENT:
                    if (tmpBaseAddress[0] == tmpCheckAddress[0])
                    {
                        return true;
                    }
                    break;
                case AddressJudgeType.ENABLE_SHELF:
                    if ((tmpBaseAddress[0] == tmpCheckAddress[0]) &&
                        (tmpBaseAddress[1] == tmpCheckAddress[1]))
                    {
                        return true;
                    }
                    break;
                case AddressJudgeType.ENABLE_BOOK:
                    if ((tmpBaseAddress[0] == tmpCheckAddress[0]) &&
                        (tmpBaseAddress[1] == tmpCheckAddress[1]) &&
                        (tmpBaseAddress[2] == tmpCheckAddress[2]))
                    {
                        return true;
                    }
                    break;
            }
            // Reached on a failed comparison or on a type outside the four cases. An example is
            // default(AddressJudgeType), which is 0 because the enum starts at 1.
            return false;
        }

        /// <summary>
        /// 座標と入力領域の比較(すべての点が含まれている場合)
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal bool CheckUserAreasOfAllPoint(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            // Starts true and turns false at the first point outside the rectangle, so an empty xs
            // returns true. ys must have at least as many items as xs, or the loop throws
            // IndexOutOfRangeException.
            bool returnBool = true;
            for (int i = 0, max = xs.Length; i < max; i++)
            {
                int x = 0;
                int y = 0;

                if (0 != ys[i])
                {
                    // Raw pen coordinates are scaled down by 8 with integer division, which
                    // truncates toward zero: 1047 becomes 130, and -7 becomes 0. The area bounds
                    // passed in are already in this reduced unit.
                    y = ys[i] / 8;
                }
                if (0 != xs[i])
                {
                    x = xs[i] / 8;
                }

                //範囲外が存在した場合
                if (top > y ||
                    bottom < y ||
                    left > x ||
                    right < x)
                {
                    // Edges are inclusive: a point whose y equals top or bottom counts as inside.
                    returnBool = false;
                    break;
                }
            }
            return returnBool;
        }

        /// <summary>
        /// 座標と入力領域の比較(一部の点が含まれている場合)
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="xs"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        internal bool CheckUserAreasOfPartPoint(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            // Starts false and turns true at the first point inside the inclusive rectangle; an
            // empty stroke is never a hit.
            bool returnBool = false;
            for (int i = 0, max = xs.Length; i < max; i++)
            {
                int x = 0;
                int y = 0;

                if (0 != ys[i])
                {
                    y = ys[i] / 8;
                }
                if (0 != xs[i])
                {
                    x = xs[i] / 8;
                }

                //入力領域に入っている部分が存在した場合
                if (top <= y &&
                    bottom >= y &&
                    left <= x &&
                    right >= x)
                {
                    returnBool = true;
                    break;
                }
            }
            return returnBool;
        }
        /// <summary>
        /// 座標と入力領域の比較(一部の点が含まれている場合)
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="xs"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        internal float CheckUserAreasOfPartPointRatio(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            // Returns 0 when no point falls inside. As soon as one does, the overlap ratio is
            // computed from the whole stroke, not only from the points inside.
            float returnRatio = 0;
            for (int i = 0, max = xs.Length; i < max; i++)
            {
                int x = 0;
                int y = 0;

                if (0 != ys[i])
                {
                    y = ys[i] / 8;
                }
                if (0 != xs[i])
                {
                    x = xs[i] / 8;
                }

                //入力領域に入っている部分が存在した場合
                if (top <= y &&
                    bottom >= y &&
                    left <= x &&
                    right >= x)
                {
                    // Runs at most once, because the break ends the loop after the first point
                    // inside.
                    returnRatio = CheckUserAreasOfAreaOverlap(top, bottom, left, right, xs, ys);
                    break;
                }
            }
            return returnRatio;
        }
        /// <summary>
        /// 座標と入力領域の面積率を求める
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="xs"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        private float CheckUserAreasOfAreaOverlap(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            // Despite their names, tmpUpTop and tmpUpBottom collect the stroke's minimum and
            // maximum y, and tmpBtmTop and tmpBtmBottom its minimum and maximum x, all in raw
            // units without the division by 8. The MaxValue and MinValue seeds are overwritten by
            // the first point.
            int tmpUpTop = Int32.MaxValue;
            int tmpBtmTop = Int32.MaxValue;
            int tmpUpBottom = Int32.MinValue;
            int tmpBtmBottom = Int32.MinValue;
            int tmpUpLeft = 0;
            int tmpUpRight = 0;
            int tmpBtmLeft = 0;
            int tmpBtmRight = 0;
            float returnRatio = 0;

            for (int i = 0, max = xs.Length; i < max; i++)
            {
                if (ys[i] < tmpUpTop)
                {
                    tmpUpTop = ys[i];
                }
                if (ys[i] > tmpUpBottom)
                {
                    tmpUpBottom = ys[i];
                }
                if (xs[i] < tmpBtmTop)
                {
                    tmpBtmTop = xs[i];
                }
                if (xs[i] > tmpBtmBottom)
                {
                    tmpBtmBottom = xs[i];
                }
            }

            // The area edges are multiplied by 8 to get back to raw units. The intersection of
            // area and stroke bounding box is then built: tmpUpLeft and tmpBtmLeft take the larger
            // left and top, tmpUpRight and tmpBtmRight the smaller right and bottom.
            if (left * 8 < tmpBtmTop)
            {
                tmpUpLeft = tmpBtmTop;
            }
            else
            {
                tmpUpLeft = left * 8;
            }
            if (top * 8 < tmpUpTop)
            {
                tmpBtmLeft = tmpUpTop;
            }
            else
            {
                tmpBtmLeft = top * 8;
            }
            if (right * 8 < tmpBtmBottom)
            {
                tmpUpRight = right * 8;
            }
            else
            {
                tmpUpRight = tmpBtmBottom;
            }
            if (bottom * 8 < tmpUpBottom)
            {
                tmpBtmRight = bottom * 8;
            }
            else
            {
                tmpBtmRight = tmpUpBottom;
            }
            // tmpUpException is the stroke's bounding-box area and tmpBtmException the
            // intersection area, both from absolute differences. Example: a stroke spanning x
            // 80..240 and y 80..160 gives 160×80 = 12800. An area with left 10, top 10, right 20,
            // bottom 30 becomes 80, 80, 160, 240 in raw units. The intersection is 80×80 = 6400,
            // so the ratio is 0.5 + 0.005 = 0.505.
            float tmpUpException = Math.Abs(tmpBtmBottom - tmpBtmTop) * Math.Abs(tmpUpBottom - tmpUpTop);
            float tmpBtmException = Math.Abs(tmpUpRight - tmpUpLeft) * Math.Abs(tmpBtmRight - tmpBtmLeft);
            // When either area is zero, as for a perfectly horizontal or vertical stroke or a
            // single point, the ratio stays 1, which CheckUserAreas scores as 100.
            float returnException = 1;
            if ((0 != tmpBtmException) && (0 != tmpUpException))
            {
                // The 0.005 is added before the caller multiplies by 100 and truncates to int, so
                // 0.505 scores 50. A fully contained stroke gives 1.005, which scores 100.
                returnException = (tmpBtmException / tmpUpException) + 0.005f;
            }
            returnRatio = returnException;
            return returnRatio;
        }
        /// <summary>
        /// 座標と入力領域の比較(終点が含まれている場合)
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="xs"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        internal bool CheckUserAreasOfEndPoint(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            bool returnBool = false;

            // The last point is the end of the stroke. An empty xs makes index -1 and throws,
            // which CheckUserAreas prevents by returning early on empty input. ys is read at the
            // same index, so it must be at least as long as xs.
            int index = xs.Length - 1;
            int x = 0;
            int y = 0;

            if (0 != ys[index])
            {
                y = ys[index] / 8;
            }
            if (0 != xs[index])
            {
                x = xs[index] / 8;
            }

            //入力領域に入っている部分が存在した場合
            if (top <= y &&
                bottom >= y &&
                left <= x &&
                right >= x)
            {
                returnBool = true;
            }

            return returnBool;
        }

        /// <summary>
        /// 座標と入力領域の比較(始点が含まれている場合)
        /// </summary>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="xs"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        internal bool CheckUserAreasOfStartPoint(int top, int bottom, int left, int right, int[] xs, int[] ys)
        {
            bool returnBool = false;

            // The first point is the start of the stroke, tested with the same /8 scaling and
            // inclusive edges as the other helpers.
            int index = 0;
            int x = 0;
            int y = 0;

            if (0 != ys[index])
            {
                y = ys[index] / 8;
            }
            if (0 != xs[index])
            {
                x = xs[index] / 8;
            }

            //入力領域に入っている部分が存在した場合
            if (top <= y &&
                bottom >= y &&
                left <= x &&
                right >= x)
            {
                returnBool = true;
            }

            return returnBool;
        }

        /// <summary>
        /// Orders pairs by Value, highest first: a pair scoring 100 sorts before one scoring 50.
        /// </summary>
        static int MyCompare(KeyValuePair<User_area, int> kvp1, KeyValuePair<User_area, int> kvp2)
        {

            return kvp2.Value - kvp1.Value;
        }

        private List<KeyValuePair<User_area, int>> sortByValue(Dictionary<User_area, int> dict)
        {
            // Copies the dictionary into a list and sorts it with MyCompare. List.Sort is not
            // stable, so areas with equal scores come back in no guaranteed order.
            List<KeyValuePair<User_area, int>> vec = new List<KeyValuePair<User_area, int>>(dict);
            vec.Sort(MyCompare);
            return vec;
        }

        #region userArea
        /// <summary>
        /// 入力領域と座標のマッチング
        /// </summary>
        /// <param name="pageAddress">ページのアドレス</param>
        /// <param name="xs">ストロークXY座標</param>
        /// <param name="ys">ストロークXY座標</param>
        /// <param name="type">ujgement座標モード
        /// (ENABLE_START_POINT: ストロークの始点が入っていれば判定
        ///  ENABLE_END_POINT: ストロークの終点が入っていれば判定
        ///  ENABLE_ALLSTROKE: ストローク全部分が入っていれば判定
        ///  ENABLE_PART     : 一部分ストロークが入っていれば判定)</param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(String pageAddress, int[] xs, int[] ys, JudgeType type)
        {
            // Defaults to ENABLE_ALL through AddressMatcher, so pageAddress must still have four
            // dot-separated parts, unlike the exact-equality lookups.
            return CheckUserAreas(pageAddress, xs, ys, type, AddressJudgeType.ENABLE_ALL);
        }

        /// <summary>
        /// 入力領域と座標のマッチング
        /// </summary>
        /// <param name="pageAddress">B社所定</param>
        /// <param name="xs">ストロークXY座標</param>
        /// <param name="ys">ストロークXY座標</param>
        /// <param name="strokeType">ujgement座標モード
        /// (ENABLE_START_POINT: ストロークの始点が入っていれば判定
        ///  ENABLE_END_POINT: ストロークの終点が入っていれば判定
        ///  ENABLE_ALLSTROKE: ストローク全部分が入っていれば判定
        ///  ENABLE_PART     : 一部分ストロークが入っていれば判定)</param>
        /// <param name="addressType">アドレスのタイプ</param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(String pageAddress, int[] xs, int[] ys, JudgeType strokeType, AddressJudgeType addressType)
        {
            // A default minimum score of 1 keeps every hit whose truncated percentage is at least
            // 1; a hit in a boolean mode scores 100.
            return CheckUserAreas(pageAddress, xs, ys, strokeType, addressType, 1);
        }

        /// <summary>
        /// 入力領域と座標のマッチング
        /// </summary>
        /// <param name="pageAddress">B社所定</param>
        /// <param name="xs">ストロークXY座標</param>
        /// <param name="ys">ストロークXY座標</param>
        /// <param name="strokeType">ujgement座標モード
        /// (ENABLE_START_POINT: ストロークの始点が入っていれば判定
        ///  ENABLE_END_POINT: ストロークの終点が入っていれば判定
        ///  ENABLE_ALLSTROKE: ストローク全部分が入っていれば判定
        ///  ENABLE_PART     : 一部分ストロークが入っていれば判定)</param>
        /// <param name="addressType">アドレスのタイプ</param>
        /// <param name="effectiveRatio">何％の時にrepostするかどうか</param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(String pageAddress, int[] xs, int[] ys, JudgeType strokeType, AddressJudgeType addressType, int effectiveRatio)
        {
            // hitAreas maps each hit user area to an integer score, the ratio × 100 truncated; an
            // area already in the dictionary keeps its first score.
            List<User_area> returnAreas = new List<User_area>();
            float returnRatio = 0;
            Dictionary<User_area, int> hitAreas = new Dictionary<User_area, int>();

            if (m_PAD == null)
            {
                return new User_area[] { };
            }
            // Empty xs or ys returns nothing before any helper runs, which keeps the start-point
            // and end-point helpers from indexing an empty array. The two arrays are not checked
            // for equal length.
            if (xs.Length == 0)
            {
                return new User_area[] { };
            }
            if (ys.Length == 0)
            {
                return new User_area[] { };
            }

            Position tmpPosition;
            // Every page the matcher accepts is scanned, not only the first, so with prefix modes
            // hits can come from several pages.
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (AddressMatcher(tmpPage.address,pageAddress,addressType))
                {
                    foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                    {
                        tmpPosition = new Position();
                        //入れ物の位置情報
                        foreach (Position tmpPositioin in tmpPage.layout.positions)
                        {
                            if (tmpPositioin.name == tmpDrawingarea.name)
                            {
                                tmpPosition = tmpPositioin;
                                break;
                            }
                        }

                        // The same page-space offset as in ReadPADFile, recomputed here rather
                        // than read from the stored correct* fields.
                        int tmpLeft = tmpDrawingarea.left * -1 + tmpPosition.left;
                        int tmpTop = tmpDrawingarea.top * -1 + tmpPosition.top;


                        foreach (User_area usre_area in tmpDrawingarea.user_areas)
                        {
                            int tmpUp = usre_area.top + tmpTop;
                            int tmpBtm = usre_area.bottom + tmpTop;
                            int tmpLeft2 = usre_area.left + tmpLeft;
                            int tmpRight = usre_area.right + tmpLeft;

                            // Boolean modes turn a hit into 1 and a miss into 0; ENABLE_PART_RATIO
                            // passes the overlap ratio through unchanged.
                            switch (strokeType)
                            {
                                case JudgeType.ENABLE_START_POINT:
                                    returnRatio = (CheckUserAreasOfStartPoint(tmpUp, tmpBtm, tmpLeft2, tmpRight, xs, ys) ? 1 : 0);
                                    break;
                                case JudgeType.ENABLE_END_POINT:
                                    returnRatio = (CheckUserAreasOfEndPoint(tmpUp, tmpBtm, tmpLeft2, tmpRight, xs, ys) ? 1 : 0);
                                    break;
                                case JudgeType.ENABLE_ALLSTROKE:
                                    returnRatio = (CheckUserAreasOfAllPoint(tmpUp, tmpBtm, tmpLeft2, tmpRight, xs, ys) ? 1 : 0);
                                    break;
                                case JudgeType.ENABLE_PART:
                                    returnRatio = (CheckUserAreasOfPartPoint(tmpUp, tmpBtm, tmpLeft2, tmpRight, xs, ys) ? 1 : 0);
                                    break;
                                case JudgeType.ENABLE_PART_RATIO:
                                    returnRatio = CheckUserAreasOfPartPointRatio(tmpUp, tmpBtm, tmpLeft2, tmpRight, xs, ys);
                                    break;
                            }
                            // Zero ratios are dropped. ContainsKey keeps Dictionary.Add from
                            // throwing when the same area is reached again.
                            if ((0 != returnRatio) && (false == hitAreas.ContainsKey(usre_area)))
                            {
                                // Example: a ratio of 0.505 becomes 50.5 and is stored as 50; a
                                // ratio of 1 is stored as 100.
                                hitAreas.Add(usre_area, (int)(returnRatio * 100));
                            }
                        }
                    }
                }
            }
            // Sorted highest score first, then filtered. With effectiveRatio 60, areas scoring 100
            // and 50 yield only the first; an effectiveRatio of 0 or below keeps every recorded
            // hit, including any that truncated to 0.
            List<KeyValuePair<User_area, int>> tmpResult = sortByValue(hitAreas);
            foreach (KeyValuePair<User_area, int> tmpKey in tmpResult)
            {
                if (effectiveRatio <= tmpKey.Value)
                {
                    returnAreas.Add(tmpKey.Key);
                }
            }

            return returnAreas.ToArray();
        }

        /// <summary>
        /// 入力領域取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(String pageAddress, int x, int y)
        {
            // Single-point lookup on pages whose address equals pageAddress exactly, with no
            // four-part requirement. It returns every area containing the point, in document
            // order, unscored and unsorted, so overlapping areas all appear.
            List<User_area> returnAreas = new List<User_area>();

            if (m_PAD == null)
            {
                return new User_area[] { };
            }

            Position tmpPosition;
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (tmpPage.address != pageAddress)
                {
                    continue;
                }
                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    tmpPosition = new Position();
                    //入れ物の位置情報
                    foreach (Position tmpPositioin in tmpPage.layout.positions)
                    {
                        if (tmpPositioin.name == tmpDrawingarea.name)
                        {
                            tmpPosition = tmpPositioin;
                            break;
                        }
                    }

                    int tmpLeft = tmpDrawingarea.left * -1 + tmpPosition.left;
                    int tmpTop = tmpDrawingarea.top * -1 + tmpPosition.top;

                    foreach (User_area usre_area in tmpDrawingarea.user_areas)
                    {

                        int tmpUp = usre_area.top + tmpTop;
                        int tmpBtm = usre_area.bottom + tmpTop;
                        int tmpLeft2 = usre_area.left + tmpLeft;
                        int tmpRight = usre_area.right + tmpLeft;

                        int _X = 0;
                        int _Y = 0;

                        // Same /8 scaling and inclusive edges as the stroke helpers; a point of
                        // (1047, 800) is tested as (130, 100).
                        if (0 != y)
                        {
                            _Y = y / 8;
                        }
                        if (0 != x)
                        {
                            _X = x / 8;
                        }

                        if (tmpUp <= _Y &&
                            tmpBtm >= _Y &&
                            tmpLeft2 <= _X &&
                            tmpRight >= _X)
                        {
                            returnAreas.Add(usre_area);
                        }
                    }
                }
            }

            return returnAreas.ToArray();

        }

        /// <summary>
        /// 入力領域取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="addressType"></param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(String pageAddress, int x, int y, AddressJudgeType addressType)
        {
            // Like the exact-address version, but pages are chosen by AddressMatcher, so
            // pageAddress needs four dot-separated parts and a prefix mode can pull areas from
            // several pages.
            List<User_area> returnAreas = new List<User_area>();

            if (m_PAD == null)
            {
                return new User_area[] { };
            }

            Position tmpPosition;
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (false == AddressMatcher(tmpPage.address, pageAddress, addressType))
                {
                    continue;
                }
                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    tmpPosition = new Position();
                    //入れ物の位置情報
                    foreach (Position tmpPositioin in tmpPage.layout.positions)
                    {
                        if (tmpPositioin.name == tmpDrawingarea.name)
                        {
                            tmpPosition = tmpPositioin;
                            break;
                        }
                    }

                    int tmpLeft = tmpDrawingarea.left * -1 + tmpPosition.left;
                    int tmpTop = tmpDrawingarea.top * -1 + tmpPosition.top;

                    foreach (User_area usre_area in tmpDrawingarea.user_areas)
                    {

                        int tmpUp = usre_area.top + tmpTop;
                        int tmpBtm = usre_area.bottom + tmpTop;
                        int tmpLeft2 = usre_area.left + tmpLeft;
                        int tmpRight = usre_area.right + tmpLeft;

                        int _X = 0;
                        int _Y = 0;

                        if (0 != y)
                        {
                            _Y = y / 8;
                        }
                        if (0 != x)
                        {
                            _X = x / 8;
                        }

                        if (tmpUp <= _Y &&
                            tmpBtm >= _Y &&
                            tmpLeft2 <= _X &&
                            tmpRight >= _X)
                        {
                            returnAreas.Add(usre_area);
                        }
                    }
                }
            }

            return returnAreas.ToArray();
        }

        /// <summary>
        /// 入力領域取得
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        internal User_area[] CheckUserAreas(int x, int y)
        {
            // Ignores addresses and tests the point against the user areas of every page, so one
            // point can return areas from several pages.
            List<User_area> returnAreas = new List<User_area>();

            if (m_PAD == null)
            {
                return new User_area[] { };
            }

            Position tmpPosition;
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    tmpPosition = new Position();
                    //入れ物の位置情報
                    foreach (Position tmpPositioin in tmpPage.layout.positions)
                    {
                        if (tmpPositioin.name == tmpDrawingarea.name)
                        {
                            tmpPosition = tmpPositioin;
                            break;
                        }
                    }

                    int tmpLeft = tmpDrawingarea.left * -1 + tmpPosition.left;
                    int tmpTop = tmpDrawingarea.top * -1 + tmpPosition.top;

                    foreach (User_area usre_area in tmpDrawingarea.user_areas)
                    {

                        int tmpUp = usre_area.top + tmpTop;
                        int tmpBtm = usre_area.bottom + tmpTop;
                        int tmpLeft2 = usre_area.left + tmpLeft;
                        int tmpRight = usre_area.right + tmpLeft;

                        int _X = 0;
                        int _Y = 0;

                        if (0 != y)
                        {
                            _Y = y / 8;
                        }
                        if (0 != x)
                        {
                            _X = x / 8;
                        }

                        if (tmpUp <= _Y &&
                            tmpBtm >= _Y &&
                            tmpLeft2 <= _X &&
                            tmpRight >= _X)
                        {
                            returnAreas.Add(usre_area);
                        }
                    }
                }
            }

            return returnAreas.ToArray();

        }

        /// <summary>
        /// アプリケーション情報の取得
        /// </summary>
        /// <param name="userArea"></param>
        /// <returns></returns>
        internal app_info[] GetApplicationInfoOfUserArea(String userArea)
        {
            // Matches user areas by name across all pages and drawing areas and concatenates the
            // application_info of each one found; a name used in several places contributes
            // several times.
            List<app_info> tmpList = new List<app_info>();

            if (null == m_PAD)
            {
                return new app_info[] { };
            }

            foreach (Page tmpPage in m_PAD.pages.page)
            {
                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    foreach (User_area tmpUserArea in tmpDrawingarea.user_areas)
                    {
                        if (tmpUserArea.name == userArea)
                        {
                            foreach (app_info tmpAppinfo in tmpUserArea.application_info)
                            {
                                tmpList.Add(tmpAppinfo);
                            }
                        }
                    }
                }
            }

            return tmpList.ToArray();
        }

        /// <summary>
        /// 入力領域情報の取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <returns></returns>
        internal User_area[] GetUserAreas(String pageAddress)
        {
            // Gathers the user areas of every page whose address equals pageAddress exactly, in
            // document order; each carries the correct* coordinates set by ReadPADFile.
            if (m_PAD == null)
            {
                return new User_area[] { };
            }

            List<User_area> tmpList = new List<User_area>();
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (tmpPage.address != pageAddress)
                {
                    continue;
                }

                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    foreach (User_area tmpUserArea in tmpDrawingarea.user_areas)
                    {
                        tmpList.Add(tmpUserArea);
                    }
                }
            }

            return tmpList.ToArray();
        }

        /// <summary>
        /// 入力領域情報の取得
        /// </summary>
        /// <param name="pageAddress"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal User_area[] GetUserAreas(String pageAddress, AddressJudgeType type)
        {
            // The prefix version: with ENABLE_SEGMENT, this collects the user areas of every page
            // whose first address part matches.
            if (m_PAD == null)
            {
                return new User_area[] { };
            }

            List<User_area> tmpList = new List<User_area>();
            foreach (Page tmpPage in m_PAD.pages.page)
            {
                if (false == AddressMatcher(tmpPage.address, pageAddress, type))
                {
                    continue;
                }

                foreach (Drawing_area tmpDrawingarea in tmpPage.drawing_area)
                {
                    foreach (User_area tmpUserArea in tmpDrawingarea.user_areas)
                    {
                        tmpList.Add(tmpUserArea);
                    }
                }
            }

            return tmpList.ToArray();
        }

        #endregion userArea
    }
    /// <summary>
    /// アドレスの判定モード
    /// </summary>
    public enum AddressJudgeType : long
    {
        /// <summary>
        /// 完全一致
        /// </summary>
        ENABLE_ALL = 1,
        /// <summary>
        /// セグメント
        /// </summary>
        ENABLE_SEGMENT,
        /// <summary>
        /// 棚
        /// </summary>
        ENABLE_SHELF,
        /// <summary>
        /// 冊
        /// </summary>
        ENABLE_BOOK
    }

    /// <summary>
    /// ストロークの座標情報判定モード
    /// </summary>
    public enum JudgeType : long
    {
        /// <summary>
        /// ストロークの始点が入っていれば判定
        /// </summary>
        ENABLE_START_POINT = 1,
        /// <summary>
        /// ストロークの終点が入っていれば判定
        /// </summary>
        ENABLE_END_POINT,
        /// <summary>
        /// ストローク全部分が入っていれば判定
        /// </summary>
        ENABLE_ALLSTROKE,
        /// <summary>
        /// 一部分ストロークが入っていれば判定
        /// </summary>
        ENABLE_PART,
        /// <summary>
        /// ページ割合を計算
        /// </summary>
        ENABLE_PART_RATIO,
    }
}

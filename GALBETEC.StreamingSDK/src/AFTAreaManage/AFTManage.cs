/*
 * Loads the input areas of an AFT form file into memory and answers position, page and name
 * queries against them. Open hands the path to a GenericArea. GetStroke then copies each area
 * record from it into m_LayoutDict under the keys 0, 1, 2 and so on, and GetApplInfo copies the
 * two version strings into m_Info. Every Check and Get method scans that dictionary by key, so
 * each finds nothing until GetStroke has run after Open. Close releases the file through the same
 * GenericArea, and the finalizer calls it too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALBETEC.StreamingSDK.AFTStruct;


namespace GALBETEC.StreamingSDK.AFTAreaManage
{
    /// <summary>
    /// AFTの管理
    /// </summary>
    public class AFTManage
    {
        #region 変数
        // aftファイル
        private GenericArea m_Area;

        // レイアウト管理
        private Dictionary<int, Layout> m_LayoutDict;
        // アプリケーション管理xml
        private app_info m_Info;

        // 設定ファイル名
        private string m_FileName = "";
        #endregion

        #region コンストラクタ

        /// <summary>
        /// AFT管理のコンストラクタ
        /// </summary>
        public AFTManage()
        {
            // All three are created here and never reassigned, so the query methods use
            // m_LayoutDict and m_Area without null checks.
            m_Area = new GenericArea();
            m_LayoutDict = new Dictionary<int, Layout>();
            m_Info = new app_info();
        }
        #endregion

        #region デストラクタ
        /// <summary>
        /// AFT管理のデストラクタ
        /// </summary>
        ~AFTManage()
        {
            // Drops the loaded areas, then releases the file through Close, which also blanks the
            // stored file name.
            if( m_LayoutDict != null ) {
                m_LayoutDict.Clear();
            }
            Close();
        }
        #endregion

        #region Aftファイルを開く処理
        // 概要:aftファイルを開く
        /// <summary>
        /// aftファイルを開く
        /// </summary>
        /// <param name="aftPath">Aftファイルのフルパス</param>
        /// <returns>処理結果(0:正常,それ以外:失敗)</returns>
        internal int Open(string aftPath)
        {
            // 設定ファイル名を保持
            m_FileName = aftPath;

            //  AFTファイルを開く
            int ret = m_Area.Open(aftPath);

            // 処理結果を返す
            return ret;
        }
        #endregion

        #region Aftファイルを閉じる処理
        // 概要:aftファイルを閉じる
        /// <summary>
        /// aftファイルを閉じる
        /// </summary>
        /// <returns>処理結果(0:正常,それ以外:失敗)</returns>
        internal int Close()
        {
            // 設定ファイル名削除
            m_FileName = "";

            //  AFTファイルを閉じる
            int ret = m_Area.Close();

            // 処理結果を返す
            return ret;
        }
        #endregion

        #region 全点含む入力エリア取得
        // 概要:全点含む入力エリア取得
        /// <summary>
        /// 全点含む入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ番号</param>
        /// <param name="xs">X座標</param>
        /// <param name="ys">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreasOfAllPoint(string pageSEQ, int[] xs, int[] ys)
        {
            // With no areas loaded (GetStroke not yet run, or it found none), an empty array is
            // returned rather than null.
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            // Looking up by i works only because GetStroke adds entries under keys 0 to Count-1 in
            // order; with any other keys the dictionary indexer would throw KeyNotFoundException.
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                // The page is matched as text against pSEQ.ToString(), so "3" matches pSEQ 3 but
                // "03" does not.
                if( pageSEQ == d.pSEQ.ToString() ) {
                    bool fSecond = false;
                    // ys is read with the same index as xs, so it must hold at least as many
                    // entries. Edges count as inside: with left 10 and width 20, x from 10 through
                    // 30 passes.
                    for( int j = 0; j < xs.Length; j++ ) {
                        if( !( ( d.top <= ys[j] ) && ( d.top + d.height >= ys[j] ) &&
                            ( d.left <= xs[j] ) && ( d.left + d.width >= xs[j] ) ) ) {
                            fSecond = true;
                            break;
                        }
                    }
                    // Without the length check, an empty point list would leave fSecond false and
                    // match every area on the page.
                    if( !fSecond && xs.Length > 0 ) {
                        ret.Add(d);
                    }
                }

            }

            // Results keep dictionary key order, which is the order GetStroke read the areas.
            return ret.ToArray();
        }
        #endregion

        #region 一部含む入力エリア取得
        // 概要:一部含む入力エリア取得
        /// <summary>
        /// 一部含む入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ番号</param>
        /// <param name="xs">X座標</param>
        /// <param name="ys">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreasOfPartPoint(string pageSEQ, int[] xs, int[] ys)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                if( pageSEQ == d.pSEQ.ToString() ) {
                    // One point inside is enough; the break stops at the first hit, so each area
                    // is added at most once.
                    for( int j = 0; j < xs.Length; j++ ) {
                        if( ( d.top <= ys[j] ) && ( d.top + d.height >= ys[j] ) &&
                            ( d.left <= xs[j] ) && ( d.left + d.width >= xs[j] ) ) {
                            ret.Add(d);
                            break;
                        }
                    }
                }

            }

            return ret.ToArray();
        }
        #endregion

        #region 終点のみ含む入力エリア取得
        // 概要:終点のみ含む入力エリア取得
        /// <summary>
        /// 終点のみ含む入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ番号</param>
        /// <param name="xs">X座標</param>
        /// <param name="ys">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreasOfEndPoint(string pageSEQ, int[] xs, int[] ys)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                if( pageSEQ == d.pSEQ.ToString() ) {
                    // Only the last entries of xs and ys are tested, so both arrays must be
                    // non-empty whenever the page has an area. For xs {5, 40} and ys {8, 12}, the
                    // point tested is (40, 12).
                    if( ( d.top <= ys[ys.Length - 1] ) && ( d.top + d.height >= ys[ys.Length - 1] ) &&
                        ( d.left <= xs[xs.Length - 1] ) && ( d.left + d.width >= xs[xs.Length - 1] ) ) {
                        ret.Add(d);
                    }
                }

            }

            return ret.ToArray();
        }
        #endregion

        #region 始点のみ含む入力エリア取得
        // 概要:始点のみ含む入力エリア取得
        /// <summary>
        /// 始点のみ含む入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ番号</param>
        /// <param name="xs">X座標</param>
        /// <param name="ys">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreasOfStartPoint(string pageSEQ, int[] xs, int[] ys)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                if( pageSEQ == d.pSEQ.ToString() ) {
                    // Only xs[0] and ys[0] are tested, under the same inclusive bounds, so both
                    // arrays must be non-empty whenever the page has an area.
                    if( ( d.top <= ys[0] ) && ( d.top + d.height >= ys[0] ) &&
                        ( d.left <= xs[0] ) && ( d.left + d.width >= xs[0] ) ) {
                        ret.Add(d);
                    }
                }

            }

            return ret.ToArray();
        }
        #endregion

        #region 入力エリア取得
        // 概要:入力エリア取得
        /// <summary>
        /// 入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ番号</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreas(string pageSEQ, int x, int y)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                if( pageSEQ == d.pSEQ.ToString() ) {
                    // A single point against each area on the matching page, with both edges
                    // counted as inside.
                    if( ( d.top <= y ) && ( d.top + d.height >= y ) &&
                        ( d.left <= x ) && ( d.left + d.width >= x ) ) {
                        ret.Add(d);
                    }
                }

            }

            return ret.ToArray();
        }
        #endregion

        #region 入力エリア取得
        // 概要:入力エリア取得
        /// <summary>
        /// 入力エリアを取得する
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreas(int x, int y)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                // There is no page filter here: an area on any page that contains the point is
                // returned.
                if( ( d.top <= y ) && ( d.top + d.height >= y ) &&
                    ( d.left <= x ) && ( d.left + d.width >= x ) ) {
                    ret.Add(d);
                }
            }

            return ret.ToArray();
        }
        #endregion

        #region アプリケーション情報取得
        /// <summary>
        /// AFDとインフォの情報を取得する
        /// </summary>
        internal void GetApplInfo()
        {
            // AFDVersion取得
            m_Info.AFDVersion = m_Area.GetAFDVersion();

            // InfoVersion取得
            m_Info.InfoValue = m_Area.GetInfoVersion();
        }

        // 概要:帳票定義情報取得
        /// <summary>
        /// 帳票定義情報を取得する
        /// </summary>
        /// <returns>帳票定義情報</returns>
        internal app_info GetApplicationInfo()
        {
            // Returns the same app_info object that GetApplInfo fills in place, so a later
            // GetApplInfo call changes what the caller holds.
            return m_Info;
        }
        #endregion

        #region ページ入力エリア取得
        // 概要:ページ入力エリア取得
        /// <summary>
        /// ページ入力エリアを取得する
        /// </summary>
        /// <param name="pageSEQ">ページ</param>
        /// <returns>ページの入力エリア配列</returns>
        internal Layout[] GetUserAreas(string pageSEQ)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                // Page matching is textual, as in the hit tests, so the string must be written
                // exactly as pSEQ.ToString() would write it.
                if( pageSEQ == d.pSEQ.ToString() ) {
                    ret.Add(d);
                }
            }

            return ret.ToArray();
        }

        // 概要:チェック入力エリア取得
        /// <summary>
        /// チェック入力エリアを取得する
        /// </summary>
        /// <param name="name">入力エリア名</param>
        /// <returns>入力エリア配列</returns>
        internal Layout[] CheckUserAreasFromName(string name)
        {
            if( m_LayoutDict.Count == 0 ) {
                return new Layout[0];
            }

            List<Layout> ret = new List<Layout>();
            for( int i = 0; i < m_LayoutDict.Count; i++ ) {
                Layout d = m_LayoutDict[i];
                // Exact, case-sensitive comparison; every area sharing the name is returned, not
                // just the first.
                if( d.name == name ) {
                    ret.Add(d);
                }
            }

            return ret.ToArray();
        }
        #endregion

        #region 入力エリア取得
        // 概要:入力エリア取得
        /// <summary>
        /// 入力エリアを取得する
        /// </summary>
        /// <returns>処理結果(0:正常,それ以外:失敗)</returns>
        internal int GetStroke()
        {
            // 戻り値定数
            int ret = -1;

            // Fills m_LayoutDict from the open file; it must run after Open, or every query sees
            // an empty dictionary.
            try {
                // 変数初期化
                if( m_LayoutDict != null ) {
                    // Earlier areas are dropped first, so calling GetStroke again replaces the set
                    // rather than appending to it.
                    m_LayoutDict.Clear();
                }

                // 入力エリア数取得
                int aCnt = m_Area.GetArrCnt();

                // A count of zero or less returns -1 and leaves the dictionary empty, so later
                // queries return empty arrays.
                if( aCnt <= 0 ) {
                    return ret;
                }

                // 入力エリア取得
                for( int i = 0; i < aCnt; i++ ) {
                    // The query methods hand out these same Layout objects, not copies, so a
                    // change made by a caller is seen by later queries.
                    Layout work = new Layout();
                    work.id = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_ID);
                    work.pSEQ = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_PSEQ);
                    work.left = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_X1);
                    work.top = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_Y1);
                    // The file gives each area as two corners, and width and height are their
                    // differences. For example, X1 10 and X2 30 give left 10 and width 20, and the
                    // queries rebuild the far edge as left + width.
                    work.width = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_X2) - work.left;
                    work.height = m_Area.GetArrData(i, (int)GALBETEC_AFD_ARRAY_INDEX.BOX_Y2) - work.top;
                    work.name = m_Area.GetArrName(i, (int)GALBETEC_AFD_ARRAY_INDEX.ARRAY_NAME);

                    // Count serves as the next key, producing 0, 1, 2 and so on, which the query
                    // loops index by.
                    m_LayoutDict.Add(m_LayoutDict.Count, work);
                }

                // Reached only after every record has been read without an exception.
                ret = 0;
            }
            catch( System.Exception ) {
                // The exception is rethrown unchanged, so an error from GenericArea reaches the
                // caller instead of a -1 result.
                throw;
            }
            return ret;
        }
        #endregion
    }
}

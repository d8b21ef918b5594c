/*
 * Holds one pen stroke as an ordered list of PointF points, together with the pen id and page
 * address it was written with, so it can be passed on to Write-Capture. Points are appended one at
 * a time through addPoint. Alternatively, the whole list is swapped out through Stroke. The class
 * is marked Serializable so instances can be serialized as a whole.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    /// <summary>
    /// Write-Captureにアノト折線座標（点を線で繋いだもの）を渡す際に使用するクラス
    /// </summary>    
    [Serializable]
    public class ZEvmetixCoordinates
    {
        /// <summary>
        /// 折れ線座標群へのアクセシング
        /// </summary>        
        public List<PointF> Stroke
        {
            get { return stroke; }
            // Replaces the whole point list, so later addPoint calls append to the assigned list
            // rather than to the one created with the object.
            set { stroke = value; }
        }
        
        /// <summary>
        /// ペンID -> get
        /// </summary>        
        public string PenID
        {
            get { return penID; }
        }

        /// <summary>
        /// ページ アドレス -> get
        /// </summary>        
        public string PageAddress
        {
            get { return pageAddress; }
        }


        /// <summary>
        /// 折れ線座標群への点追加メソッド
        /// </summary>
        /// <param name="p"></param>
        public void addPoint(PointF p)
        {
            // Points are kept in insertion order, and that order defines how consecutive points
            // are joined into the polyline.
            stroke.Add(p);
        }

        /// <summary>
        /// 点座標群を線で繋いだ折線座標群
        /// </summary>
        private List<PointF> stroke = new List<PointF>();

        /// <summary>
        /// penID and pageAddress are set only by the two-argument constructor; the parameterless
        /// constructor leaves both null and no setter exists.
        /// </summary>
        private string penID;
        private string pageAddress;


        /// <summary>
        /// コンストラクト
        /// </summary>
        public ZEvmetixCoordinates()
        {
            
        }


        public ZEvmetixCoordinates(string pid, string page)
        {
            this.penID = pid;
            this.pageAddress = page;
        }
    }  
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using calrivex.OpenSTAGEControl;
using calrivex.OpenSTAGE.Common;
using System.Diagnostics;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    [Serializable]
    public class ZShapeController
    {
        public ZShape SelectedShape;
        public ZShapeHandles sRec;
        private ZCanvasUndoRedoBuffer undoBuffer = new ZCanvasUndoRedoBuffer();
        private int MIN_SIZE = CommonProperties.minsize;
        private string pageName;
        private Dictionary<string, List<ZShape>> shapeMap = new Dictionary<string, List<ZShape>>();
        private float imageZoom100per = 1.0f;
        private int pasteCounter = 1;

        public float ImageZoom100per
        {
            get
            {
                return imageZoom100per;
            }
            set
            {
                this.imageZoom100per = value;
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    if (shapeMap.ContainsKey(pageName))
                    {
                        foreach (ZShape shape in shapeMap[pageName])
                        {
                            shape.setImageZoom100per(imageZoom100per);
                            shape.Selected = false;
                        }
                    }
                }
            }
        }

        public ZShapeController()
        {
        }

        /// <summary>
        /// 指定した移動量で複数の座標を移動する
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public void MovePoint(int dx, int dy)
        {
        }
        
        public bool Click(int x, int y)
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];
                SelectedShape = null;
                sRec = null;
                foreach (ZShape s in currentShapeList)
                {
                    s.Selected = false;

                    //クリック位置に図形オブジェクトが存在するかのチェック処理
                    if (s.Contains(x, y))
                    {
                        SelectedShape = s;
                    }
                }

                if (SelectedShape != null)
                {
                    SelectedShape.Selected = true;
                    SelectedShape.Select();

                    sRec = new ZResizeRotateHandles(SelectedShape);
                    return true;
                }

                return false;
            }
        }

        public Rectangle Move(int dx, int dy)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                List<ZShape> currentShapeList;
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        if (s.Selected)
                        {
                            s.Move(dx, dy);

                            path.AddRectangle(s.GetBounds(0, 0, 1f));
                        }
                    }
                }

                return Rectangle.Round(path.GetBounds());
            }
        }

        public Rectangle Rotate(int iRotation)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                List<ZShape> currentShapeList;
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        if (s.Selected)
                        {
                            s.Rotate(s.rotation + iRotation);
                            path.AddRectangle(s.GetBounds(0, 0, 1f));
                        }
                    }
                }

                ZRectangle sRect = new ZRectangle(sRec.X, sRec.Y, sRec.X1, sRec.Y1, sRec.imageZoom100per, pageName);
                sRect.rotation = sRec.rotation;

                path.AddRectangle(sRect.GetBounds(0, 0, 1f));
                return Rectangle.Round(path.GetBounds());
            }
        }

        public bool Adjust(float zoomX, float zoomY, ZHandle.Position p, out Rectangle resizedRect, int canvasWidth, int canvasHeight)
        {
            resizedRect = new Rectangle();
            RectangleF boundsShiftAft = new RectangleF();

            System.Diagnostics.Trace.WriteLine("zoom x:" + zoomX + " y:" + zoomY);

            List<ZShape> shapeAdupList = new List<ZShape>();
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];

                // adjust tmp shapes.
                using (GraphicsPath tmpPath = new GraphicsPath())
                {
                    foreach (ZShape s in currentShapeList)
                    {
                        // 選択されているかのチェック処理
                        if (s.Selected)
                        {
                            // 元の座標を退避する
                            ZShape sadup = s.Copy();

                            sadup.StartX = s.StartX;
                            sadup.StartX1 = s.StartX1;
                            sadup.StartY = s.StartY;
                            sadup.StartY1 = s.StartY1;

                            System.Diagnostics.Trace.WriteLine("base start x:" + s.StartX + " y:" + s.StartY);
                            System.Diagnostics.Trace.WriteLine("copy start x:" + sadup.StartX + " y:" + sadup.StartY);

                            sadup.Adjust(zoomX, zoomY, p);

                            // 図形の縦横サイズが図形の最小サイズMIN_SIZEを下回ったら、処理を終了する
                            if (sadup is ZLine)
                            {
                                if (sadup.Dist(sadup.X, sadup.Y, sadup.X1, sadup.Y1) <= 0)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (Math.Abs(sadup.X1 - sadup.X) <= 0)
                                {
                                    return false;
                                }

                                if (Math.Abs(sadup.Y1 - sadup.Y) <= 0)
                                {
                                    return false;
                                }
                            }

                            shapeAdupList.Add(sadup);

                            tmpPath.AddRectangle(sadup.GetBounds(0, 0, 1f));
                        }
                    }

                    // 図形が最小サイズMIN_SIZEを下回ったら、処理を終了する
                    if (tmpPath.GetBounds().Width < CommonProperties.minsize || tmpPath.GetBounds().Height < CommonProperties.minsize)
                    {
                        return false;
                    }

                    boundsShiftAft = tmpPath.GetBounds();
                }

                // draw frame
                RectangleF boundsOrg = new RectangleF(sRec.StartX,
                                                        sRec.StartY,
                                                        Math.Abs(sRec.StartX1 - sRec.StartX),
                                                        Math.Abs(sRec.StartY1 - sRec.StartY));

                // shift pos
                Point shiftPos = getShiftPos(p, boundsShiftAft, boundsOrg);

                // out of canvas
                foreach (ZShape s in shapeAdupList)
                {
                    s.X = s.X + shiftPos.X;
                    s.X1 = s.X1 + shiftPos.X;
                    s.Y = s.Y + shiftPos.Y;
                    s.Y1 = s.Y1 + shiftPos.Y;

                    RectangleF b = s.GetBounds(0, 0, 1f);

                    if (b.X < 0
                        || b.Right < 0
                        || b.X > canvasWidth
                        || b.Right > canvasWidth)
                    {
                        System.Diagnostics.Trace.WriteLine(" X:" + s.X + " X1:" + s.X1 + " CW:" + canvasWidth);
                        return false;
                    }

                    if (b.Y < 0
                        || b.Bottom < 0
                        || b.Y > canvasHeight
                        || b.Bottom > canvasHeight)
                    {
                        System.Diagnostics.Trace.WriteLine(" Y:" + s.Y + " Y1:" + s.Y1 + " CH:" + canvasHeight);
                        return false;
                    }
                }

                using (GraphicsPath path = new GraphicsPath())
                {
                    // adjust and shift pos
                    foreach (ZShape s in currentShapeList)
                    {
                        // 選択されているかのチェック処理
                        if (s.Selected)
                        {
                            foreach (ZShape sadup in shapeAdupList)
                            {
                                //同じIDの図形を探す
                                if (sadup.guid == s.guid)
                                {
                                    s.Adjust(zoomX, zoomY, p);
                                    s.X = sadup.X;
                                    s.X1 = sadup.X1;
                                    s.Y = sadup.Y;
                                    s.Y1 = sadup.Y1;
                                }

                                path.AddRectangle(s.GetBounds(0, 0, 1f));
                            }
                        }
                    }

                    resizedRect = Rectangle.Round(path.GetBounds());
                }

                return true;
            }
        }

        private Point getShiftPos(ZHandle.Position pos, RectangleF zoomBounds, RectangleF startBounds)
        {
            int xShiftLeft = (int)(Math.Abs(zoomBounds.X - startBounds.X));
            int yShiftTop = (int)(Math.Abs(zoomBounds.Y - startBounds.Y));
            int xShiftRight = (int)Math.Abs(zoomBounds.Right - startBounds.Right);
            int yShiftBottom = (int)Math.Abs(zoomBounds.Bottom - startBounds.Bottom);
            int xShiftCenter = (int)Math.Abs((zoomBounds.X + zoomBounds.Width / 2) - (startBounds.X + startBounds.Width / 2));
            int yShiftCenter = (int)Math.Abs((zoomBounds.Y + zoomBounds.Height / 2) - (startBounds.Y + startBounds.Height / 2));

            Point shiftPos = new Point(0, 0);

            switch (pos)
            {
                case ZHandle.Position.Bottom:         // 中央下
                    {
                        if (zoomBounds.X + zoomBounds.Width / 2 < startBounds.X + startBounds.Width / 2)
                        {
                            shiftPos.X += xShiftCenter;
                        }
                        else if (zoomBounds.X + zoomBounds.Width / 2 > startBounds.X + startBounds.Width / 2)
                        {
                            shiftPos.X -= xShiftCenter;
                        }

                        if (zoomBounds.Bottom < startBounds.Bottom)
                        {
                            shiftPos.Y += yShiftBottom;
                        }
                        else if (zoomBounds.Bottom > startBounds.Bottom)
                        {
                            shiftPos.Y -= yShiftBottom;
                        }

                        break;
                    }
                case ZHandle.Position.Left:           // 中央左
                    {
                        if (zoomBounds.X < startBounds.X)
                        {
                            shiftPos.X += xShiftLeft;
                        }
                        else if (zoomBounds.X > startBounds.X)
                        {
                            shiftPos.X -= xShiftLeft;
                        }

                        if (zoomBounds.Y + zoomBounds.Height / 2 < startBounds.Y + startBounds.Height / 2)
                        {
                            shiftPos.Y += yShiftCenter;
                        }
                        if (zoomBounds.Y + zoomBounds.Height / 2 > startBounds.Y + startBounds.Height / 2)
                        {
                            shiftPos.Y -= yShiftCenter;
                        }

                        break;
                    }
                case ZHandle.Position.Right:          // 中央右
                    {
                        if (zoomBounds.Right < startBounds.Right)
                        {
                            shiftPos.X += xShiftRight;
                        }
                        else if (zoomBounds.Right > startBounds.Right)
                        {
                            shiftPos.X -= xShiftRight;
                        }

                        if (zoomBounds.Y + zoomBounds.Height / 2 < startBounds.Y + startBounds.Height / 2)
                        {
                            shiftPos.Y += yShiftCenter;
                        }
                        if (zoomBounds.Y + zoomBounds.Height / 2 > startBounds.Y + startBounds.Height / 2)
                        {
                            shiftPos.Y -= yShiftCenter;
                        }

                        break;
                    }

                case ZHandle.Position.BottomLeft:           // 左下
                    {
                        if (zoomBounds.X < startBounds.X)
                        {
                            shiftPos.X += xShiftLeft;
                        }
                        else if (zoomBounds.X > startBounds.X)
                        {
                            shiftPos.X -= xShiftLeft;
                        }

                        if (zoomBounds.Bottom < startBounds.Bottom)
                        {
                            shiftPos.Y += yShiftBottom;
                        }
                        else if (zoomBounds.Bottom > startBounds.Bottom)
                        {
                            shiftPos.Y -= yShiftBottom;
                        }

                        break;
                    }
                case ZHandle.Position.TopLeft:              // 左上
                    {
                        if (zoomBounds.X < startBounds.X)
                        {
                            shiftPos.X += xShiftLeft;
                        }
                        else if (zoomBounds.X > startBounds.X)
                        {
                            shiftPos.X -= xShiftLeft;
                        }

                        if (zoomBounds.Y < startBounds.Y)
                        {
                            shiftPos.Y += yShiftTop;
                        }
                        else if (zoomBounds.Y > startBounds.Y)
                        {
                            shiftPos.Y -= yShiftTop;
                        }

                        break;
                    }
                case ZHandle.Position.Top:             // 中央上
                    {
                        if (zoomBounds.X + zoomBounds.Width / 2 < startBounds.X + startBounds.Width / 2)
                        {
                            shiftPos.X += xShiftCenter;
                        }
                        else if (zoomBounds.X + zoomBounds.Width / 2 > startBounds.X + startBounds.Width / 2)
                        {
                            shiftPos.X -= xShiftCenter;
                        }

                        if (zoomBounds.Y < startBounds.Y)
                        {
                            shiftPos.Y += yShiftTop;
                        }
                        else if (zoomBounds.Y > startBounds.Y)
                        {
                            shiftPos.Y -= yShiftTop;
                        }

                        break;
                    }

                case ZHandle.Position.TopRight:             // 右上
                    {
                        if (zoomBounds.Right < startBounds.Right)
                        {
                            shiftPos.X += xShiftRight;
                        }
                        else if (zoomBounds.Right > startBounds.Right)
                        {
                            shiftPos.X -= xShiftRight;
                        }

                        if (zoomBounds.Y < startBounds.Y)
                        {
                            shiftPos.Y += yShiftTop;
                        }
                        else if (zoomBounds.Y > startBounds.Y)
                        {
                            shiftPos.Y -= yShiftTop;
                        }

                        break;
                    }

                case ZHandle.Position.BottomRight:          // 右下
                    {
                        if (zoomBounds.Right < startBounds.Right)
                        {
                            shiftPos.X += xShiftRight;
                        }
                        else if (zoomBounds.Right > startBounds.Right)
                        {
                            shiftPos.X -= xShiftRight;
                        }

                        if (zoomBounds.Bottom < startBounds.Bottom)
                        {
                            shiftPos.Y += yShiftBottom;
                        }
                        else if (zoomBounds.Bottom > startBounds.Bottom)
                        {
                            shiftPos.Y -= yShiftBottom;
                        }

                        break;
                    }
            }

            return shiftPos;
        }

        /// <summary>
        /// 選択された図形の大きさを取得する
        /// </summary>
        /// <returns></returns>
        public Rectangle getSelectedBounds()
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        if (s.Selected)
                        {
                            //図形の描画の描画
                            path.AddRectangle(s.GetBounds(0, 0, 1f));
                        }
                    }
                }
                return Rectangle.Round(path.GetBounds());
            }
        }

        public void EndMove()
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];
                foreach (ZShape s in currentShapeList)
                {
                    //選択されているかのチェック処理
                    if (s.Selected
                        && (s.X != s.StartX || s.Y != s.StartY || s.X1 != s.StartX1 || s.Y1 != s.StartY1
                            || (s.isRotate && s.rotation != s.startRotation)))
                    {
                        s.BeforePointMoveResize();
                        StoreDo(s, ZCanvasUndoRedoBuffer.Status.Change);
                        continue;
                    }

                    if (s.Selected && s is ZImageRectangle)
                    {
                        s.BeforePointMoveResize();
                    }
                }
            }

            if (sRec != null)
            {
                sRec.BeforePointMoveResize();
            }
        }

        private void StoreDo(ZShape currentS, ZCanvasUndoRedoBuffer.Status status)
        {
            undoBuffer.StoreDo(currentS, status);
            ZCanvasProperties.IsUpdate = true;
        }

        public void DrawUnselected(Graphics g, int dx, int dy, float zoom, RectangleF drawRect)
        {
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    g.PageScale = 10f;
                    foreach (ZShape s1 in currentShapeList)
                    {
                        //図形の描画
                        if (!s1.Selected)
                        {
                            int minX = s1.X <= s1.X1 ? s1.X : s1.X1;
                            int minY = s1.Y <= s1.Y1 ? s1.Y : s1.Y1;
                            int maxX = s1.X <= s1.X1 ? s1.X1 : s1.X;
                            int maxY = s1.Y <= s1.Y1 ? s1.Y1 : s1.Y;

                            if (!(minX <= drawRect.Width + drawRect.X
                                && maxX >= drawRect.X
                                && minY <= drawRect.Height + drawRect.Y
                                && maxY >= drawRect.Y))
                            {
                                continue;
                            }

                            s1.Draw(g, dx, dy, zoom);
                        }
                    }
                }

                return;
            }
        }

        public void DrawSelected(Graphics g, int dx, int dy, float zoom, RectangleF drawRect)
        {

            // 選択された時しか描画されず、選択解除されたら消える
            if (pageName != null)
            {
                bool isSelected = false;
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape>
                        currentShapeList = shapeMap[pageName];

                    foreach (ZShape s in currentShapeList)
                    {
                        int minX = s.X <= s.X1 ? s.X : s.X1;
                        int minY = s.Y <= s.Y1 ? s.Y : s.Y1;
                        int maxX = s.X <= s.X1 ? s.X1 : s.X;
                        int maxY = s.Y <= s.Y1 ? s.Y1 : s.Y;

                        if (!s.Selected
                            || !(minX <= drawRect.Width + drawRect.X
                                && maxX >= drawRect.X
                                && minY <= drawRect.Height + drawRect.Y
                                && maxY >= drawRect.Y))
                        {
                            continue;
                        }

                        s.Draw(g, dx, dy, zoom);
                        isSelected = true;
                    }
                }

                if (isSelected && sRec != null)
                {
                    this.sRec.Draw(g, dx, dy, zoom);
                }

                return;
            }
        }

        public bool UnDoable()
        {
            return undoBuffer.CanUndo();
        }

        public bool UnRedoable()
        {
            return undoBuffer.CanRedo();
        }

        private void shapeListAdd(ZShape addShape)
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];
                if (currentShapeList.Count == 0)
                {
                    addShape.shapeIndex = 1;
                }
                else
                {
                    ZShape[] shapes = new ZShape[currentShapeList.Count];
                    currentShapeList.CopyTo(shapes);
                    List<ZShape> rankList = new List<ZShape>(shapes);
                    rankList.Sort(ZShapeCompare.CompareByIndex);
                    addShape.shapeIndex = rankList[rankList.Count - 1].shapeIndex + 1;
                }

                currentShapeList.Add(addShape);

                if (!(addShape is ZPen) && !(addShape is ZMarker))
                {
                    // ペン、マーカー以外で、ペンIDによるソートを行う
                    currentShapeList.Sort(ZShapeCompare.CompareByPen);
                }
            }
        }

        private void shapeListRemove(ZShape removeShape)
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];
                currentShapeList.Remove(removeShape);
            }
        }

        public void PasteSelected(string filePath
                , Point scrollPoint
                , Size panelSize
                , Size canvasSize
                , float zoom)
        {
            UnSelect();

            using (FileStream fstream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (Bitmap img = (Bitmap)Image.FromStream(fstream))
            {
                if (canvasSize.Width > panelSize.Width)
                {
                    canvasSize.Width = panelSize.Width;
                }
                if (canvasSize.Height > panelSize.Height)
                {
                    canvasSize.Height = panelSize.Height;
                }

                float ratio = 1.0f;
                if (ratio > canvasSize.Width / (img.Width * zoom))
                {
                    ratio = canvasSize.Width / (img.Width * zoom);
                }
                if (ratio > canvasSize.Height / (img.Height * zoom))
                {
                    ratio = canvasSize.Height / (img.Height * zoom);
                }

                //ビットマップをキャンバスイメージに入るサイズにする
                ZImageRectangle image = new ZImageRectangle(0,
                                                            0,
                                                            (int)(img.Width * ratio),
                                                            (int)(img.Height * ratio),
                                                            imageZoom100per,
                                                            pageName);

                // 作業用パス差し替え
                image.workFilePath = Path.Combine(ZCanvasProperties.WORKFORIMG_DIR,
                    Path.GetFileNameWithoutExtension(filePath)
                    + "_" + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(filePath));
                if (!Directory.Exists(ZCanvasProperties.WORKFORIMG_DIR))
                {
                    Directory.CreateDirectory(ZCanvasProperties.WORKFORIMG_DIR);
                }

                // 作業フォルダに保存する
                File.Copy(filePath, image.workFilePath);

                // OpenStageで属性をNormalに書き換える
                string errorPath = "";
                if (!Functions.SetFileAttributesNORMAL(image.workFilePath, ref errorPath))
                {
                    throw new Exception(errorPath);
                }

                image.Img = img;
                image.penID = ZCanvasProperties.getCurrentPen().PenID;
                shapeListAdd(image);

                //ビットマップの初期位置をビットマップ中心がパネル中心になるように設定
                float shiftx = (scrollPoint.X / zoom) - ((panelSize.Width / zoom) - (img.Width * ratio)) / 2;
                float shifty = (scrollPoint.Y / zoom) - ((panelSize.Height / zoom) - (img.Height * ratio)) / 2;

                image.Selected = true;
                Move((int)shiftx, (int)shifty);
                image.Selected = false;
                image.BeforePointMoveResize();

                StoreDo(image, ZCanvasUndoRedoBuffer.Status.Add);

                pasteCounter++;
            }
        }

        public void UnSelect()
        {
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        s.Selected = false;
                    }
                    SelectedShape = null;
                    sRec = null;
                }
                return;
            }
        }

        /// <summary>
        /// 色が選択された図形全てに変更されたら全体を再描画するためのtrueを返す処理
        /// </summary>
        /// <returns>色が変更されたか否か</returns>
        public bool changedColor(Color color)
        {
            int colorChangeCount = 0;
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        if (s.Selected)
                        {
                            //色を決める処理
                            s.penColor = color;
                            s.fillColor = color;
                            StoreDo(s, ZCanvasUndoRedoBuffer.Status.Change);
                            colorChangeCount++;
                        }
                    }
                }
                if (colorChangeCount == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public void AddLine(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen)
        {
            //描画する線が最低サイズMIN_SIZEより短かい場合、最低サイズMIN_SIZEになるように修正
            if (Math.Sqrt(Math.Pow(x1 - x, 2) + Math.Pow(y1 - y, 2)) < MIN_SIZE)
            {
                x1 = x;
                y1 = y + MIN_SIZE;// MIN_SIZEにしていると幅0の矩形となり、最小サイズMIN_SIZE以上の矩形が作成できないため
            }

            UnSelect();

            ZLine line = new ZLine(x, y, x1, y1, imageZoom100per, pageName);
            line.penColor = pen.ShapeColor;
            line.penWidth = pen.ShapeWidth;
            line.penDashStyle = pen.ShapeDashStyle;
            line.starCap = ZCanvasProperties.starCap;
            line.endCap = ZCanvasProperties.endCap;
            line.penID = pen.PenID;

            shapeListAdd(line);

            StoreDo(line, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void AddRectangle(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen)
        {
            //描画する矩形が最低サイズMIN_SIZEより短かい場合、最低サイズMIN_SIZEになるように修正
            if (x1 - MIN_SIZE <= x)
            {
                x1 = x + MIN_SIZE;
            }

            if (y1 - MIN_SIZE <= y)
            {
                y1 = y + MIN_SIZE;
            }

            UnSelect();

            ZRectangle rect = new ZRectangle(x, y, x1, y1, imageZoom100per, pageName);
            rect.penColor = pen.ShapeColor;
            rect.penWidth = pen.ShapeWidth;
            rect.penDashStyle = pen.ShapeDashStyle;
            rect.fillColor = pen.FillShapeColor;
            rect.fillType = ZCanvasProperties.FillType;
            if (rect.fillType == 2)
            {
                rect.hatchTransparency = ZCanvasProperties.TransparencyHatchStyle;
            }

            rect.fillHatchStyle = ZCanvasProperties.FillHatchStyle;
            rect.penID = pen.PenID;

            shapeListAdd(rect);

            StoreDo(rect, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void AddCircle(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen)
        {
            //描画する円が最低サイズMIN_SIZEより短かい場合、最低サイズMIN_SIZEになるように修正
            if (x1 - MIN_SIZE <= x)
            {
                x1 = x + MIN_SIZE;
            }
            if (y1 - MIN_SIZE <= y)
            {
                y1 = y + MIN_SIZE;
            }
            UnSelect();

            ZCircle circle = new ZCircle(x, y, x1, y1, imageZoom100per, pageName);
            circle.penColor = pen.ShapeColor;
            circle.penWidth = pen.ShapeWidth;
            circle.penDashStyle = pen.ShapeDashStyle;
            circle.fillColor = pen.FillShapeColor;
            circle.fillType = ZCanvasProperties.FillType;
            circle.fillHatchStyle = ZCanvasProperties.FillHatchStyle;
            if (circle.fillType == 2)
            {
                circle.hatchTransparency = ZCanvasProperties.TransparencyHatchStyle;
            }

            circle.penID = pen.PenID;

            shapeListAdd(circle);

            StoreDo(circle, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void AddTriangle(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen)
        {
            //描画する三角が最低サイズMIN_SIZEより短かい場合、最低サイズMIN_SIZEになるように修正
            if (x1 - MIN_SIZE <= x)
            {
                x1 = x + MIN_SIZE;
            }
            if (y1 - MIN_SIZE <= y)
            {
                y1 = y + MIN_SIZE;
            }

            UnSelect();

            ZTriangle triangle = new ZTriangle(x, y, x1, y1, imageZoom100per, pageName);
            triangle.penColor = pen.ShapeColor;
            triangle.penWidth = pen.ShapeWidth;
            triangle.penDashStyle = pen.ShapeDashStyle;
            triangle.fillColor = pen.FillShapeColor;
            triangle.fillType = ZCanvasProperties.FillType;
            triangle.fillHatchStyle = ZCanvasProperties.FillHatchStyle;
            if (triangle.fillType == 2)
            {
                triangle.hatchTransparency = ZCanvasProperties.TransparencyHatchStyle;
            }

            triangle.penID = pen.PenID;

            shapeListAdd(triangle);

            StoreDo(triangle, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void AddDiagram(string diagramPath,
                                int centerX,
                                int centerY,
                                int canvasWidth,
                                int canvasHeight)
        {
            UnSelect();

            using (FileStream fstream = new FileStream(diagramPath, FileMode.Open, FileAccess.Read))
            using (Bitmap img = (Bitmap)Image.FromStream(fstream))
            {
                // サイズ調整
                int width = img.Width < canvasWidth ? img.Width : canvasWidth;
                int height = img.Height < canvasHeight ? img.Height : canvasHeight;
                width = width < MIN_SIZE ? MIN_SIZE : width;
                height = height < MIN_SIZE ? MIN_SIZE : height;

                // 座標調整（中央寄せ、重ね防止）
                // 右にはみ出ている
                if (canvasWidth - centerX < width / 2)
                {
                    centerX = canvasWidth - width / 2;
                }
                // 左にはみ出ている
                else if (centerX - width / 2 < 0)
                {
                    centerX = width / 2;
                }

                // 下にはみ出ている
                if (canvasHeight - centerY < height / 2)
                {
                    centerY = canvasHeight - height / 2;
                }
                // 上にはみ出ている
                else if (centerY - height / 2 < 0)
                {
                    centerY = height / 2;
                }

                // 左上座標、右下座標

                ZImageRectangle image = new ZImageRectangle(centerX - width / 2,
                                                            centerY - height / 2,
                                                            centerX + width / 2,
                                                            centerY + height / 2,
                                                            imageZoom100per,
                                                            pageName);

                // 作業用パス変更
                image.workFilePath = Path.Combine(ZCanvasProperties.WORKFORIMG_DIR,
                    Path.GetFileNameWithoutExtension(diagramPath)
                    + "_" + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(diagramPath));
                if (!Directory.Exists(ZCanvasProperties.WORKFORIMG_DIR))
                {
                    Directory.CreateDirectory(ZCanvasProperties.WORKFORIMG_DIR);
                }

                // 作業フォルダへコピー
                File.Copy(diagramPath, image.workFilePath);

                // OpenStageで属性をNormalで上書き
                string errorPath = "";
                if (!Functions.SetFileAttributesNORMAL(image.workFilePath, ref errorPath))
                {
                    throw new Exception(errorPath);
                }

                image.Img = img;

                image.penID = ZCanvasProperties.getCurrentPen().PenID;

                shapeListAdd(image);

                StoreDo(image, ZCanvasUndoRedoBuffer.Status.Add);
            }
        }

        /// <summary>
        /// 線幅が変更されて即座に反映される処理
        /// </summary>
        /// <returns></returns>
        public bool changedLineWidth(float fWidth)
        {
            int widthChangeCount = 0;
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        if (s.Selected)
                        {
                            //線幅を決める処理
                            s.penWidth = fWidth;
                            StoreDo(s, ZCanvasUndoRedoBuffer.Status.Change);
                            widthChangeCount++;
                        }
                    }
                }
                if (widthChangeCount == 0)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 線の種類が変更されて即座に反映される処理
        /// </summary>
        /// <returns></returns>
        public bool changedDashStyle(DashStyle dStyle)
        {
            int dashStyleChangeCount = 0;
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        if (s.Selected)
                        {
                            //線の種類を決める処理
                            s.penDashStyle = dStyle;
                            StoreDo(s, ZCanvasUndoRedoBuffer.Status.Change);
                            dashStyleChangeCount++;
                        }
                    }
                }

                if (dashStyleChangeCount == 0)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        public void DeleteSelected()
        {
            if (pageName != null)
            {
                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    List<ZShape> currentShapeList = shapeMap[pageName];
                    List<ZShape> removedShapeList = new List<ZShape>();
                    foreach (ZShape s in currentShapeList)
                    {
                        //選択されているかのチェック処理
                        if (s.Selected)
                        {
                            removedShapeList.Add(s);
                        }
                    }

                    if (SelectedShape != null)
                    {
                        SelectedShape = null;
                        sRec = null;
                    }

                    foreach (ZShape s in removedShapeList)
                    {
                        currentShapeList.Remove(s);
                        StoreDo(s, ZCanvasUndoRedoBuffer.Status.Del);
                    }
                }

                return;
            }

            return;
        }

        public void AddPen(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen, ZEvmetixCoordinates coordinates)
        {
            UnSelect();

            ZPen zpen = new ZPen(x, y, x1, y1, imageZoom100per, coordinates.Stroke, coordinates.PenID, pageName);
            zpen.penColor = pen.PenColor;
            zpen.penWidth = pen.PenWidth;
            zpen.penDashStyle = pen.PenDashStyle;
            zpen.fillColor = pen.FillPenColor;
            zpen.fillType = ZCanvasProperties.FillType;
            zpen.penID = pen.PenID;
            zpen.IsAutoSize = false;
            zpen.Visible = pen.Visible;

            shapeListAdd(zpen);

            StoreDo(zpen, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void AddMarker(int x, int y, int x1, int y1, ZCanvasPropertiesPen pen, ZEvmetixCoordinates coordinates)
        {
            UnSelect();

            ZMarker zmarker = new ZMarker(x, y, x1, y1, imageZoom100per, coordinates.Stroke, coordinates.PenID, pageName);
            zmarker.penColor = pen.MarkerColor;
            zmarker.penWidth = pen.MarkerWidth;
            zmarker.penDashStyle = pen.MarkerDashStyle;
            zmarker.fillColor = pen.FillMarkerColor;
            zmarker.fillType = ZCanvasProperties.FillType;
            zmarker.penID = pen.PenID;
            zmarker.IsAutoSize = false;
            zmarker.Visible = pen.Visible;

            shapeListAdd(zmarker);

            StoreDo(zmarker, ZCanvasUndoRedoBuffer.Status.Add);
        }

        public void Undo()
        {
            BufferObj bufferobj = undoBuffer.Undo();

            // Undo可能な描画内容が存在する場合
            if (bufferobj != null)
            {
                switch (bufferobj.Status)
                {
                    case ZCanvasUndoRedoBuffer.Status.Change:
                        bufferobj.Prev.setImageZoom100per(ImageZoom100per);
                        bufferobj.Current.CopyFrom(bufferobj.Prev);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Add:
                        shapeListRemove(bufferobj.Current);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Del:
                        bufferobj.Current.setImageZoom100per(ImageZoom100per);
                        shapeListAdd(bufferobj.Current);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Exchange:
                        shapeListRemove(bufferobj.Current);
                        bufferobj.Prev.setImageZoom100per(ImageZoom100per);
                        shapeListAdd(bufferobj.Prev);
                        break;
                    default:
                        break;
                }
            }

            return;
        }

        public void Redo()
        {
            BufferObj bufferobj = undoBuffer.Redo();

            // Redo可能な描画内容が存在する場合
            if (bufferobj != null)
            {
                switch (bufferobj.Status)
                {
                    case ZCanvasUndoRedoBuffer.Status.Change:
                        bufferobj.Next.setImageZoom100per(ImageZoom100per);
                        bufferobj.Current.CopyFrom(bufferobj.Next);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Add:
                        bufferobj.Current.setImageZoom100per(ImageZoom100per);
                        shapeListAdd(bufferobj.Current);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Del:
                        shapeListRemove(bufferobj.Current);
                        break;
                    case ZCanvasUndoRedoBuffer.Status.Exchange:
                        shapeListRemove(bufferobj.Prev);
                        bufferobj.Current.setImageZoom100per(ImageZoom100per);
                        shapeListAdd(bufferobj.Current);
                        break;
                    default:
                        break;
                }
            }

            return;
        }

        public void MultiSelect(int startX, int startY, int endX, int endY)
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (pageName != null)
                {
                    sRec = null;
                    SelectedShape = null;

                    List<ZShape> currentShapeList = shapeMap[pageName];
                    foreach (ZShape s in currentShapeList)
                    {
                        s.Selected = false;
                        int StartX = s.X;
                        int StartX1 = s.X1;
                        int StartY = s.Y;
                        int StartY1 = s.Y1;
                        int temp = 0;

                        if (StartX > StartX1)
                        {
                            temp = StartX;
                            StartX = StartX1;
                            StartX1 = temp;
                        }

                        if (StartY > StartY1)
                        {
                            temp = StartY;
                            StartY = StartY1;
                            StartY1 = temp;
                        }

                        if (StartX >= startX && StartX <= endX && StartX1 >= startX && StartX1 <= endX
                            && StartY >= startY && StartY <= endY && StartY1 >= startY && StartY1 <= endY)
                        {
                            SelectedShape = s;
                            s.Selected = true;
                            s.Select();
                        }
                    }

                    if (SelectedShape != null)
                    {
                        sRec = new ZResizeRotateHandles(SelectedShape);
                    }
                }
            }
        }

        public void Clear()
        {
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                List<ZShape> currentShapeList = shapeMap[pageName];

                currentShapeList.Clear();
                undoBuffer.Clear();

                if (SelectedShape != null)
                {
                    SelectedShape = null;
                    sRec = null;
                }
            }
        }

        /// <summary>
        /// 指定したページの図形データを設定する
        /// </summary>
        /// <param name="pageName"></param>
        /// <param name="shapeData"></param>
        public void SetPageData(string pageName, byte[] shapeData)
        {
            if (shapeData == null)
            {
                return;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                using (Stream stream = new MemoryStream(shapeData))
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    // 任意のバージョンならロードできるように変更
                    serializer.Binder = new ShapeListDeserializationBinder();
                    List<ZShape> newShapeList = (List<ZShape>)serializer.Deserialize(stream);

                    if (shapeMap.ContainsKey(pageName))
                    {
                        // 現在表示中なら差替え
                        shapeMap[pageName] = newShapeList;
                    }
                    else
                    {
                        // 表示されていない場合登録
                        shapeMap.Add(pageName, newShapeList);
                    }
                }

                // ペンが無ければ新規に作成する
                foreach (ZShape shape in shapeMap[pageName])
                {
                    if (shape is ZPen || shape is ZMarker)
                    {
                        if (!ZCanvasProperties.pens.ContainsKey(shape.penID))
                        {
                            ZCanvasProperties.pens.Add(shape.penID, new ZCanvasPropertiesPen(shape.penID, shape.Visible));
                        }
                    }
                }
            }
        }

        public void SetPage(string pageName)
        {
            if (pageName != null)
            {
                UnSelect();
                this.pageName = pageName;

                lock (((System.Collections.ICollection)shapeMap).SyncRoot)
                {
                    if (!shapeMap.ContainsKey(this.pageName))
                    {
                        shapeMap.Add(this.pageName, new List<ZShape>());
                    }
                }
            }
            return;
        }

        public byte[] GetPageData()
        {
            string workName = pageName;
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (shapeMap.ContainsKey(workName))
                {
                    List<ZShape> shapes = (List<ZShape>)shapeMap[workName];
                    if (shapes.Count == 0)
                    {
                        return null;
                    }

                    foreach (ZShape shape in shapes)
                    {
                        shape.Selected = false;
                    }

                    byte[] buffer = null;
                    using (Stream stream = new MemoryStream())
                    {
                        BinaryFormatter serializer = new BinaryFormatter();
                        serializer.Serialize(stream, shapes);
                        buffer = ((MemoryStream)stream).ToArray();
                    }
                    return buffer;
                }
            }
            return null;
        }

        public void DrawShapes(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            string workName = pageName;
            if (workName == null)
            {
                return;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (shapeMap.ContainsKey(workName))
                {
                    List<ZShape> currentShapeList = (List<ZShape>)shapeMap[workName];
                    foreach (ZShape shape in currentShapeList)
                    {
                        bool selected = false;
                        if (shape.Selected)
                        {
                            selected = true;
                            shape.Selected = false;
                        }

                        shape.DrawBase(g, penZoom, scaleTransformH, scaleTransformV);

                        if (selected)
                        {
                            shape.Selected = true;
                        }
                    }
                }
            }
        }

        public void PenVisibleChenged()
        {
            string workName = pageName;
            if (workName == null)
            {
                return;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (!shapeMap.ContainsKey(workName))
                {
                    return;
                }
            }

            UnSelect();

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                // 現在表示しているページぽ対象に処理
                List<ZShape> currentShapeList = (List<ZShape>)shapeMap[workName];
                foreach (ZCanvasPropertiesPen p in ZCanvasProperties.pens.Values)
                {
                    foreach (ZShape shape in currentShapeList)
                    {
                        if (shape.penID.Equals(p.PenID))
                        {
                            // ペンまたはマーカーだけ処理
                            if (shape is ZPen || shape is ZMarker)
                            {
                                shape.Visible = p.Visible;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 対象のペンの表示非表示を切り替える
        /// </summary>
        /// <param name="p">対象のペン</param>
        public void PenVisibleChenged(ZCanvasPropertiesPen p)
        {
            string workName = pageName;
            if (workName == null)
            {
                return;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (!shapeMap.ContainsKey(workName))
                {
                    return;
                }
            }

            UnSelect();

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                // 現在表示しているページぽ対象に処理
                List<ZShape> currentShapeList = (List<ZShape>)shapeMap[workName];
                
                        foreach (ZShape shape in currentShapeList)
                        {
                            // 表示非表示してるペンIDの場合
                            if (shape.penID.Equals(p.PenID))
                            {
                                // ペンまたはマーカーだけ処理
                                if (shape is ZPen || shape is ZMarker)
                                {
                                    shape.Visible = p.Visible;
                                }
                            }
                        }
         
            }
        }


        /// <summary>
        /// 図形の数を返す
        /// </summary>
        public int getShapesCount()
        {
            string workName = pageName;
            if (workName == null)
            {
                return 0;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (!shapeMap.ContainsKey(workName))
                {
                    return 0;
                }

                return shapeMap[workName].Count;
            }
        }

        /// <summary>
        /// 選択された図形の数を返す
        /// </summary>
        public int getSelectedShapesCount()
        {
            string workName = pageName;
            if (workName == null)
            {
                return 0;
            }

            int count = 0;
            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (!shapeMap.ContainsKey(workName))
                {
                    return 0;
                }

                List<ZShape> currentShapeList = shapeMap[workName];

                foreach (ZShape shape in currentShapeList)
                {
                    if (shape.Selected)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// すべての選択された図形から回転可能な図形が存在するかを返す
        /// </summary>
        /// <returns>存在する場合は、trueを返す</returns>
        public bool isSelectedShapesRotate()
        {
            string workName = pageName;
            if (workName == null)
            {
                return false;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                if (!shapeMap.ContainsKey(workName))
                {
                    return false;
                }

                List<ZShape> shapes = shapeMap[workName];
                foreach (ZShape s in shapes)
                {
                    if (s.Selected && s.isRotate)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void Dispose()
        {
            string workName = pageName;
            if (workName == null)
            {
                return;
            }

            lock (((System.Collections.ICollection)shapeMap).SyncRoot)
            {
                // 現在表示しているページぽ対象に処理
                List<ZShape> currentShapeList = (List<ZShape>)shapeMap[workName];
                foreach (ZShape shape in currentShapeList)
                {
                    if (shape is ZImageRectangle)
                    {
                        ((ZImageRectangle)shape as ZImageRectangle).Dispose();
                    }
                }
            }
        }
    }
}

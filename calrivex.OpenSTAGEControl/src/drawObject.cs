/*
 * Defines the annotation shape model: an abstract shape with absolute coordinates (X, Y, X1, Y1),
 * display-base copies of them scaled by imageZoom100per, and a start snapshot taken before each
 * move, resize or rotation, plus a triangle shape and abstract handle types. A drag begins with
 * BeforePointMoveResize, which records the start values. Move, ResizeLine and Adjust then compute
 * new coordinates from that snapshot and the offset or factor passed in, so repeated calls during
 * one drag do not add up. ZShapeHandles copies a target shape's box, runs each operation through
 * the base logic, then calls RePosition on every handle so the handles follow. Hit testing checks
 * handles first and then the body, and returns a Position that selects both the mouse cursor and
 * the operation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;


namespace calrivex.OpenSTAGEControl
{
    /// <summary>
    /// アノテーションオブジェクトクラス
    /// </summary>
    [Serializable()]
    public abstract class ZShape
    {
        /// <summary>
        /// 最小サイズ
        /// </summary>
        private int MIN_SIZE = CommonProperties.minsize;
        /// <summary>
        /// ペンID
        /// </summary>
        public String penID;
        /// <summary>
        /// 図形の種類
        /// </summary>
        protected ZShapeType shapeType;
        /// <summary>
        /// 図形の目的
        /// </summary>
        public ZShapeAttribute Attribute;
        /// <summary>
        /// 絶対座標から表示基準座標への倍率
        /// </summary>
        public float imageZoom100per = 1;
        /// <summary>
        /// アノテーションオブジェクトの絶対X値
        /// </summary>
        public int X;
        /// <summary>
        /// アノテーションオブジェクトの絶対Y値
        /// </summary>
        public int Y;
        /// <summary>
        /// アノテーションオブジェクトの絶対X1値
        /// </summary>
        public int X1;
        /// <summary>
        /// アノテーションオブジェクトの絶対Y1値
        /// </summary>
        public int Y1;
        /// <summary>
        /// アノテーションオブジェクトの表示基準でのX値
        /// </summary>
        public float baseX = 0;
        /// <summary>
        /// アノテーションオブジェクトの表示基準でのY値
        /// </summary>
        public float baseY = 0;
        /// <summary>
        /// アノテーションオブジェクトの表示基準でのX1値
        /// </summary>
        public float baseX1 = 0;
        /// <summary>
        /// アノテーションオブジェクトの表示基準でのY1値
        /// </summary>
        public float baseY1 = 0;
        /// <summary>
        /// アノテーションオブジェクトの調整前X値
        /// </summary>
        private int startX;
        //startXのgetter、setter
        public int StartX
        {
            get { return startX; }
            set { startX = value; }
        }

        /// <summary>
        /// アノテーションオブジェクトの調整前Y値
        /// </summary>
        private int startY;
        //startYのgetter、setter
        public int StartY
        {
            get { return startY; }
            set { startY = value; }
        }
        /// <summary>
        /// 消すことが出来るかどうか取得
        /// </summary>
        protected bool canEraser;
        //canEraserのgetter
        public bool CanEraser
        {
            // Read-only from outside; only derived classes can set canEraser.
            get { return canEraser; }
        }
        /// <summary>
        /// アノテーションオブジェクトの調整前X1値
        /// </summary>
        private int startX1;
        //startX1のgetter、setter
        public int StartX1
        {
            get { return startX1; }
            set { startX1 = value; }
        }

        /// <summary>
        /// アノテーションオブジェクトの調整前Y1値
        /// </summary>
        private int startY1;
        //startY1のgetter、setter
        public int StartY1
        {
            get { return startY1; }
            set { startY1 = value; }
        }
        /// <summary>
        /// アノテーションオブジェクトがグループかどうかを判定するフィールド
        /// </summary>
        protected bool isGroup;

        /// <summary>
        /// アノテーションオブジェクトが線図形であるかどうかを判定するフィールド
        /// </summary>
        public bool isLineObj = false;
        /// <summary>
        /// アノテーションオブジェクトが回転可能かどうかをフィールド
        /// </summary>
        public bool isRotate = false;

        /// <summary>
        /// アノテーションオブジェクトの回転角度を格納
        /// </summary>
        public int rotation = 0;
        /// <summary>
        /// アノテーションオブジェクトの回転の初期位置の角度を格納
        /// </summary>
        public int startRotation = 0;

        /// <summary>
        /// アノテーションオブジェクトの塗りつぶしの種類を格納
        /// </summary>
        public int fillType = 0;

        /// <summary>
        /// アノテーションオブジェクトの塗りつぶし色（GDI色）
        /// </summary>
        public Color fillColor = Color.Empty;
        /// <summary>
        /// アノテーションオブジェクトの塗りつぶしパターン
        /// </summary>
        public HatchStyle fillHatchStyle;
        /// <summary>
        /// アノテーションオブジェクトの稜線の幅を格納
        /// </summary>
        public float penWidth;
        /// <summary>
        /// アノテーションオブジェクトの稜線の色を格納
        /// </summary>
        public Color penColor;
        /// <summary>
        /// アノテーションオブジェクトの稜線の線種を格納
        /// </summary>
        public DashStyle penDashStyle = DashStyle.Solid;
        /// <summary>
        /// アノテーションオブジェクトの稜線表示を格納
        /// </summary>
        protected bool showBorder;
        /// <summary>
        /// 塗りつぶしパターンの透過可否
        /// </summary>
        public bool hatchTransparency = true;
        /// <summary>
        /// アノテーションオブジェクトの選択状態を格納
        /// </summary>
        public bool Selected;
        /// <summary>
        /// アノテーションオブジェクトが表示かどうかのフラグ
        /// </summary>
        public bool Visible = true;
        /// <summary>
        /// 該当ページアドレス
        /// </summary>
        public String pageAddress = "";
        /// <summary>
        /// 配置された端末のIP
        /// </summary>
        public String ipAddress = CommonProperties.IPAddress;
        /// <summary>
        /// 配置された端末時刻
        /// </summary>
        public DateTime insertDate = DateTime.Now;
        /// <summary>
        /// アノテーションオブジェクトが削除されたか表すフラグ
        /// </summary>
        public bool Deleted;
        /// <summary>
        /// GUID
        /// </summary>
        public Guid guid = System.Guid.NewGuid();
        /// <summary>
        /// アノテーションオブジェクトの変更前アノテーションをフィールドに保存
        /// </summary>
        public ZShape undoShape;
        /// <summary>
        /// アノテーションオブジェクトのインデックス
        /// </summary>
        public int shapeIndex;

        /// <summary>
        /// アノテーションオブジェクトの図形を描画するメソッド
        /// </summary>
        /// <param name="g">描画キャンパス</param>
        /// <param name="dx">描画X値</param>
        /// <param name="dy">描画Y値</param>
        /// <param name="zoom">描画倍率</param>
        public abstract void Draw(Graphics g, int dx, int dy, float zoom);

        /// <summary>
        /// アノテーションオブジェクトの図形を表示基準座標で描画するメソッド
        /// </summary>
        /// <param name="g">描画キャンパス</param>
        /// <param name="penZoom">線幅の倍率</param>
        /// <param name="scaleTransformH">水平方向の倍率</param>
        /// <param name="scaleTransformV">垂直方向の倍率</param>
        public abstract void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV);

        /// <summary>
        /// アノテーションオブジェクトの外接矩形取得
        /// </summary>
        /// <returns>外接矩形</returns>
        public abstract RectangleF GetBounds(int dx, int dy, float zoom);

        /// <summary>
        /// アノテーションオブジェクトの調整前の外接矩形取得
        /// </summary>
        /// <returns>調整前の外接矩形</returns>
        public abstract RectangleF GetStartBounds(int dx, int dy, float zoom);

        /// <summary>
        /// アノテーションオブジェクトのコピー
        /// </summary>
        /// <returns>コピーされたアノテーションオブジェクト</returns>
        public abstract ZShape Copy();

        /// <summary>
        /// ZShapeコンストラクタ
        /// </summary>
        /// <param name="type">アノテーションオブジェクトの図形のタイプ</param>
        /// <returns>なし</returns>
        public ZShape(ZShapeType type)
        {
            // Only the type is recorded here; coordinates, zoom and styling keep their field
            // defaults until a derived constructor fills them.
            shapeType = type;
        }

        /// <summary>
        /// 表示基準倍率を設定し、表示基準座標から絶対座標を再計算する
        /// </summary>
        /// <param name="zoom">表示基準倍率</param>
        public virtual void setImageZoom100per(float zoom)
        {
            imageZoom100per = zoom;
            // All four base values being zero is treated as "not set yet", so they are derived
            // from the absolute coordinates at the new zoom. Otherwise the base values are kept
            // and the absolute ones are recomputed from them. Example: baseX 150 gives X 100 at
            // zoom 1.5 and X 75 at zoom 2, truncated toward zero.
            if (baseX == 0 && baseX1 == 0 && baseY == 0 && baseY1 == 0)
            {
                BeforePointMoveResize();
                return;
            }
            X = (int)(baseX / imageZoom100per);
            Y = (int)(baseY / imageZoom100per);
            X1 = (int)(baseX1 / imageZoom100per);
            Y1 = (int)(baseY1 / imageZoom100per);
            // The start snapshot is reset to the rescaled absolute values so the next Move or
            // resize starts from them; startRotation is not touched in this branch.
            startX = X;
            startY = Y;
            startX1 = X1;
            startY1 = Y1;
        }

        /// <summary>
        /// アノテーションオブジェクトの絶対X、Y、X1、Y1値を保存するメソッド（アノテーションオブジェクトを移動、リサイズする前に呼出）
        /// </summary>
        /// <returns>なし</returns>
        public virtual void BeforePointMoveResize()
        {
            //アノテーションオブジェクトの移動、リサイズ前の通常図形座標を表示図形座標に変換
            startX = X;
            // Call this when a drag starts: Move, Adjust and ResizeLine compute from these start
            // values, not from the current ones, so a missing call makes the shape jump back to an
            // older snapshot.
            startY = Y;
            startX1 = X1;
            startY1 = Y1;
            startRotation = rotation;
            // Base values are the absolute ones multiplied by imageZoom100per; X 100 at zoom 1.5
            // gives baseX 150.
            baseX = X * imageZoom100per;
            baseY = Y * imageZoom100per;
            baseX1 = X1 * imageZoom100per;
            baseY1 = Y1 * imageZoom100per;
        }

        /// <summary>
        /// 引数のアノテーションオブジェクトをこのアノテーションオブジェクトにコピー
        /// </summary>
        /// <param name="from">複製元アノテーションオブジェクト</param>
        /// <returns>なし</returns>
        public void CopyFrom(ZShape from)
        {
            // A null source leaves this shape unchanged.
            if (from == null)
            {
                return;
            }
            shapeType = from.shapeType;
            Attribute = from.Attribute;
            X = from.X;
            X1 = from.X1;
            Y = from.Y;
            Y1 = from.Y1;
            imageZoom100per = from.imageZoom100per;
            // Base values are rebuilt from the copied absolute coordinates and the copied zoom
            // rather than taken from the source's base fields.
            baseX = X * imageZoom100per;
            baseY = Y * imageZoom100per;
            baseX1 = X1 * imageZoom100per;
            baseY1 = Y1 * imageZoom100per;
            // The start snapshot is taken from the source as is, not from the coordinates just
            // copied.
            startX = from.startX;
            startX1 = from.startX1;
            startY = from.startY;
            startY1 = from.startY1;
            isLineObj = from.isLineObj;
            penDashStyle = from.penDashStyle;
            fillColor = from.fillColor;
            fillType = from.fillType;
            penColor = from.penColor;
            penWidth = from.penWidth;
            showBorder = from.showBorder;
            rotation = from.rotation;
            penWidth = from.penWidth;
            penColor = from.penColor;
            penDashStyle = from.penDashStyle;
            fillColor = from.fillColor;
            fillType = from.fillType;
            fillHatchStyle = from.fillHatchStyle;
            hatchTransparency = from.hatchTransparency;
            // Derived classes add their own fields last through CopyFromImpl. penID, guid,
            // pageAddress, isRotate, Selected and Visible are not copied by this method.
            CopyFromImpl(from);
        }
        /// <summary>
        /// 引数のアノテーションオブジェクトをこのアノテーションオブジェクトにコピーする処理本体
        /// </summary>
        /// <param name="from">複製元アノテーションオブジェクト</param>
        /// <returns>なし</returns>
        protected abstract void CopyFromImpl(ZShape from);

        /// <summary>
        /// アノテーションオブジェクトの塗りつぶし用ブラシ取得
        /// </summary>
        /// <returns>アノテーションオブジェクトの塗りつぶし用ブラシ</returns>
        protected Brush GetFillBrush()
        {
            // A new brush is created on every call; the caller owns it and must dispose it, as
            // Draw does with using.
            return new SolidBrush(this.fillColor);
        }
        /// <summary>
        /// アノテーションオブジェクトの塗りつぶし用ブラシ取得
        /// </summary>
        /// <returns>アノテーションオブジェクトの塗りつぶし用ブラシ</returns>
        protected HatchBrush getFillHatchBrush()
        {
            // Hatch lines use fillColor; the gaps between them are transparent when
            // hatchTransparency is set and white otherwise.
            return new HatchBrush(fillHatchStyle, fillColor, hatchTransparency ? Color.Transparent : Color.White);
        }

        protected float ScaledPenWidth(float zoom)
        {
            // Zoom is floored at 0.1 so very small zooms still give a visible line: penWidth 2 at
            // zoom 0.05 gives 0.2 instead of 0.1.
            if (zoom < 0.1F) zoom = 0.1F;
            return this.penWidth * zoom;
        }

        /// <summary>
        /// アノテーションオブジェクトの線色の透過
        /// </summary>
        /// <param name="c">変更対象線色</param>
        /// <param name="v">透過値</param>
        /// <returns>変更された色値</returns>
        protected Color Trasparency(Color c, int v)
        {
            // Alpha is clamped to 0..255 because Color.FromArgb throws for values outside that
            // range; the RGB part of c is kept.
            if (v < 0) v = 0;
            if (v > 255) v = 255;
            return Color.FromArgb(v, c);
        }

        /// <summary>
        /// アノテーションオブジェクトの選択時呼出し
        /// </summary>
        /// <returns>なし</returns>
        public virtual void Select()
        {
            // The undo snapshot is whatever Copy returns; the handle classes return null there, so
            // for them undoShape becomes null.
            undoShape = Copy();
        }

        /// <summary>
        /// アノテーションオブジェクトの矩形を取得
        /// </summary>
        /// <returns>アノテーションオブジェクトの矩形</returns>
        public Rectangle GetRectangle()
        {
            // Normalizes the two corners so the rectangle always has a non-negative size: X 50 and
            // X1 10 give left 10 and width 40.
            int ix = X;
            int iy = Y;
            if (X > X1)
            {
                ix = X1;
            }
            if (Y > Y1)
            {
                iy = Y1;
            }
            return new Rectangle(ix, iy, Math.Abs(X1 - X), Math.Abs(Y1 - Y));
        }

        /// <summary>
        /// 2点間の距離を算出
        /// </summary>
        /// <param name="x">判定対象X値</param>
        /// <param name="y">判定対象Y値</param>
        /// <param name="x1">判定対象X値</param>
        /// <param name="y1">判定対象Y値</param>
        /// <returns>2点間の距離</returns>
        public int Dist(int x, int y, int x1, int y1)
        {
            // Euclidean distance truncated to an int: (0,0) to (3,4) gives 5, and a distance of
            // 1.9 gives 1.
            return (int)Math.Sqrt(Math.Pow(x - x1, 2) + Math.Pow(y - y1, 2));
        }

        /// <summary>
        /// 指定座標がアノテーションオブジェクト上にあるか判定
        /// </summary>
        /// <param name="x">判定対象X値</param>
        /// <param name="y">判定対象Y値</param>
        /// <returns>判定結果</returns>
        public virtual bool Contains(int x, int y)
        {
            // Lines use an ellipse-like test: a point hits when its distances to both ends add up
            // to less than the line length plus 7. For the line (0,0)-(100,0), point (50,3) gives
            // 50 + 50 = 100 < 107, a hit; point (50,30) gives 58 + 58 = 116, a miss. Other shapes
            // test the normalized rectangle and ignore rotation.
            if (isLineObj)
            {
                int dist1 = Dist(x, y, X, Y) + Dist(x, y, X1, Y1);
                int dist2 = Dist(X1, Y1, X, Y) + 7;
                return dist1 < dist2;
            }
            else
            {
                return GetRectangle().Contains(x, y);
            }
        }

        /// <summary>
        /// アノテーションオブジェクトの回転角度の取得
        /// </summary>
        /// <returns>回転角度</returns>
        public int GetRotation()
        {

            // A shape that cannot rotate reports 0 whatever is stored in rotation.
            if (this.isRotate)
            {
                return this.rotation;
            }
            return 0;
        }

        /// <summary>
        /// アノテーションオブジェクトの中心と指定値で回転角度を算出
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <returns>回転角度</returns>
        protected float CalcRotate(float x, float y)
        {
            // The centre uses integer halves of the width and height, so an odd size rounds toward
            // X and Y.
            Point center = new Point(X + (X1 - X) / 2, Y + (Y1 - Y) / 2);
            float sx = x - center.X;
            float sy = y - center.Y;
            float r1 = 0;
            float r2 = 0;
            // Gives degrees measured clockwise on screen from straight up, because screen Y grows
            // downward. Each quadrant adds its base (0, 90, 180, 270) to the arctangent inside it.
            // Offsets from the centre: (0,-10) gives 0; (10,0) gives 90 through atan of infinity;
            // (10,10) gives 90 + 45 = 135; (0,10) gives 180; (-10,10) gives 225; (-10,0) gives
            // 270; (-10,-10) gives 315.
            if (sx > 0.0 && sy > 0.0)
            {			// ①領域
                r1 = 90;
                r2 = (float)Math.Abs(Math.Atan(sy / sx) * 180 / Math.PI);
            }
            else if (sx <= 0.0 && sy >= 0.0)
            {	// ②領域
                r1 = 180;
                r2 = (float)Math.Abs(Math.Atan(sx / sy) * 180 / Math.PI);
            }
            else if (sx < 0.0 && sy < 0.0)
            {	// ③領域
                r1 = 270;
                r2 = (float)Math.Abs(Math.Atan(sy / sx) * 180 / Math.PI);
            }
            else if (sx >= 0.0 && sy <= 0.0)
            {	// ④領域
                r1 = 0;
                r2 = (float)Math.Abs(Math.Atan(sx / sy) * 180 / Math.PI);
            }

            return r1 + r2;
        }

        /// <summary>
        /// アノテーションオブジェクトを指定座標の方向に回転
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <returns>なし</returns>
        public virtual void Rotate(float x, float y)
        {
            // The angle is truncated to whole degrees. GDI+ RotateAt also turns clockwise for
            // positive angles in screen coordinates, so a triangle drawn with this rotation points
            // its apex at (x, y).
            rotation = (int)CalcRotate(x, y);
        }
        /// <summary>
        /// アノテーションオブジェクトの移動実行
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <returns>なし</returns>
        public virtual void Move(int x, int y)
        {
            // x and y are offsets subtracted from the start snapshot, so a positive x moves the
            // shape left: startX 100 with x -20 gives X 120. Current X is never read, so calling
            // this repeatedly during a drag with the total offset gives the same result each time.
            X = startX - x;
            Y = startY - y;
            X1 = startX1 - x;
            Y1 = startY1 - y;
        }

        /// <summary>
        /// アノテーションオブジェクトの拡大、縮小
        /// </summary>
        /// <param name="zoomX">X方向倍率</param>
        /// <param name="zoomY">Y方向倍率</param>
        /// <param name="pos">アノテーションオブジェクトのリサイズ調整ハンドルの位置</param>
        /// <returns>なし</returns>
        public virtual void Adjust(float zoomX, float zoomY, ZHandle.Position pos)
        {
            // Scales the start coordinates about the origin (0,0), not about the centre or the
            // opposite handle, so the shape also shifts: StartX 40 and StartX1 80 with zoomX 1.5
            // give X 60 and X1 120. Corner handles scale both axes, Top and Bottom only Y, Left
            // and Right only X; every other position changes nothing.
            switch (pos)
            {
                case ZHandle.Position.TopLeft:
                case ZHandle.Position.BottomRight:
                    this.X = (int)(this.StartX * zoomX);
                    this.Y = (int)(this.StartY * zoomY);
                    this.X1 = (int)(this.StartX1 * zoomX);
                    this.Y1 = (int)(this.StartY1 * zoomY);
                    break;
                case ZHandle.Position.Top:
                case ZHandle.Position.Bottom:
                    this.Y = (int)(this.StartY * zoomY);
                    this.Y1 = (int)(this.StartY1 * zoomY);
                    break;
                case ZHandle.Position.TopRight:
                case ZHandle.Position.BottomLeft:
                    this.X = (int)(this.StartX * zoomX);
                    this.Y = (int)(this.StartY * zoomY);
                    this.X1 = (int)(this.StartX1 * zoomX);
                    this.Y1 = (int)(this.StartY1 * zoomY);
                    break;
                case ZHandle.Position.Left:
                case ZHandle.Position.Right:
                    this.X = (int)(this.StartX * zoomX);
                    this.X1 = (int)(this.StartX1 * zoomX);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// アノテーションオブジェクトの回転変更処理
        /// </summary>
        /// <param name="iRotation">回転角度</param>
        /// <returns>なし</returns>
        public virtual void Rotate(int iRotation)
        {
            rotation = iRotation;
        }
        /// <summary>
        /// アノテーションオブジェクトのリサイズ
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <param name="pos">アノテーションオブジェクトのリサイズ調整ハンドルの位置</param>
        /// <returns>なし</returns>
        private void ResizeNormal(int x, int y, ZHandle.Position pos)
        {
            // Moves only the edges that belong to the dragged handle to start plus offset. Each
            // moved edge is clamped to stay at least MIN_SIZE from the current opposite edge,
            // which assumes X <= X1 and Y <= Y1. Example with a MIN_SIZE of 10 and X1 200:
            // dragging Left from startX 150 by +60 would give 210, which is past 190, so X becomes
            // 190.
            switch (pos)
            {
                case ZHandle.Position.TopLeft:
                    if (startX + x <= X1 - MIN_SIZE) { X = startX + x; }
                    else { X = X1 - MIN_SIZE; }
                    if (startY + y <= Y1 - MIN_SIZE) { Y = startY + y; }
                    else { Y = Y1 - MIN_SIZE; }
                    break;
                case ZHandle.Position.Top:
                    if (startY + y <= Y1 - MIN_SIZE) { Y = startY + y; }
                    else { Y = Y1 - MIN_SIZE; }
                    break;
                case ZHandle.Position.TopRight:
                    // Right-side handles move X1 and clamp it against the left edge X; bottom
                    // handles likewise move Y1 and clamp it against Y.
                    if (startX1 + x >= X + MIN_SIZE) { X1 = startX1 + x; }
                    else { X1 = X + MIN_SIZE; }
                    if (startY + y <= Y1 - MIN_SIZE) { Y = startY + y; }
                    else { Y = Y1 - MIN_SIZE; }
                    break;
                case ZHandle.Position.Right:
                    if (startX1 + x >= X + MIN_SIZE) { X1 = startX1 + x; }
                    else { X1 = X + MIN_SIZE; }
                    break;
                case ZHandle.Position.BottomRight:
                    if (startX1 + x >= X + MIN_SIZE) { X1 = startX1 + x; }
                    else { X1 = X + MIN_SIZE; }
                    if (startY1 + y >= Y + MIN_SIZE) { Y1 = startY1 + y; }
                    else { Y1 = Y + MIN_SIZE; }
                    break;
                case ZHandle.Position.Bottom:
                    if (startY1 + y >= Y + MIN_SIZE) { Y1 = startY1 + y; }
                    else { Y1 = Y + MIN_SIZE; }
                    break;
                case ZHandle.Position.BottomLeft:
                    if (startX + x <= X1 - MIN_SIZE) { X = startX + x; }
                    else { X = X1 - MIN_SIZE; }
                    if (startY1 + y >= Y + MIN_SIZE) { Y1 = startY1 + y; }
                    else { Y1 = Y + MIN_SIZE; }
                    break;
                case ZHandle.Position.Left:
                    if (startX + x <= X1 - MIN_SIZE) { X = startX + x; }
                    else { X = X1 - MIN_SIZE; }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// アノテーションオブジェクト線図形のリサイズ実行
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <param name="pos">アノテーションオブジェクトのリサイズ調整ハンドルの位置</param>
        /// <returns>なし</returns>
        public virtual void ResizeLine(int x, int y, ZHandle.Position pos)
        {
            // Only TopLeft, which moves the start point X, Y, and BottomRight, which moves the end
            // point X1, Y1, change a line; every other position leaves it unchanged.
            double dist = 0;
            switch (pos)
            {
                case ZHandle.Position.TopLeft:
                    // The length is measured from the proposed new start point to the fixed end
                    // point. A drag that would make the line shorter than MIN_SIZE is ignored
                    // entirely, so X and Y keep their previous values.
                    dist = Math.Sqrt(Math.Pow(X1 - (startX + x), 2) + Math.Pow(Y1 - (startY + y), 2));
                    if (dist >= MIN_SIZE) { X = startX + x; Y = startY + y; }
                    else { return; }
                    // A start point pushed left of 0 is pinned to X 0. If the ends are then less
                    // than MIN_SIZE apart vertically, Y is placed MIN_SIZE above Y1 when Y1 is at
                    // or below Y and at least MIN_SIZE; otherwise it goes MIN_SIZE below Y1.
                    // Because of the else-if, only one of the X and Y clamps runs per call.
                    if (X < 0)
                    {
                        X = 0;
                        if (Math.Abs(Y1 - Y) < MIN_SIZE)
                        {
                            if (Y1 >= Y && Y1 >= MIN_SIZE)
                            {
                                Y = Y1 - MIN_SIZE;
                            }
                            else
                            {
                                Y = Y1 + MIN_SIZE;
                            }
                        }
                    }
                    else if (Y < 0)
                    {
                        // Same rule for the top edge: Y is pinned to 0, and X is pushed MIN_SIZE
                        // away from X1 when the ends have come too close horizontally.
                        Y = 0;
                        if (Math.Abs(X1 - X) < MIN_SIZE)
                        {
                            if (X1 >= X && X1 >= MIN_SIZE)
                            {
                                X = X1 - MIN_SIZE;
                            }
                            else
                            {
                                X = X1 + MIN_SIZE;
                            }
                        }
                    }
                    break;
                case ZHandle.Position.BottomRight:
                    // Mirrors the TopLeft case for the end point: the proposed X1, Y1 are tested
                    // against the fixed start point, and a negative coordinate is pinned to 0 with
                    // the other axis pushed MIN_SIZE away.
                    dist = Math.Sqrt(Math.Pow((startX1 + x) - X, 2) + Math.Pow((startY1 + y) - Y, 2));
                    if (dist >= MIN_SIZE) { X1 = startX1 + x; Y1 = startY1 + y; }
                    else { return; }
                    if (X1 < 0)
                    {
                        X1 = 0;
                        if (Math.Abs(Y1 - Y) < MIN_SIZE)
                        {
                            // The end point goes MIN_SIZE above the start when Y1 is at or above Y
                            // and Y has at least MIN_SIZE of room; otherwise it goes MIN_SIZE
                            // below.
                            if (Y1 <= Y && Y >= MIN_SIZE)
                            {
                                Y1 = Y - MIN_SIZE;
                            }
                            else
                            {
                                Y1 = Y + MIN_SIZE;
                            }
                        }
                    }
                    else if (Y1 < 0)
                    {
                        Y1 = 0;
                        if (Math.Abs(X1 - X) < MIN_SIZE)
                        {
                            if (X1 <= X && X >= MIN_SIZE)
                            {
                                X1 = X - MIN_SIZE;
                            }
                            else
                            {
                                X1 = X + MIN_SIZE;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 図形の目的
        /// </summary>
        public enum ZShapeAttribute
        {
            /// <summary>
            /// Purpose of a shape; CopyFrom copies it along with the geometry.
            /// </summary>
            Marker = 0,
            Coaching = 1,
            Letter = 2,
        }

        /// <summary>
        /// 図形の種類
        /// </summary>
        public enum ZShapeType
        {
            /// <summary>
            /// Shape and tool kinds; the constructor stores one in shapeType, and the handle
            /// classes use Handle.
            /// </summary>
            Cursor = 0,
            Select = 1,
            Rectangle = 2,
            FilledRectangle = 3,
            Circle = 4,
            FilledCircle = 5,
            Triangle = 6,
            FillTriangle = 7,
            Line = 8,
            WaveLine = 9,
            Image = 10,
            Pen = 11,
            Marker = 12,
            Handle = 13,
            LineHandles = 14,
            Eraser = 15,
        }

    }

    /// <summary>
    /// アノテーションハンドルクラス
    /// </summary>
    [Serializable()]
    public abstract class ZHandle : ZShape
    {
        /// <summary>
        /// アノテーションハンドルの位置（左上/上/右上、左/右、左下/下/右下、回転、中央移動、拡大、表示XY値）
        /// </summary>
        public enum Position
        {
            /// <summary>
            /// The integer value of each member indexes the mouseCursor array, so the two must stay
            /// in the same order and length. C stands for the shape body and Unknown for no hit.
            /// </summary>
            TopLeft = 0, Top, TopRight, Left, Right, BottomLeft, Bottom, BottomRight, Rotate, C, Zoom, Point, Balloon, Unknown
        }
        /// <summary>
        /// アノテーションハンドルポジション
        /// </summary>
        public Position position;

        /// <summary>
        /// アノテーションハンドルのカーソル形状
        /// </summary>
        protected Cursor[] mouseCursor = new Cursor[]{
			Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW,	//左上、上、右上
			Cursors.SizeWE, Cursors.SizeWE,						//左、右
			Cursors.SizeNESW, Cursors.SizeNS, Cursors.SizeNWSE,	//左下、下、右下
			Cursors.SizeAll,										//回転
			Cursors.Hand,											//中央
			Cursors.SizeNWSE,										//拡大
			Cursors.SizeAll,										//X,Y値
			Cursors.SizeAll,										//吹き出し
            Cursors.Default
			};

        /// <summary>
        /// ZHandleコンストラクタ
        /// </summary>
        /// <returns>なし</returns>
        protected ZHandle()
            : base(ZShapeType.Handle)
        {
        }
        /// <summary>
        /// ZHandleコンストラクタ
        /// </summary>
        /// <param name="s">ハンドルを操作対象とするアノテーションオブジェクト</param>
        /// <param name="p">操作対象アノテーションオブジェクトのオブジェクト位置</param>
        /// <returns>なし</returns>
        public ZHandle(ZShape s, Position p)
            : base(ZShapeType.Handle)
        {
            // position is set before RePosition so the override can place the handle for it.
            // RePosition is a virtual call made from a constructor, so it runs before the derived
            // class's constructor body.
            this.position = p;
            this.RePosition(s);		//操作対象アノテーションオフジェクトを再調整
        }
        /// <summary>
        /// アノテーションハンドルの選択位置判定
        /// </summary>
        /// <param name="x">判定対象X値</param>
        /// <param name="y">判定対象Y値</param>
        /// <returns>選択されたハンドルの位置</returns>
        public Position isOver(int x, int y)
        {
            // The hit box runs from (X, Y) to (X1, Y1) without normalization, so RePosition must
            // leave X1 >= X and Y1 >= Y; a negative width or height makes Contains return false.
            // Every test updates Selected, on a hit and on a miss.
            Rectangle r = new Rectangle(X, Y, X1 - X, Y1 - Y);
            if (r.Contains(x, y))
            {
                this.Selected = true;
                return this.position;
            }
            else
            {
                this.Selected = false;
                return Position.Unknown;
            }
        }
        /// <summary>
        /// 選択アノテーションハンドルのカーソル形状取得
        /// </summary>
        /// <returns>カーソル形状</returns>
        public Cursor GetMouseCursor()
        {
            // Any out-of-range value, such as an integer cast to Position, gets the default cursor
            // instead of an index error.
            if (((int)position < 0) || ((int)position > mouseCursor.Length - 1))
            {
                return Cursors.Default;
            }
            return mouseCursor[(int)this.position];
        }
        /// <summary>
        /// 選択アノテーションハンドルの選択判定
        /// </summary>
        /// <returns>選択アノテーションハンドルの選択判定結果</returns>
        public virtual bool IsSelected()
        {
            // Reflects the latest isOver result unless Selected has been set elsewhere since.
            return Selected;
        }
        /// <summary>
        /// 選択アノテーションハンドルのコピー、アノテーションハンドルではCopyは無し。
        /// </summary>
        /// <returns>なし</returns>
        public override ZShape Copy()
        {
            // Handles are never copied; callers receive null.
            return null;
        }
        /// <summary>
        /// 引数のアノテーションオブジェクトをこのアノテーションオブジェクトにコピーする処理本体、アノテーションハンドルでは無し。
        /// </summary>
        /// <param name="from">複製元アノテーションオブジェクト</param>
        /// <returns>なし</returns>
        protected override void CopyFromImpl(ZShape from)
        {

        }
        /// <summary>
        /// アノテーションハンドルの位置設定
        /// </summary>
        /// <returns>なし</returns>
        public abstract void RePosition(ZShape s);
    }


    /// <summary>
    /// Triangle annotation drawn inside its X..X1, Y..Y1 box, with the apex at top centre and the
    /// base along the bottom edge, turned about the box centre by rotation degrees. It can rotate
    /// and shows a border by default. fillType 0 draws only the outline, 1 a solid fill, and any
    /// other value a hatch fill.
    /// </summary>
    [Serializable()]
    public class ZTriangle : ZShape
    {

        public ZTriangle(int x, int y, int x1, int y1, float baseZoom, String pageAddr)
            : base(ZShapeType.Rectangle)
        {
            X = x;
            Y = y;
            X1 = x1;
            Y1 = y1;
            imageZoom100per = baseZoom;
            pageAddress = pageAddr;
            // Runs after the coordinates and zoom are set, so the base values become the absolute
            // ones times baseZoom and the start snapshot matches the initial box.
            this.BeforePointMoveResize();
            isRotate = true;
            rotation = 0;
            this.showBorder = true;
        }

        public override System.Drawing.RectangleF GetBounds(int dx, int dy, float zoom)
        {
            // Current bounds come from the live coordinates; GetStartBounds uses the pre-drag
            // snapshot through the same getBounds helper.
            return getBounds(dx, dy, zoom, X, Y, X1, Y1);
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, StartX, StartY, StartX1, StartY1);
        }

        private RectangleF getBounds(int dx, int dy, float zoom, int bX, int bY, int bX1, int bY1)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                // The box is normalized so the smaller values form the left and top, then shifted
                // by dx, dy and scaled by zoom.
                float dX = bX;
                float dY = bY;
                if (bX > bX1)
                {
                    dX = bX1;
                }
                if (bY > bY1)
                {
                    dY = bY1;
                }
                gp.AddRectangle(
                    new RectangleF(
                        (dX + dx) * zoom,
                        (dY + dy) * zoom,
                        Math.Abs(bX1 - bX) * zoom,
                        Math.Abs(bY1 - bY) * zoom));
                // A positive rotation adds the rotated box next to the unrotated one, so the
                // result covers both. A 100 by 50 box rotated 90 degrees about its centre gives
                // bounds of 100 by 100. A zero or negative rotation gives only the axis-aligned
                // box.
                if (this.rotation > 0)
                {
                    using (GraphicsPath newGp = new GraphicsPath())
                    using (Matrix m = new Matrix())
                    {
                        newGp.AddRectangle(
                            new RectangleF(
                                (dX + dx) * zoom,
                                (dY + dy) * zoom,
                                Math.Abs(bX1 - bX) * zoom,
                                Math.Abs(bY1 - bY) * zoom));
                        // The pivot uses integer halves of the unnormalized width and height
                        // before the offset and zoom are applied, the same centre Draw uses.
                        m.RotateAt(
                            this.rotation,
                            new PointF(
                                (bX + dx + (bX1 - bX) / 2) * zoom,
                                (bY + dy + (bY1 - bY) / 2) * zoom));
                        newGp.Transform(m);
                        gp.AddPath(newGp, false);
                    }
                }

                return gp.GetBounds();
            }
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            // A hidden shape draws nothing, not even its selection frame.
            if (this.Visible == false)
            {
                return;
            }
            // Pen width follows zoom, with the 0.1 floor from ScaledPenWidth.
            using (Pen p = new Pen(this.penColor, ScaledPenWidth(zoom)))
            {
                p.DashStyle = this.penDashStyle;
                // A selected shape gets a dashed frame around its unrotated box in the selection
                // colour and width. Its own line is then drawn with alpha 120 and one unit wider.
                if (Selected)
                {
                    using (Pen p2 = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
                    {
                        p2.DashStyle = DashStyle.Dash;
                        g.DrawRectangle(p2, (X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom);
                    }
                    p.Color = Trasparency(p.Color, 120);
                    p.Width += 1;
                }
                using (GraphicsPath shapePath = new GraphicsPath())
                {
                    // Apex at top centre, then the bottom-left and bottom-right corners, each
                    // offset by dx, dy and scaled by zoom; the rotation pivot below uses the same
                    // integer centre.
                    PointF[] pts = new PointF[3];
                    pts[0].X = (X + dx + (X1 - X) / 2) * zoom;
                    pts[0].Y = (Y + dy) * zoom;
                    pts[1].X = (X + dx) * zoom;
                    pts[1].Y = (Y1 + dy) * zoom;
                    pts[2].X = (X1 + dx) * zoom;
                    pts[2].Y = (Y1 + dy) * zoom;
                    shapePath.AddPolygon(pts);
                    using (Matrix m = new Matrix())
                    {
                        m.RotateAt(
                            this.rotation,
                            new PointF(
                                (X + dx + (X1 - X) / 2) * zoom,
                                (Y + dy + (Y1 - Y) / 2) * zoom));
                        shapePath.Transform(m);
                    }
                    // Outline-only shapes always draw the border whatever showBorder says. Filled
                    // shapes paint the fill first and then draw the border on top when showBorder
                    // is set.
                    if (fillType == 0)
                    {
                        g.DrawPath(p, shapePath);
                    }
                    else if (fillType == 1)
                    {
                        using (Brush blush = GetFillBrush())
                        {
                            g.FillPath(blush, shapePath);
                            if (showBorder)
                            {
                                g.DrawPath(p, shapePath);
                            }
                        }
                    }
                    else
                    {
                        // Any fillType other than 0 or 1 uses the hatch brush built from
                        // fillHatchStyle.
                        using (HatchBrush blush = getFillHatchBrush())
                        {
                            g.FillPath(blush, shapePath);
                            if (showBorder)
                            {
                                g.DrawPath(p, shapePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws in display-base coordinates: the points come straight from baseX..baseY1 with no
        /// dx, dy offset or zoom multiplication, the pen width scales by penZoom, and no selection
        /// frame is drawn.
        /// </summary>
        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            using (Pen p = new Pen(this.penColor, ScaledPenWidth(penZoom)))
            {
                p.DashStyle = this.penDashStyle;
                using (GraphicsPath shapePath = new GraphicsPath())
                {
                    PointF[] pts = new PointF[3];
                    // Same triangle layout as Draw, but the halving is done in float, so an odd
                    // base width puts the apex exactly at the midpoint.
                    pts[0].X = baseX + ((baseX1 - baseX) / 2);
                    pts[0].Y = baseY;
                    pts[1].X = baseX;
                    pts[1].Y = baseY1;
                    pts[2].X = baseX1;
                    pts[2].Y = baseY1;
                    shapePath.AddPolygon(pts);
                    using (Matrix m = new Matrix())
                    {
                        m.RotateAt(
                            this.rotation,
                            new PointF(
                                baseX + (baseX1 - baseX) / 2,
                                baseY + (baseY1 - baseY) / 2));
                        shapePath.Transform(m);
                    }
                    // Fill and border rules are the same as in Draw.
                    if (fillType == 0)
                    {
                        g.DrawPath(p, shapePath);
                    }
                    else if (fillType == 1)
                    {
                        using (Brush blush = GetFillBrush())
                        {
                            g.FillPath(blush, shapePath);
                            if (showBorder)
                            {
                                g.DrawPath(p, shapePath);
                            }
                        }
                    }
                    else
                    {
                        using (HatchBrush blush = getFillHatchBrush())
                        {
                            g.FillPath(blush, shapePath);
                            if (showBorder)
                            {
                                g.DrawPath(p, shapePath);
                            }
                        }
                    }
                }
            }
        }
        public override ZShape Copy()
        {
            // The copy is built through the constructor, so its base and start values are
            // recomputed from the current coordinates and zoom; style and rotation are then set by
            // the initializer. guid is copied too, so the copy carries the same identifier as the
            // source.
            return new ZTriangle(X, Y, X1, Y1, imageZoom100per, pageAddress)
            {
                ipAddress = this.ipAddress,
                insertDate = this.insertDate,
                guid = this.guid,
                penColor = this.penColor,
                penWidth = this.penWidth,
                penDashStyle = this.penDashStyle,
                fillColor = this.fillColor,
                fillType = this.fillType,
                fillHatchStyle = this.fillHatchStyle,
                hatchTransparency = this.hatchTransparency,
                isLineObj = this.isLineObj,
                rotation = this.rotation,
                showBorder = this.showBorder,
                penID = this.penID

            };
        }
        /// <summary>
        /// ZTriangle declares no fields of its own, so nothing is left to copy beyond what CopyFrom
        /// already does.
        /// </summary>
        protected override void CopyFromImpl(ZShape from)
        {

        }
    }
    /// <summary>
    /// アノテーションハンドルのリストクラス
    /// </summary>
    [Serializable()]
    public abstract class ZShapeHandles : ZShape
    {
        /// <summary>
        /// アノテーションハンドルのリスト
        /// </summary>
        protected List<ZHandle> handles = new List<ZHandle>();

        /// <summary>
        /// ZShapeHandlesコンストラクタ
        /// </summary>
        /// <param name="s">ハンドルリストを操作するアノテーションオブジェクト</param>
        /// <returns>なし</returns>
        public ZShapeHandles(ZShape s)
            : base(ZShapeType.Handle)
        {
            // Takes a one-time copy of the target's box, line flag and rotation; later changes to
            // the target do not reach this object on their own.
            X = s.X;
            Y = s.Y;
            X1 = s.X1;
            Y1 = s.Y1;
            Selected = false;
            isLineObj = s.isLineObj;
            isRotate = s.isRotate;
            // GetRotation gives 0 for a target that cannot rotate.
            rotation = s.GetRotation();
            // The handles list is still empty here, because derived constructor bodies have not
            // run and field initializers cannot add to it, so only this object's own values are
            // snapshot.
            BeforePointMoveResize();
        }
        /// <summary>
        /// アノテーションオブジェクトの絶対X、Y、X1、Y1値を保存するメソッド（アノテーションオブジェクトを移動、リサイズする前に呼出）
        /// </summary>
        /// <returns>なし</returns>
        public override void BeforePointMoveResize()
        {
            // Snapshots this object first and then each handle, so later moves and resizes on each
            // of them start from matching values.
            base.BeforePointMoveResize();
            foreach (ZHandle h in handles)
            {
                h.BeforePointMoveResize();
            }
        }
        /// <summary>
        /// アノテーションオブジェクトの回転
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <returns>なし</returns>
        public override void Rotate(float x, float y)
        {
            base.Rotate(x, y);
            foreach (ZHandle h in handles)
            {
                // Each handle is placed again from this object's new state; Move, ResizeLine,
                // setSize and Adjust follow the same pattern after changing the box.
                h.RePosition(this);
            }
        }
        /// <summary>
        /// アノテーションオブジェクトの移動
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <returns>なし</returns>
        public override void Move(int x, int y)
        {
            // Handles are not moved with their own Move; RePosition derives their places from the
            // moved box.
            base.Move(x, y);
            foreach (ZHandle h in handles)
            {
                h.RePosition(this);
            }
        }
        /// <summary>
        /// アノテーションオブジェクトの選択判定
        /// </summary>
        /// <param name="x">判定対象X値</param>
        /// <param name="y">判定対象Y値</param>
        /// <param name="cur">カーソル形状</param>
        /// <returns>選択された位置</returns>
        public ZHandle.Position isOver(int x, int y, ref Cursor cur)      //ハンドルが選択された位置を返す
        {
            ZHandle.Position pos;
            // Handles are tested in list order and the first hit wins, so where handles overlap
            // the earlier one takes precedence. Each isOver call also sets that handle's Selected
            // flag, and the loop stops at the first hit, so later handles keep their previous
            // flag.
            foreach (ZHandle h in handles)
            {
                pos = h.isOver(x, y);
                if (pos != ZHandle.Position.Unknown)
                {
                    cur = h.GetMouseCursor();
                    return pos;
                }
            }
            // With no handle hit, a point on the shape body returns C with the hand cursor, the
            // same cursor the C entry of the handle table uses; anything else returns Unknown with
            // the default cursor. cur is assigned on every path.
            if (this.Contains(x, y))
            {
                cur = Cursors.Hand;
                return ZHandle.Position.C;
            }
            else
            {
                cur = Cursors.Default;
                return ZHandle.Position.Unknown;
            }
        }
        /// <summary>
        /// アノテーションオブジェクトのリサイズ
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <param name="pos">アノテーションオブジェクトのリサイズ調整ハンドルの位置</param>
        /// <returns>なし</returns>
        public override void ResizeLine(int x, int y, ZHandle.Position pos)
        {
            // Applies the base line-end rules, including the MIN_SIZE refusal, then places the
            // handles again.
            base.ResizeLine(x, y, pos);
            foreach (ZHandle h in handles)
            {
                h.RePosition(this);
            }
        }
        /// <summary>
        /// アノテーションオブジェクトのサイズ設定
        /// </summary>
        /// <param name="x">対象X値</param>
        /// <param name="y">対象Y値</param>
        /// <param name="x1">対象X1値</param>
        /// <param name="y1">対象Y1値</param>
        /// <returns>なし</returns>
        public void setSize(int x, int y, int x1, int y1)
        {
            // Sets the box directly without touching the start snapshot, so a later Move still
            // starts from the values recorded by the last BeforePointMoveResize.
            X = x;
            X1 = x1;
            Y = y;
            Y1 = y1;
            foreach (ZHandle h in handles)
            {
                h.RePosition(this);
            }
        }
        /// <summary>
        /// アノテーションオブジェクトの拡大、縮小
        /// </summary>
        /// <param name="zoomX">X方向倍率</param>
        /// <param name="zoomY">Y方向倍率</param>
        /// <param name="pos">アノテーションオブジェクトのリサイズ調整ハンドルの位置</param>
        /// <returns>なし</returns>
        public override void Adjust(float zoomX, float zoomY, ZHandle.Position pos)
        {
            // Scaling about the origin comes from the base Adjust; the handles are then placed
            // from the scaled box.
            base.Adjust(zoomX, zoomY, pos);
            foreach (ZHandle h in handles)
            {
                h.RePosition(this);
            }
        }
        /// <summary>
        /// アノテーションオブジェクトの図形を描画するメソッド
        /// </summary>
        /// <param name="g">描画キャンパス</param>
        /// <param name="dx">描画X値</param>
        /// <param name="dy">描画Y値</param>
        /// <param name="zoom">描画倍率</param>
        /// <returns>なし</returns>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            // Only the handles are drawn; nothing is drawn for this object's own box.
            foreach (ZHandle h in handles)        //指定されたハンドルがあるなら、ハンドルを描画する
            {
                h.Draw(g, dx, dy, zoom);
            }
        }
        /// <summary>
        /// 指定されたアノテーションオブジェクトのコピー、アノテーションオブジェクトのProperty継承から呼ばれるアノテーションオブジェクトクラスではCopyは無し。
        /// </summary>
        /// <returns>なし</returns>
        public override ZShape Copy()
        {
            // Handle sets are never copied, so Select stores null as their undo snapshot.
            return null;
        }
        /// <summary>
        /// 引数のアノテーションオブジェクトをこのアノテーションオブジェクトにコピーする処理本体、アノテーションオブジェクトクラスでは無し。
        /// </summary>
        /// <param name="from">複製元アノテーションオブジェクト</param>
        /// <returns>なし</returns>
        protected override void CopyFromImpl(ZShape from)
        {
        }
    }
}

/*
 * Presentation-mode pen state that keeps a flag saying whether the selected canvas fits entirely
 * inside the view, and uses that flag to choose between page actions and drag-scrolling. Setting
 * CanvasView subscribes to view resize, page change and selected-canvas resize, and each of these
 * recomputes the flag. MouseMove also recomputes it and picks the cursor. MouseUp reads it: a left
 * release on a fitting page leaves Prese mode or turns the page, and on a larger page it scrolls
 * by the drag distance. CanvasView must be set before any mouse call, because every method
 * dereferences it.
 */
namespace calrivex.OpenSTAGEAppPreseControl {
	using System.Drawing;
	using System.Windows.Forms;
	using calrivex.OpenSTAGE.Common;

	public class ZCanvasStatePrese : ZCanvasState {
		#region フィールド==============================================


		#endregion ==============================================フィールド
		#region プロパティ==============================================
		private CanvasView canvasView;

		/// <summary>
		/// コンテナの関係を定義して、画面の変更を検知したりするイベントの登録
		/// </summary>
		public CanvasView CanvasView {
			get {
				return this.canvasView;
			}
			// Each assignment adds the handlers again. The canvas Resize handler is bound only to
			// the canvas selected at this moment, so later page switches are covered by
			// PageChanged instead.
			set {
				canvasView = value;
				canvasView.Resize += this.canvasView_Resize;
				canvasView.PageChanged += this.canvasView_PageChanged;
				this.canvasView.GetSelectedCanvas().Resize += this.CanvasViewStatePreseCursor_Resize;
				// Computes the flag at once, so it is valid before any resize or page event fires.
				this.setIsCanvasConatain();
			}
		}
		/// <summary>
		/// Both client rectangles start at (0,0), so this is in effect a size test: a 800x600
		/// canvas in a 1024x768 view gives true, and a 1200x600 canvas gives false.
		/// </summary>
		private bool IsCanvasConatain;
		/// <summary>
		/// IsCanvasConatainのgetメソッド。表示してるかどうかのgetメソッド
		/// </summary>
		/// <returns>IsCanvasConatainの値</returns>
		public bool getIsCanvasConatain() {
			return IsCanvasConatain;
		}
		#endregion ==============================================プロパティ
		#region コンストラクタ==================================================

		public ZCanvasStatePrese(int w, int h)
			: base(w, h) {
		}

		#endregion =====================================================コンストラクタ
		#region メソッド==============================================

		/// <summary>
		/// マウス移動時に表示するカーソルを返す
		/// </summary>
		/// <param name="mouse">使われてるマウスボタン</param>
		/// <param name="controller"></param>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <returns></returns>
		public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y) {
			this.mouseButton = mouse;
			//IsCanvasConatainを使用するたびに更新。
			this.setIsCanvasConatain();
			// The hand cursor signals that the page is larger than the view and a drag will scroll
			// it.
			if (this.IsCanvasConatain) {
				return ZCanvasProperties.preseCorsor;
			} else {
				return Cursors.Hand;
			}
		}
		/// <summary>
		///プレゼンテーションモードか画面のドラッグか描画かを分ける関数
		/// </summary>
		/// <param name="mouse">使われてるマウスボタン</param>
		/// <param name="controller"></param>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <returns>常にtrue</returns>
		public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y) {
			//筆圧のないストローク
			if (this.Pen == null) { return true; }

			mouseButton = mouse;
			this.isDrawn = true;

			if (this.mouseButton == MouseButtons.Left) {
				// Uses the flag as last refreshed by MouseMove or an event; it is not recomputed
				// here.
				if (this.IsCanvasConatain) {
					// In Prese mode the first click only leaves the mode; in any other mode a
					// click advances the page.
					if (canvasView.Mode == CanvasView.MODE.Prese) {
						canvasView.Mode = CanvasView.MODE.None;

						return true;
					} else {
						canvasView.NextPage();
					}
				} else {
					// Brings the release point back to unzoomed coordinates so it matches
					// startX/startY; the compound division truncates to int.
					x /= ZCanvasProperties.strokeZoom;
					y /= ZCanvasProperties.strokeZoom;
					// The AutoScrollPosition getter returns negated offsets while the setter takes
					// positive ones, hence the minus signs. For example, scrolled 100, drag start
					// 300 and release 250 gives 100 + 300 - 250 = 150, so the content follows the
					// pen.
					canvasView.CanvasPanel.AutoScrollPosition = new Point(
					  -this.canvasView.CanvasPanel.AutoScrollPosition.X + this.startX - x,
					  -this.canvasView.CanvasPanel.AutoScrollPosition.Y + this.startY - y
					  );
					// Stores the position on the selected canvas so that each page keeps its own
					// scroll offset.
					this.canvasView.CanvasList[this.canvasView.SelectedCanvasIndex].CurrentScrollPoint = this.canvasView.CanvasPanel.AutoScrollPosition;
				}
			}

			return true;
		}
		/// <summary>
		/// Drawメソッド
		/// </summary>
		/// <param name="g">graphics</param>
		/// <param name="zoom">コントローラの比率</param>
		public override void Draw(Graphics g, float zoom) {
		}
		/// <summary>
		/// The copy shares the same view but skips the setter, so it subscribes to no events and
		/// its flag changes only through its own MouseMove.
		/// </summary>
		public override ZCanvasState Copy() {
			ZCanvasStatePrese state = new ZCanvasStatePrese(canvasWidth, canvasHeight);
			state.canvasView = this.canvasView;
			state.IsCanvasConatain = this.IsCanvasConatain;

			return state;
		}
		#endregion ==============================================メソッド
		#region イベントハンドラ==============================================

		/// <summary>
		/// CanvasViewStatePreseCursorのリサイズ
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void CanvasViewStatePreseCursor_Resize(object sender, System.EventArgs e) {
			// Same containment test as setIsCanvasConatain, run when the selected canvas changes
			// size.
			Rectangle nowState = this.canvasView.GetSelectedCanvas().ClientRectangle;
			if (this.canvasView.ClientRectangle.Contains(nowState)) {
				this.IsCanvasConatain = true;
			} else {
				this.IsCanvasConatain = false;
			}

		}

		private void canvasView_PageChanged() {
			// A new page may have a different size, so the flag is re-evaluated.
			Rectangle nowState = this.canvasView.GetSelectedCanvas().ClientRectangle;
			if (this.canvasView.ClientRectangle.Contains(nowState)) {
				this.IsCanvasConatain = true;
			} else {
				this.IsCanvasConatain = false;
			}
		}

		private void canvasView_Resize(object sender, System.EventArgs e) {
			// Shrinking or growing the view can change whether the page fits.
			Rectangle nowState = this.canvasView.GetSelectedCanvas().ClientRectangle;
			if (this.canvasView.ClientRectangle.Contains(nowState)) {
				this.IsCanvasConatain = true;
			} else {
				this.IsCanvasConatain = false;
			}
		}

		private void setIsCanvasConatain() {
			Rectangle nowState = this.canvasView.GetSelectedCanvas().ClientRectangle;
			this.IsCanvasConatain = this.canvasView.ClientRectangle.Contains(nowState);
		}
		#endregion ==============================================イベントハンドラ
	}
}

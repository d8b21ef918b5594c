/*
 * Full-screen top-most guide of the four-corner calibration: it covers the screen being calibrated
 * and shows one target at a time (top left, bottom left, top right, bottom right). The targets sit
 * at 7.5 % / 92.5 % of the screen, the points that Calibration.PrepareCalibration stretches by
 * 1/0.85 from the centre to the screen's corners.
 */
using System.Drawing;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Core.Properties;

namespace calrivex.OpenSTAGE.Core {
	public class MouseGuideForm : Form {
		private const float NEAR = 0.075f, FAR = 0.925f;
		private PointF _target;
		private Image _image;

		public MouseGuideForm() {
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			BackColor = Color.White;
			DoubleBuffered = true;
		}

		/// <summary>
		/// Hides the guide; the window handle is created first, because later calls come through
		/// Invoke from the pen threads.
		/// </summary>
		public void HideWindow() {
			EnsureHandle();
			Hide();
		}

		private void EnsureHandle() {
			if (!IsHandleCreated) CreateHandle();
		}

		public void setScreenBounds(Rectangle bounds) {
			EnsureHandle();
			Invoke((MethodInvoker)delegate { Bounds = bounds; });
		}

		public void ShowTopLeft() { ShowTarget(NEAR, NEAR, Resources.TopLeft); }
		public void ShowBottomLeft() { ShowTarget(NEAR, FAR, Resources.BottomLeft); }
		public void ShowTopRight() { ShowTarget(FAR, NEAR, Resources.TopRight); }
		public void ShowBottomRight() { ShowTarget(FAR, FAR, Resources.BottomRight); }

		private void ShowTarget(float x, float y, Image image) {
			_target = new PointF(x, y);
			_image = image;
			Show();
			TopMost = true;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Point p = new Point((int)(ClientSize.Width * _target.X), (int)(ClientSize.Height * _target.Y));
			if (_image != null) e.Graphics.DrawImage(_image, p.X - _image.Width / 2, p.Y - _image.Height / 2);
			e.Graphics.DrawLine(Pens.Red, p.X - 20, p.Y, p.X + 20, p.Y);
			e.Graphics.DrawLine(Pens.Red, p.X, p.Y - 20, p.X, p.Y + 20);
		}
	}
}

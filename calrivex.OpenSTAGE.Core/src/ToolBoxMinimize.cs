/*
 * The icon window that stands in for the toolbar in icon mode: a small borderless top-most window
 * showing the selected application's (or the mouse mode's) icon. It can be dragged; a click
 * without a drag hides it and raises toolBoxVisible, so the toolbar comes back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Core.Properties;

namespace calrivex.OpenSTAGE.Core {
	public class ToolBoxMinimize : Form {
		public event EventHandler toolBoxVisible;

		private Point _mousePoint = Point.Empty;
		private bool _dragged;

		public ToolBoxMinimize() {
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			BackColor = Color.FromArgb(64, 64, 64);
			BackgroundImageLayout = ImageLayout.Center;
			ClientSize = new Size(44, 44);
			ShowInTaskbar = true;
			TopMost = true;
			Text = "OpenSTAGE";
			BackgroundImage = Resources.show_toolbar;
		}

		/// <summary>
		/// Mono recreates the window when ShowInTaskbar changes and creates it visible even while the
		/// form is hidden: a hidden form's window is created unmapped.
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				if (!Visible) cp.Style &= ~0x10000000; // WS_VISIBLE
				return cp;
			}
		}

		public void setImage(string path) {
			if (!string.IsNullOrEmpty(path) && File.Exists(path)) {
				setImage(new Bitmap(path));
			}
		}

		public void setImage(Image image) {
			BackgroundImage = image;
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left) {
				_mousePoint = e.Location;
				_dragged = false;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && !_mousePoint.IsEmpty && e.Location != _mousePoint) {
				Left += e.X - _mousePoint.X;
				Top += e.Y - _mousePoint.Y;
				_dragged = true;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			bool click = !_mousePoint.IsEmpty && !_dragged;
			_mousePoint = Point.Empty;
			if (click) {
				Visible = false;
				if (toolBoxVisible != null) toolBoxVisible(this, EventArgs.Empty);
			}
		}
	}
}

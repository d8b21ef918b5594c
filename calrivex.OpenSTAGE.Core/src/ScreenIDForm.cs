/*
 * Shows the letter of the screen being calibrated (A, B, ...) in the middle of that screen.
 */
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Core {
	public class ScreenIDForm : Form {
		private Label _label = new Label();

		public ScreenIDForm() {
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			BackColor = Color.SteelBlue;
			Size = new Size(160, 160);
			_label.Dock = DockStyle.Fill;
			_label.ForeColor = Color.White;
			_label.TextAlign = ContentAlignment.MiddleCenter;
			_label.Font = new Font(FontFamily.GenericSansSerif, 72f, FontStyle.Bold);
			Controls.Add(_label);
		}

		/// <summary>
		/// Centres this window on the given screen bounds.
		/// </summary>
		public void setBounds(Rectangle screen) {
			Location = new Point(screen.Left + (screen.Width - Width) / 2, screen.Top + (screen.Height - Height) / 2);
		}

		public void ShowScreenID(string id) {
			_label.Text = id;
			Show();
			TopMost = true;
		}

		public void HideWindow() {
			Hide();
		}
	}
}

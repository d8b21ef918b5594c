/*
 * Version box of the tray menu: the product name and the core assembly's version.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGE.Core {
	public class VersionForm : Form {
		public VersionForm() {
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(260, 90);
			Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_VERSIONINFO);
			Label label = new Label();
			label.SetBounds(12, 12, 236, 36);
			label.Text = CommonProperties.APPNAME + " " + Assembly.GetExecutingAssembly().GetName().Version;
			Button ok = new Button();
			ok.SetBounds(173, 56, 75, 24);
			ok.Text = "OK";
			ok.Click += delegate { Close(); };
			Controls.Add(label);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}

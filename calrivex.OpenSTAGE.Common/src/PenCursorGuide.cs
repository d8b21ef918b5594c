/*
 * The "right click" guide: a small borderless, topmost label that appears beside the pen while a
 * long press is turned into a right click, follows it, and hides on pen-up. One instance per
 * process; its methods run on the UI thread (callers use Invoke).
 */
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Common
{
    public class PenCursorGuide : Form
    {
        /// <summary>ペン位置からのずれ</summary>
        private const int OFFSET = 16;
        private static PenCursorGuide instance;
        private Label labelGuide;

        public static PenCursorGuide GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new PenCursorGuide();
            }
            return instance;
        }

        private PenCursorGuide()
        {
            this.labelGuide = new Label();
            this.labelGuide.AutoSize = true;
            this.labelGuide.BackColor = Color.LightYellow;
            this.labelGuide.BorderStyle = BorderStyle.FixedSingle;
            this.labelGuide.Location = new Point(0, 0);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.labelGuide);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
        }

        /// <summary>表示してもペンの下のウィンドウからフォーカスを奪いません。</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>ガイドの文字列を設定します。</summary>
        public void Initialize(string rightClickText)
        {
            this.labelGuide.Text = rightClickText;
        }

        /// <summary>ペン位置にガイドを表示します。</summary>
        public void ActiveGuide(int x, int y)
        {
            MoveGuide(x, y);
            this.Show();
        }

        /// <summary>ガイドをペン位置へ移動します。</summary>
        public void MoveGuide(int x, int y)
        {
            this.Location = new Point(x + OFFSET, y + OFFSET);
        }

        public void HideGuide()
        {
            this.Hide();
        }
    }
}

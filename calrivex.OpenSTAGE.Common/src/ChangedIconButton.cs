/*
 * A toolbar button that shows one of three icons as its background image: EnabledIcon, DisabledIcon
 * while BtnEnabled is false, and SelectedIcon while the button is highlighted (its BackColor is
 * CommonProperties.btnBGColorSelect). Setting plain Enabled does not change the icon.
 */
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Common
{
    public class ChangedIconButton : Button
    {
        public Image EnabledIcon { get; set; }
        public Image DisabledIcon { get; set; }
        public Image SelectedIcon { get; set; }

        /// <summary>
        /// 使用可否を設定し、アイコンを切り替えます。
        /// </summary>
        public bool BtnEnabled
        {
            set
            {
                this.Enabled = value;
                ChangeIcon(value ? CurrentIcon() : DisabledIcon);
            }
        }

        protected override void OnBackColorChanged(System.EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (this.Enabled)
            {
                ChangeIcon(CurrentIcon());
            }
        }

        private Image CurrentIcon()
        {
            return (this.BackColor == CommonProperties.btnBGColorSelect && SelectedIcon != null) ? SelectedIcon : EnabledIcon;
        }

        private void ChangeIcon(Image icon)
        {
            if (icon != null)
            {
                this.BackgroundImage = icon;
            }
        }
    }
}

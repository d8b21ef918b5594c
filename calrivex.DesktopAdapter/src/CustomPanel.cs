/*
 * Returns the current scroll position on child activation, so focusing a canvas never moves the
 * view.
 */
using System.Windows.Forms;
using System.Drawing;

namespace calrivex.DesktopAdapter
{
	public class CustomPanel : Panel
	{
		/// <summary>
		/// 스크롤 목록 이벤트를 중복 되지 않게 제한
		/// </summary>
		protected override Point ScrollToControl(Control activeControl)
		{
			return this.AutoScrollPosition;
		}
	}
}

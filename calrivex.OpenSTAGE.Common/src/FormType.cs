/*
 * Layout calculator of the toolbars (not a form). A toolbar has a title strip (the splitter
 * distance), large 40-pixel buttons and small 18-pixel buttons, each with a margin. It is laid out
 * tall (the default: two columns of large buttons, the small ones below) or wide (one row with the
 * small buttons in a 2x2 block beside it, or two top-down rows). getNextformType_2pattern toggles
 * between the tall and the one-row layout, and getFormLocation keeps a toolbar inside the working
 * area of its screen. Each program names the layouts its own way; the names are aliases.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Common
{
    public class FormType
    {
        /// <summary>
        /// ツールバーの形態
        /// </summary>
        public enum ControlType
        {
            /// <summary>縦長（標準）</summary>
            Horizontal_1_2pattern = 0,
            /// <summary>横長1列、小ボタンは右側（コア／デスクトップ／プレゼンでの名前）</summary>
            Vertical1_2pattern = 1,
            Horizontal1Area2Area = 1,
            horizontal2col = 1,
            /// <summary>横長2段、上から下へ配置</summary>
            Vertical2_3pattern = 2,
            Horizontal2Area2Area = 2,
            horizontal1col = 2,
        }

        private const int BUTTON_SIZE = 40;
        private const int SMALL_BUTTON_SIZE = 18;

        private int _splitterDistance;
        private int _buttonCount;
        private int _margin;

        public ControlType CurrentControlType { get; set; }

        public int SplitterDistance
        {
            get { return _splitterDistance; }
        }

        public FormType(int splitterDistance, int largeButtonCount, int margin)
        {
            _splitterDistance = splitterDistance;
            _buttonCount = largeButtonCount;
            _margin = margin;
            CurrentControlType = ControlType.Horizontal_1_2pattern;
        }

        /// <summary>
        /// 形態ごとのフォームサイズ
        /// </summary>
        public Size getFormSize(ControlType ct)
        {
            int cell = BUTTON_SIZE + _margin;
            int smallBlock = 2 * (SMALL_BUTTON_SIZE + _margin);
            switch (ct)
            {
                case ControlType.Vertical1_2pattern:
                    return new Size(_splitterDistance + (_buttonCount + 1) * cell + smallBlock, cell + _margin);
                case ControlType.Vertical2_3pattern:
                    return new Size(_splitterDistance + ((_buttonCount + 1) / 2 + 1) * cell + smallBlock, 2 * cell + _margin);
                default:
                    int rows = (_buttonCount + 1) / 2;
                    return new Size(2 * cell + _margin / 2, _splitterDistance + rows * cell + SMALL_BUTTON_SIZE + 2 * _margin);
            }
        }

        /// <summary>
        /// 保存位置と新しいサイズから、作業領域に収まる位置を求めます。
        /// </summary>
        public Point getFormLocation(Rectangle savedLocationAndNewSize)
        {
            Rectangle area = Screen.GetWorkingArea(savedLocationAndNewSize);
            int x = Math.Max(area.Left, Math.Min(savedLocationAndNewSize.X, area.Right - savedLocationAndNewSize.Width));
            int y = Math.Max(area.Top, Math.Min(savedLocationAndNewSize.Y, area.Bottom - savedLocationAndNewSize.Height));
            return new Point(x, y);
        }

        /// <summary>
        /// 縦長と横長1列を切り替え、次の形態を返します。
        /// </summary>
        public ControlType getNextformType_2pattern()
        {
            CurrentControlType = (CurrentControlType == ControlType.Horizontal_1_2pattern) ? ControlType.Vertical1_2pattern : ControlType.Horizontal_1_2pattern;
            return CurrentControlType;
        }
    }
}

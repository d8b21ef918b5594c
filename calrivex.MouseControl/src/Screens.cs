using System;
using System.Drawing;
using calrivex.PADAreaManage;

namespace calrivex.MouseControl
{
    /// <summary>
    /// OS mouse emulation for pen strokes on the screen area of a paper sheet: the user area
    /// named SCREEN_AREA of the base PAD file stands for ScreenBounds. On a page that is not on
    /// the PAD file the pen point is a screen point and only moves the cursor. A stroke that moves is a
    /// left drag, a tap is a left click, and a pen that stays within RightClickAcceptableLength
    /// for RightClickInterVal milliseconds makes a right click at pen-up. The RButton handlers
    /// get the screen Point as sender (RButtonUp gets null).
    /// </summary>
    public class Screens
    {
        /// <summary>Name of the user area that stands for the screen</summary>
        public const string SCREEN_AREA = "screen";

        public EventHandler RButtonDown;
        public EventHandler RButtonMove;
        public EventHandler RButtonUp;

        /// <summary>User areas of the base PAD file</summary>
        public UserAreaManager UserAreaInfo { get; set; }

        /// <summary>Screen the screen area maps to</summary>
        public Rectangle ScreenBounds { get; set; }

        public MouseModes ButtonMode { get; set; }

        /// <summary>Milliseconds a still pen needs for a right click</summary>
        public int RightClickInterVal { get; set; }

        /// <summary>Screen pixels a pen may move and still make a right click</summary>
        public int RightClickAcceptableLength { get; set; }

        /// <summary>A stroke is going on</summary>
        private bool _isDown;
        private bool _isLeftDown;
        private bool _isRightClick;
        private Point _downPoint;
        private Point _lastPoint;
        private int _downTick;

        /// <summary>
        /// One pen point of a stroke (or a hover) on the screen area.
        /// </summary>
        /// <param name="activeSettings">active operate settings</param>
        /// <param name="page">page address</param>
        /// <param name="x">pen X (DP coordinates)</param>
        /// <param name="y">pen Y (DP coordinates)</param>
        /// <param name="hover">only move the cursor</param>
        public void DoScreenArea(AppConfig.OperateSettingFileInfo activeSettings, string page, int x, int y, bool hover)
        {
            if (UserAreaInfo == null || UserAreaInfo.GetUserAreas(page).Length == 0)
            {
                // A page that is not on the PAD file (a projector sheet) gives screen points, and
                // its buttons are left to the caller.
                EmulationCtrl.MouseMove(x, y);
                return;
            }
            UserArea screen = null;
            foreach (UserArea area in UserAreaInfo.CheckUserAreas(page, x, y))
            {
                if (area.name == SCREEN_AREA)
                {
                    screen = area;
                }
            }
            if (screen == null)
            {
                return;
            }
            // CheckUserAreas compares x / 8 with the corrected area bounds.
            Point pt = new Point(
                ScreenBounds.Left + (int)((x / 8 - screen.correct_left) * ScreenBounds.Width / screen.width),
                ScreenBounds.Top + (int)((y / 8 - screen.correct_top) * ScreenBounds.Height / screen.height));

            if (hover)
            {
                EmulationCtrl.MouseMove(pt.X, pt.Y);
                return;
            }
            _lastPoint = pt;
            if (!_isDown)
            {
                _isDown = true;
                _isLeftDown = false;
                _isRightClick = false;
                _downPoint = pt;
                _downTick = Environment.TickCount;
                EmulationCtrl.MouseMove(pt.X, pt.Y);
                return;
            }
            if (_isRightClick)
            {
                if (RButtonMove != null)
                {
                    RButtonMove(pt, EventArgs.Empty);
                }
                return;
            }
            if (_isLeftDown)
            {
                EmulationCtrl.MouseMove(pt.X, pt.Y);
                return;
            }
            double length = Math.Sqrt(Math.Pow(pt.X - _downPoint.X, 2) + Math.Pow(pt.Y - _downPoint.Y, 2));
            if (length > RightClickAcceptableLength)
            {
                _isLeftDown = true;
                EmulationCtrl.LButtonDown(_downPoint.X, _downPoint.Y);
                EmulationCtrl.MouseMove(pt.X, pt.Y);
            }
            else if (Environment.TickCount - _downTick >= RightClickInterVal)
            {
                _isRightClick = true;
                if (RButtonDown != null)
                {
                    RButtonDown(pt, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Pen-up: releases the button pressed through DoScreenArea, clicks after a tap, or makes
        /// the right click.
        /// </summary>
        public void MouseUp()
        {
            if (!_isDown)
            {
                return;
            }
            _isDown = false;
            if (_isRightClick)
            {
                EmulationCtrl.RButtonDown(_downPoint.X, _downPoint.Y);
                EmulationCtrl.RButtonUp(_downPoint.X, _downPoint.Y);
                if (RButtonUp != null)
                {
                    RButtonUp(null, EventArgs.Empty);
                }
            }
            else if (_isLeftDown)
            {
                EmulationCtrl.LButtonUp(_lastPoint.X, _lastPoint.Y);
            }
            else
            {
                EmulationCtrl.LButtonDown(_downPoint.X, _downPoint.Y);
                EmulationCtrl.LButtonUp(_downPoint.X, _downPoint.Y);
            }
        }
    }
}

/*
 * State of one pen's projector stroke: how it is handled (OS mouse from outside or inside the
 * toolbar, or remote to the application) and its OS mouse buttons. On a projector page the pen
 * point is a screen point that only moves the cursor (Screens.DoScreenArea), so the buttons are
 * pressed here: a pen that moves more than RightClickAcceptableLength pixels from its down point
 * is a left drag, a pen that stays within it for RightClickInterVal milliseconds is a right click
 * (RButtonDown with the screen point as sender, RButtonMove on later moves, and at pen-up the
 * right click and RButtonUp with a null sender), and any other stroke is a left click at pen-up.
 */
using System;
using System.Drawing;
using calrivex.MouseControl;

namespace calrivex.OpenSTAGE.Core {
	public class PenMode {
		public enum MODE { OSMOUSE_OUTSIDE, OSMOUSE_INSIDE, REMOTE }

		public EventHandler RButtonDown;
		public EventHandler RButtonMove;
		public EventHandler RButtonUp;

		private MODE _mode;
		private Point _downPoint;
		private int _interval;
		private int _length;
		private int _downTick = Environment.TickCount;
		private bool _isRight;
		private bool _isDrag;

		public MODE Mode { get { return _mode; } }

		public PenMode(MODE mode, Point downPoint, int rightClickInterVal, int rightClickAcceptableLength) {
			_mode = mode;
			_downPoint = downPoint;
			_interval = rightClickInterVal;
			_length = rightClickAcceptableLength;
		}

		/// <summary>
		/// Called on each move of the stroke, after the cursor was moved to (x, y).
		/// </summary>
		public void CheckRightDown(int x, int y) {
			if (_isRight) {
				if (RButtonMove != null) RButtonMove(new Point(x, y), EventArgs.Empty);
				return;
			}
			if (_isDrag) return;
			int dx = x - _downPoint.X, dy = y - _downPoint.Y;
			if (dx * dx + dy * dy > _length * _length) {
				_isDrag = true;
				EmulationCtrl.LButtonDown(_downPoint.X, _downPoint.Y);
				EmulationCtrl.MouseMove(x, y);
			} else if (Environment.TickCount - _downTick >= _interval) {
				_isRight = true;
				if (RButtonDown != null) RButtonDown(new Point(x, y), EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called at pen-up: ends the stroke's OS mouse input.
		/// </summary>
		public void CheckRightUp(int x, int y) {
			if (_isDrag) {
				EmulationCtrl.LButtonUp(x, y);
			} else if (_isRight) {
				EmulationCtrl.RButtonDown(_downPoint.X, _downPoint.Y);
				EmulationCtrl.RButtonUp(_downPoint.X, _downPoint.Y);
				if (RButtonUp != null) RButtonUp(null, EventArgs.Empty);
			} else {
				EmulationCtrl.LButtonDown(_downPoint.X, _downPoint.Y);
				EmulationCtrl.LButtonUp(_downPoint.X, _downPoint.Y);
			}
		}
	}
}

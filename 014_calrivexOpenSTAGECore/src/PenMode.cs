/*
 * State of one pen's projector stroke: how it is handled (OS mouse from outside or inside the
 * toolbar, or remote to the application) and the long press that turns it into a right click.
 * A pen that stays within RightClickAcceptableLength pixels of its down point for
 * RightClickInterVal milliseconds becomes a right click: RButtonDown is raised with the screen
 * point as sender, RButtonMove on each later move, and at pen-up the OS right button is clicked and
 * RButtonUp is raised. Other OS-mouse strokes end with the left button released at the up point.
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
		/// Called on each move of the stroke.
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
			} else if (Environment.TickCount - _downTick >= _interval) {
				_isRight = true;
				if (RButtonDown != null) RButtonDown(new Point(x, y), EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called at pen-up: ends the stroke's OS mouse input.
		/// </summary>
		public void CheckRightUp(int x, int y) {
			EmulationCtrl.LButtonUp(x, y);
			if (!_isRight) return;
			EmulationCtrl.RButtonDown(x, y);
			EmulationCtrl.RButtonUp(x, y);
			if (RButtonUp != null) RButtonUp(null, EventArgs.Empty);
		}
	}
}

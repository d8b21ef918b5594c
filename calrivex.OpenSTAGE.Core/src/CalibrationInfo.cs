/*
 * Holds calibration data for one screen: four corner points, a real top-left coordinate and seven
 * coefficients. Callers set and read every value through plain get/set properties, and no
 * calculation is done here. Reset clears only the corners.
 */
using System;
using System.Drawing;

namespace calrivex.OpenSTAGE.Core
{
	/// <summary>
	/// キャリブレーション情報クラス。
	/// </summary>
	public class CalibrationInfo
	{
		private double realTopL_X;
		private double realTopL_Y;
		private double a1;
		private double b1;
		private double a2;
		private double b2;
		private double a0;
		private double b0;
		private double c0;
		private PointF TopL = new PointF();
		private PointF TopR = new PointF();
		private PointF BottomL = new PointF();
		private PointF BottomR = new PointF();

		/// <summary>
		/// Starts as an empty string and is replaced by the constructor argument; ScreenID reads
		/// and writes the same field.
		/// </summary>
		private string _displayNo = "";

		public CalibrationInfo(string screenID)
		{
			try
			{
				_displayNo = screenID;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sets all four corners back to (0,0); the coefficients and the real top-left coordinate
		/// keep their values.
		/// </summary>
		public void Reset()
		{
			TopLeft = new PointF();
			TopRight = new PointF();
			BottomLeft = new PointF();
			BottomRight = new PointF();
		}

		public string ScreenID
		{
			get { return _displayNo; }
			set { _displayNo = value; }
		}

		public PointF TopLeft
		{
			get { return TopL; }
			set { TopL = value; }
		}

		public PointF TopRight
		{
			get { return TopR; }
			set { TopR = value; }
		}

		public PointF BottomLeft
		{
			get { return BottomL; }
			set { BottomL = value; }
		}

		public PointF BottomRight
		{
			get { return BottomR; }
			set { BottomR = value; }
		}

		/// <summary>
		/// These are separate from the TopLeft point: setting one pair does not change the other.
		/// </summary>
		public double TopL_X
		{
			get { return realTopL_X; }
			set { realTopL_X = value; }
		}

		public double TopL_Y
		{
			get { return realTopL_Y; }
			set { realTopL_Y = value; }
		}

		public double A1
		{
			get { return a1; }
			set { a1 = value; }
		}

		public double B1
		{
			get { return b1; }
			set { b1 = value; }
		}

		public double A2
		{
			get { return a2; }
			set { a2 = value; }
		}

		public double B2
		{
			get { return b2; }
			set { b2 = value; }
		}

		public double A0
		{
			get { return a0; }
			set { a0 = value; }
		}

		public double B0
		{
			get { return b0; }
			set { b0 = value; }
		}

		public double C0
		{
			get { return c0; }
			set { c0 = value; }
		}
	}
}

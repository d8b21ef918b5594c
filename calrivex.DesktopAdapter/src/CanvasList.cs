/*
 * Holds the pages in order and relays each page's mouse-up, zoom and save events through its own
 * events. Add(ZCanvas) is the single entry point: the path overloads build a canvas whose PageName
 * is the image file name and route through it. CanvasAdd fires after the append, so a listener can
 * take the last item. Enumeration runs from last to first.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace calrivex.DesktopAdapter
{
	public class CanvasList
	{
		#region 변수
		private List<ZCanvas> canvasList = new List<ZCanvas>();
		#endregion

		#region property
		public int Count
		{
			get { return canvasList.Count; }
		}

		public ZCanvas this[int i]
		{
			get { return canvasList[i]; }
			set { canvasList[i] = value; }
		}
		#endregion

		#region method

		public void Add(string imgPath, byte[] shapeData)
		{
			ZCanvas canvas = CreateZCanvas(imgPath);
			canvas.SetPageData(Path.GetFileNameWithoutExtension(imgPath), shapeData);

			this.Add(canvas);
		}

		public void Add(string imgPath)
		{
			ZCanvas canvas = CreateZCanvas(imgPath);
			this.Add(canvas);
		}
		public void Remove(ZCanvas canvas)
		{
			canvasList.Remove(canvas);
		}

		public ZCanvas Find(string pageName)
		{
			foreach (ZCanvas canvas in canvasList)
			{
				// Matches the control's Name, not PageName.
				if (canvas.Name == pageName)
					return canvas;
			}
			return null;
		}

		public bool Contains(string pageName)
		{
			foreach (ZCanvas canvas in canvasList)
			{
				if (canvas.Name == pageName)
					return true;
			}

			return false;
		}

		public int Find(ZCanvas searchCanvas)
		{
			for (int i = 0; i < canvasList.Count; ++i)
			{
				if (canvasList[i] == searchCanvas)
					return i;
			}

			return -1;
		}

		private static ZCanvas CreateZCanvas(string imgPath)
		{
			return new ZCanvas()
			{
				OrgImagePath = imgPath,
				PageName = Path.GetFileNameWithoutExtension(imgPath)
			};
		}

		public void Clear()
		{
			canvasList.Clear();
		}
		#endregion

		#region enumerator

		public IEnumerator<ZCanvas> GetEnumerator()
		{
			for(int i = canvasList.Count - 1; i >= 0; i--)
			{
				yield return canvasList[i];
			}
		}

		#endregion

		#region event 관련
		public void Add(ZCanvas canvas)
		{
			// Each delegate creation copies the event's current subscribers, so handlers must be
			// attached before canvases are added; later subscribers are never reached.
			canvas.MouseUpEvent += new System.Windows.Forms.MouseEventHandler(shapeBtnUnSelect);
			canvas.ZoomEvent += new EventHandler(canvas_ZoomEvent);
			canvas.DSTSaveEvent += new EventHandler(DSTSaveEvent);
			canvasList.Add(canvas);
			if (CanvasAdd != null)
				CanvasAdd();
		}
		public event ChangedEventHandler CanvasAdd = delegate { };
		#endregion


		#region Unselect 이벤트
		public event EventHandler canvas_ZoomEvent;

		public event EventHandler shapeBtnUnSelect;
		#endregion

		#region DSTZoommingSaveEvent
		public event EventHandler DSTSaveEvent;

		#endregion
	}
}

/*
 * Hosts the page canvases inside one scrolling panel and shows one at a time. Adding a canvas to
 * CanvasList fires CanvasAdd, which puts the control in the panel; SetSelectedCanvas then switches
 * pages, hides the rest and raises PageChanged. Setting Zoom rescales every canvas and calls
 * SetSelectedCanvasPosition, which uses the scroll point saved on the canvas, the previous zoom
 * and offsets captured on first overflow to keep the same content centred. Zoom and mouse-up
 * events relayed through CanvasList re-run that positioning or raise shapeBtnUnSelect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
	public class CanvasView : UserControl
	{
		private CustomPanel panel1;
		/// <summary>
		/// Selected page's Width100per times 84.66 over its ResolutionW (height likewise below);
		/// refreshed only when SelectedCanvasIndex is set to a valid index.
		/// </summary>
		private float selectedCanvasW_85 = 0;
		private float selectedCanvasH_85 = 0;
		private int _selectedCanvasIndex = 0;
		private int scWidth = 0;
		private int scHeight = 0;
		private int scrollbarWidth = 0;
		private int scrollbarHeight = 0;
		/// <summary>
		/// Half the canvas location, captured the first time the canvas overflows the panel and
		/// kept while nonzero; getScrollPoint subtracts it only when coming from zoom 1.
		/// </summary>
		private int offsetWidth = 0;
		private int offsetHeight = 0;

		public CanvasView()
		{
			InitializeComponent();

			canvasList = new CanvasList();

			// Subscribed before any canvas exists, because CanvasList.Add copies these handlers
			// into each canvas at the moment it is added.
			canvasList.CanvasAdd += new ChangedEventHandler(canvasList_CanvasAdd);
			canvasList.canvas_ZoomEvent += new EventHandler(SetSelectedCanvasPosition);
			canvasList.shapeBtnUnSelect += new EventHandler(shapeBtnUnSelectEvent);
		}

		public CustomPanel CanvasPanel
		{
			get { return panel1; }
		}
		public ZCanvas GetCurrentCanvas()
		{
			return this.CanvasList[SelectedCanvasIndex];
		}
		#region DSTVariables
		public float SelectedCanvasW_85
		{
			get { return selectedCanvasW_85; }
		}
		public float SelectedCanvasH_85
		{
			get { return selectedCanvasH_85; }
		}
		public int SelectedCanvasIndex
		{
			get { return _selectedCanvasIndex; }
			set
			{
				// The index is stored even when out of range; the derived sizes and zoom state
				// size update only for a valid one, so after Clear they keep the last page's
				// values.
				_selectedCanvasIndex = value;
				if (canvasList != null && SelectedCanvasIndex < canvasList.Count)
				{
					this.selectedCanvasW_85 = canvasList[SelectedCanvasIndex].Width100per * (84.66f / canvasList[SelectedCanvasIndex].ResolutionW);
					this.selectedCanvasH_85 = canvasList[SelectedCanvasIndex].Height100per * (84.66f / canvasList[SelectedCanvasIndex].ResolutionH);

					//zoom size
					if (ZCanvasProperties.CanvasState != null)
						ZCanvasProperties.CanvasState.SetCanvasSize(canvasList[SelectedCanvasIndex].Width100per, canvasList[SelectedCanvasIndex].Height100per);
				}
			}
		}
		#endregion

		#region MODE
		public MODE Mode;

		public enum MODE
		{
			Projector, Prese, None
		}
		#endregion

		#region Variables for undo

		private string justBeforeCanvasName = "";

		public string JustBeforeCanvasName
		{
			get
			{
				return justBeforeCanvasName;
			}
			set
			{
				justBeforeCanvasName = value;
			}
		}
		#endregion

		#region get zoom size
		/// <summary>
		/// Fit scale is the smaller of the two side ratios; a non-positive form side falls back to
		/// the primary screen. Example: 1920x1080 into 1280x1024 gives min(0.667, 0.948) = 0.667.
		/// </summary>
		public float getImageZoom(Size bmpSize, Size mainFormSize)
		{
			float width, height;
			if (mainFormSize.Width <= 0)
				width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			else
				width = mainFormSize.Width;
			height = mainFormSize.Height > 0 ? mainFormSize.Height : System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

			float zoomLevel = width / (float)bmpSize.Width;
			if (zoomLevel > (height / (float)bmpSize.Height))
				zoomLevel = height / (float)bmpSize.Height;
			return zoomLevel * 1;
		}
		#endregion

		/// <summary>
		/// Takes screen coordinates and is true only in the scrollbar-thick strips along the
		/// panel's right and bottom edges. Example: panel at (100,100), 500x400, 17px bars:
		/// (590,200) is true, (300,200) false.
		/// </summary>
		public bool isOnScrollBar(int x, int y)
		{
			//스크롤바의 위치를 받음
			Point mainP = panel1.PointToScreen(new Point(0, 0));
			if (x > mainP.X + panel1.Width || y > mainP.Y + panel1.Height)
				return false;
			if (x < mainP.X + panel1.Width - SystemInformation.VerticalScrollBarWidth && y < mainP.Y + panel1.Height - SystemInformation.HorizontalScrollBarHeight)
				return false;
			return true;
		}
		CanvasList canvasList;
		public CanvasList CanvasList
		{
			get { return canvasList; }
			set { canvasList = value; }
		}
		public void SetSelectedCanvas(int index)
		{
			ZCanvas selectedCanvas = canvasList[index];

			selectedCanvas.CanvasIndex = index + 1;
			// Read before SelectedCanvasIndex changes, so the undo name is the page being left.
			ZCanvas beforeCanvas = canvasList[SelectedCanvasIndex];

			justBeforeCanvasName = beforeCanvas.PageName;

			SelectedCanvasIndex = index;

			// Zoomed in, the canvas's right and bottom edges meet the scrollbars; otherwise it is
			// centred.
			if (Zoom > 1)
				selectedCanvas.Location = new Point(panel1.Width - SystemInformation.VerticalScrollBarWidth - selectedCanvas.Width, panel1.Height - SystemInformation.HorizontalScrollBarHeight - selectedCanvas.Height);
			else
				selectedCanvas.Location = new Point((panel1.Width - selectedCanvas.Width) / 2, (panel1.Height - selectedCanvas.Height) / 2);

			selectedCanvas.CurrentScrollPoint = panel1.AutoScrollPosition;

			selectedCanvas.Cursor = beforeCanvas.Cursor;
			selectedCanvas.RefrashBackgroundImage();
			selectedCanvas.ChangeVisible(true);
			foreach (ZCanvas canvas in canvasList)
				if (canvas != selectedCanvas)
					canvas.ChangeVisible(false);
			if (PageChanged != null)
				PageChanged();
		}

		public ZCanvas GetSelectedCanvas()
		{
			if (canvasList.Count == 0)
				return null;
			else
				return canvasList[SelectedCanvasIndex];
		}

		/// <summary>
		/// Disposes every canvas before dropping the references; index 0 on an empty list skips the
		/// setter's recalculation.
		/// </summary>
		public void Clear()
		{
			foreach (ZCanvas z in canvasList)
				z.Dispose();
			canvasList.Clear();
			this.SelectedCanvasIndex = 0;
		}

		private float zoom = 1;
		public float Zoom
		{
			get { return zoom; }
			set
			{
				// With no pages only the value is stored; otherwise every canvas is rescaled,
				// scrolling is on only above 1, and the page is repositioned against beforeZoom.
				zoom = value;
				if (canvasList.Count != 0)
				{
					foreach (ZCanvas canvas in canvasList)
						canvas.Zoom = zoom;
					this.panel1.AutoScroll = Zoom > 1;
					SetSelectedCanvasPosition(null, null);
				}
			}
		}
		private float beforeZoom = 1;

		/// <summary>
		/// Keeps the centre of the visible area fixed across a zoom change: the centre in content
		/// pixels at beforeZoom is rescaled to Zoom, then half the visible width is subtracted.
		/// Example: scroll X -400, panel 817, bar 17, zoom 2 to 3: (400+400)/2*3 = 1200, scWidth =
		/// 1200-400 = 800.
		/// </summary>
		public void getScrollPoint(ZCanvas canvas)
		{
			int width = 0;

			// At zoom 1 the canvas sat centred with a margin, so that captured offset is removed
			// first.
			if (beforeZoom == 1)
				width = Math.Abs(canvas.CurrentScrollPoint.X) +
					(this.CanvasPanel.Width - this.scrollbarWidth) / 2 - this.offsetWidth;
			else
				width = Math.Abs(canvas.CurrentScrollPoint.X) +
					(this.CanvasPanel.Width - this.scrollbarWidth) / 2;

			width = (int)((float)width / this.beforeZoom * this.Zoom);
			this.scWidth = width - (this.CanvasPanel.Width - this.scrollbarWidth) / 2;

			int height = 0;
			if (beforeZoom == 1)
				height = Math.Abs(canvas.CurrentScrollPoint.Y) +
					(this.CanvasPanel.Height - this.scrollbarHeight) / 2 - this.offsetHeight;
			else
				height = Math.Abs(canvas.CurrentScrollPoint.Y) +
					(this.CanvasPanel.Height - this.scrollbarHeight) / 2;

			height = (int)((float)height / this.beforeZoom * this.Zoom);
			this.scHeight = height - (this.CanvasPanel.Height - this.scrollbarHeight) / 2;
		}

		/// <summary>
		/// Order matters: scrollbar sizes first, then the scroll jump when zoom rose above 1 and
		/// changed, then location from the resulting AutoScrollPosition, and beforeZoom last so the
		/// next call sees the change.
		/// </summary>
		public void SetSelectedCanvasPosition(object sender, EventArgs e)
		{
			//선택되어있는 컨바스이 설정하고싶을 때
			if (GetSelectedCanvas() == null)
				return;
			ZCanvas canvas = GetSelectedCanvas();

			panel1.SuspendLayout();

			this.scrollbarWidth = 0;
			this.scrollbarHeight = 0;

			if (canvas.Width > panel1.Width)
			{
				this.scrollbarWidth = SystemInformation.VerticalScrollBarWidth;

				if (this.offsetWidth == 0)
					this.offsetWidth = canvas.Location.X / 2;
			}

			if (canvas.Height > panel1.Height)
			{
				this.scrollbarHeight = SystemInformation.HorizontalScrollBarHeight;
				if (this.offsetHeight == 0)
					this.offsetHeight = canvas.Location.Y / 2;
			}

			Point p = new Point(0, 0);

			if (Zoom > 1 && Zoom != beforeZoom)
			{
				this.getScrollPoint(canvas);

				this.CanvasPanel.AutoScrollPosition = new Point(scWidth, scHeight);
			}

			// AutoScrollPosition reads back negative, so adding it places the canvas in scrolled
			// content coordinates; a fitting side is centred in the space left by the scrollbar.
			if (panel1.Width - this.scrollbarWidth > canvas.Width)
				p.X = ((panel1.Width - this.scrollbarWidth) - canvas.Width) / 2 + panel1.AutoScrollPosition.X;
			else
				p.X = this.CanvasPanel.AutoScrollPosition.X;
			if (panel1.Height - this.scrollbarHeight > canvas.Height)
				p.Y = ((panel1.Height - this.scrollbarHeight) - canvas.Height) / 2 + panel1.AutoScrollPosition.Y;
			else
				p.Y = this.CanvasPanel.AutoScrollPosition.Y;

			canvas.Location = p;
			panel1.ResumeLayout(false);

			this.beforeZoom = this.Zoom;
		}

		/// <summary>
		/// Uses local scrollbar sizes and leaves beforeZoom and the offsets untouched. Example:
		/// canvas 1600 wide, panel 817, bar 17 scrolls to (1600-817+17)/2 = 400.
		/// </summary>
		public void SetSelectedCanvasPositionCenter()
		{
			//선택되어있는 컨바스이 설정하고싶을 때
			if (GetSelectedCanvas() == null)
				return;
			ZCanvas canvas = GetSelectedCanvas();

			panel1.SuspendLayout();

			int scrollbarWidth = 0;
			int scrollbarHeight = 0;
			if (canvas.Width > panel1.Width)
				scrollbarWidth = SystemInformation.VerticalScrollBarWidth;

			if (canvas.Height > panel1.Height)
				scrollbarHeight = SystemInformation.HorizontalScrollBarHeight;

			if (Zoom > 1)
			{


				this.CanvasPanel.AutoScrollPosition = new Point((canvas.Width - this.CanvasPanel.Width + scrollbarWidth) / 2, (canvas.Height - this.CanvasPanel.Height + scrollbarHeight) / 2);
			}


			Point p = new Point(0, 0);
			if (panel1.Width - scrollbarWidth > canvas.Width)
				p.X = ((panel1.Width - scrollbarWidth) - canvas.Width) / 2;
			if (panel1.Height - scrollbarHeight > canvas.Height)
				p.Y = ((panel1.Height - scrollbarHeight) - canvas.Height) / 2;

			p.X = p.X + panel1.AutoScrollPosition.X;
			p.Y = p.Y + panel1.AutoScrollPosition.Y;
			canvas.Location = p;
			panel1.ResumeLayout(false);
		}

		private void InitializeComponent()
		{
			this.panel1 = new CustomPanel();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(736, 379);
			this.panel1.TabIndex = 0;
			// 
			// CanvasView
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panel1);
			this.Name = "CanvasView";
			this.Size = new System.Drawing.Size(736, 379);
			this.ResumeLayout(false);

		}

		private void canvasList_CanvasAdd()
		{
			this.CanvasPanel.Controls.Add(canvasList[canvasList.Count - 1]);
		}


		/// <summary>
		/// The returned canvas is in neither the list nor the panel; throws when saveZoomFile
		/// reports failure.
		/// </summary>
		public ZCanvas CreateNewCaptureCanvas(string newPageName, string imagePath, Size canvasSize, float canvasZoom, Size mainFormSize)
		{
			ZCanvas newCanvas = new ZCanvas();

			newCanvas.OrgImagePath = imagePath;

			newCanvas.PageName = newPageName;
			newCanvas.setBaseImgSize(canvasSize, 1);
			newCanvas.Zoom = canvasZoom;
			if (!newCanvas.saveZoomFile())
				throw new Exception();


			return newCanvas;
		}

		#region event 관련

		#region CanvasSelected event
		public event ChangedEventHandler PageChanged = delegate { };
		#endregion

		#region shapeBtnUnSelect event
		public event ChangedEventHandler shapeBtnUnSelect = delegate { };

		private void shapeBtnUnSelectEvent(object sender, EventArgs e)
		{
			if (shapeBtnUnSelect != null)
				shapeBtnUnSelect();
		}
		#endregion
		#endregion

		/// <summary>
		/// Pages are matched by control Name. If any remain, the index is clamped to the last page
		/// and that page is reselected, re-showing it and raising PageChanged.
		/// </summary>
		public void DeletePage(string delPageAddr)
		{
			ZCanvas delPageZCanvas = this.CanvasList.Find(delPageAddr);
			this.CanvasPanel.Controls.Remove(delPageZCanvas);
			this.CanvasList.Remove(delPageZCanvas);

			if (canvasList.Count != 0)
			{
				if (canvasList.Count <= SelectedCanvasIndex)
				{
					SelectedCanvasIndex = canvasList.Count - 1;
				}

				this.panel1.Size = this.Size;

				SetSelectedCanvas(this.SelectedCanvasIndex);
			}
		}
	}
}

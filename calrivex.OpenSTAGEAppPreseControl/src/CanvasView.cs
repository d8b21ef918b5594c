/*
 * Hosts a set of page canvases on one auto-scrolling panel, shows only the selected one, and keeps
 * it positioned as the zoom changes. CanvasList owns the ZCanvas objects and raises CanvasAdd,
 * which CanvasView answers by putting the newest canvas on the panel. CanvasList also forwards
 * each canvas's zoom event to SetSelectedCanvasPosition. Selection goes through
 * SelectedCanvasIndex, which refreshes the cached sizes and the shared canvas state, and through
 * SetSelectedCanvas, which also swaps visibility and raises PageChanged. New blank pages and
 * document-camera pages are first written as PNG files, then wrapped in canvases whose zoom data
 * is saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEAppPreseControl
{
	/// <summary>
	/// Returning the current AutoScrollPosition stops the panel from scrolling a focused child into
	/// view, so clicking or selecting a canvas leaves the scroll offset that
	/// SetSelectedCanvasPosition chose.
	/// </summary>
	public class CustomPanel : Panel
	{
		protected override Point ScrollToControl(Control activeControl)
		{
			return AutoScrollPosition;
		}
	}

	public class CanvasView : UserControl
	{
		public enum MODE {Projector, Prese, None};
		public MODE Mode;
		public CustomPanel CanvasPanel
		{
			get
			{
				return panel1;
			}
		}
		private CustomPanel panel1;
		private CanvasList canvasList;
		/// <summary>
		/// Selected page size multiplied by 84.66 over the page's resolution; recomputed only when
		/// SelectedCanvasIndex is set to an index inside the list.
		/// </summary>
		private float selectedCanvasW_85;
		private float selectedCanvasH_85;
		private int _selectedCanvasIndex = 0;
		private string justBeforeCanvasName = "";
		/// <summary>
		/// beforeZoom holds the factor in effect at the last SetSelectedCanvasPosition, so
		/// getScrollPoint can rescale the old scroll position to the new zoom.
		/// </summary>
		private float zoom = 1.0f;
		private float beforeZoom = 1.0f;
		/// <summary>
		/// Scroll target written by getScrollPoint and applied only when zooming in above 1.0.
		/// </summary>
		private int scWidth = 0; // 중앙고정 관련 스크롤 width
		private int scHeight = 0; // 중앙고정 관련 스크롤 height
		/// <summary>
		/// Starts with an empty delegate, so raising it never meets a null handler.
		/// </summary>
		private event ChangedEventHandler pageChangedHandler = delegate() { };

		/// <summary>
		/// System scroll-bar sizes on an axis where the canvas is larger than the panel, otherwise
		/// 0; getScrollPoint reads them.
		/// </summary>
		private int scrollbarWidth = 0;
		private int scrollbarHeight = 0;

		/// <summary>
		/// Set only once, to half the canvas location, the first time the canvas outgrows the panel
		/// on that axis.
		/// </summary>
		private int offsetWidth = 0;
		private int offsetHeight = 0;

		public CanvasView()
		{
			InitializeComponent();
			// The list is created and wired before any page is added, so every later canvas
			// reaches the panel and its zoom reports reposition the view.
			this.canvasList = new CanvasList();
			this.canvasList.CanvasAdd += new ChangedEventHandler(canvasList_CanvasAdd);
			this.canvasList.canvas_ZoomEvent += new EventHandler(this.SetSelectedCanvasPosition);
			canvasList.shapeBtnUnSelect += new EventHandler(shapeBtnUnSelectEvent);
		}

		public ZCanvas GetCurrentCanvas()
		{
			// Throws when the list is empty or the stored index is outside it.
			return this.CanvasList[this.SelectedCanvasIndex];
		}

		void shapeBtnUnSelectEvent(object sender, EventArgs e)
		{
			if(this.shapeBtnUnSelectHandler != null)
				this.shapeBtnUnSelectHandler();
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
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(736, 379);
			this.panel1.TabIndex = 0;
			// 
			// CanvasView
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.panel1);
			this.Name = "CanvasView";
			this.Size = new Size(736, 379);
			this.ResumeLayout(false);

		}

		private void canvasList_CanvasAdd()
		{
			// CanvasList raises CanvasAdd right after appending, so the last element is the canvas
			// just added.
			this.CanvasPanel.Controls.Add(canvasList[canvasList.Count - 1]);
		}

		public CanvasList CanvasList
		{
			get{return canvasList;}
			set{canvasList = value;}
		}

		public float SelectedCanvasW_85
		{
			get{return selectedCanvasW_85;}
		}
		public float SelectedCanvasH_85
		{
			get{return selectedCanvasH_85;}
		}

		public int SelectedCanvasIndex
		{
			get{return _selectedCanvasIndex;}
			set
			{
				// The index is stored even when out of range; sizes and the shared canvas state
				// change only for an index below Count. Example: Width100per 1920 with ResolutionW
				// 96 gives 1920 × 84.66 / 96 = 1693.12.
				_selectedCanvasIndex = value;
				if(canvasList != null && SelectedCanvasIndex < canvasList.Count)
				{
					selectedCanvasW_85 = canvasList[SelectedCanvasIndex].Width100per * (84.66f/canvasList[SelectedCanvasIndex].ResolutionW);
					selectedCanvasH_85 = canvasList[SelectedCanvasIndex].Height100per * (84.66f/canvasList[SelectedCanvasIndex].ResolutionH);
					if (ZCanvasProperties.CanvasState != null)
						ZCanvasProperties.CanvasState.SetCanvasSize(canvasList[SelectedCanvasIndex].Width100per, canvasList[SelectedCanvasIndex].Height100per);
				}
			}
		}
		public string JustBeforeCanvasName
		{
			get {return justBeforeCanvasName;}
			set{justBeforeCanvasName = value;}
		}

		/// <summary>
		/// Returns the largest scale that fits the bitmap inside the form by taking the smaller of
		/// the width and height ratios; a non-positive form side falls back to the primary
		/// screen's. Example: a 2000×1000 bitmap in a 1000×800 form gives min(0.5, 0.8) = 0.5.
		/// </summary>
		public float getImageZoom(Size bmpSize, Size mainFormSize)
		{
			float fWidth;
			float fHeight;
			if (mainFormSize.Width <= 0)
			{
				Rectangle r = Screen.PrimaryScreen.Bounds;
				fWidth = r.Width;
			}
			else
			{
				fWidth = mainFormSize.Width;
			}
			fHeight = mainFormSize.Height > 0 ? (float)mainFormSize.Height : (float)Screen.PrimaryScreen.Bounds.Height;
			float imageWidth = fWidth / bmpSize.Width;
			if (imageWidth > fHeight / bmpSize.Height)
			{
				imageWidth = fHeight / bmpSize.Height;
			}
			return imageWidth;
		}

		/// <summary>
		/// Takes screen coordinates. Past the panel's right or bottom edge gives false; inside both
		/// the area left of the vertical bar strip and above the horizontal bar strip gives false;
		/// the remaining right or bottom strip gives true whether or not a bar is showing.
		/// </summary>
		public bool isOnScrollBar(int x, int y)
		{
			// zoom일때 canvas의 좌표가 scroll되느냐, 해상도가 작은쪽으로 잠기는 것을 채크
			Point panelCorner = panel1.PointToScreen(new Point(0, 0));
			if (x > (panelCorner.X + panel1.Width) || y > (panelCorner.Y + panel1.Height))
				return false;

			if (x < (panelCorner.X + panel1.Width - SystemInformation.VerticalScrollBarWidth) && y < (panelCorner.Y + panel1.Height - SystemInformation.HorizontalScrollBarHeight))
				return false;

			return true;
		}

		// ZCanvas에서 선택된 항목을 변경할 필요가 있을때 사용. 강의가 해당 canvas의 page정보를 다 바꾸면 문제가 생김
		// 강의의 page선택변경은 ZCanvas.SelectCanvas나 CanvasView.SelectCanvas를 사용
		public void SetSelectedCanvas(int index)
		{
			// Both lookups throw for an index outside the list. The previous page's name is kept
			// for JustBeforePage, and the cursor carries over to the new page.
			ZCanvas sc = canvasList[index];
			ZCanvas prevC = canvasList[SelectedCanvasIndex];
			justBeforeCanvasName = prevC.PageName;
			SelectedCanvasIndex = index;
			sc.Cursor = prevC.Cursor;
			sc.RefrashBackgroundImage();
			// Only the new canvas stays visible; all others are hidden before PageChanged is
			// raised.
			sc.ChangeVisible(true);
			foreach (ZCanvas eElem in canvasList)
			{
				if (eElem != sc)
					eElem.ChangeVisible(false);
			}
			if (pageChangedHandler != null)
			{
				this.pageChangedHandler();
			}
		}

		//강의에서 선택된 page로 이전, 이후 페이지 정보를 알아내기 위해 사용
		public ZCanvas GetSelectedCanvas()
		{
			// Null on an empty list lets the positioning methods return early instead of indexing.
			if(canvasList.Count == 0)
				return null;
			return canvasList[SelectedCanvasIndex];
		}

		public void Clear()
		{
			// Canvases are disposed before the list drops them; the index reset to 0 leaves the
			// cached sizes alone because the list is then empty.
			foreach(ZCanvas c in canvasList)
				c.Dispose();
			this.canvasList.Clear();
			this.SelectedCanvasIndex = 0;
		}

        /// <summary>
        /// 캔버스 줌 셋팅
        /// zoom in out 전부 이용
        /// </summary>
		public float Zoom
		{
			get{return this.zoom;}
			set{
				// The factor is stored even with no pages, but canvases and scrolling change only
				// when pages exist; AutoScroll is turned on only above 1.0.
				this.zoom = value;
				if (this.canvasList.Count != 0)
				{
					foreach (ZCanvas c in this.canvasList)
					{
						c.Zoom = this.zoom;
					}
					this.panel1.AutoScroll = this.Zoom > 1.0f;
					this.SetSelectedCanvasPosition(null, null);
				}
			}
		}

		/// <summary>
		/// Keeps the same content point at the view centre across a zoom change: the old centre in
		/// content coordinates is divided by beforeZoom, multiplied by zoom, and half the visible
		/// size is subtracted. Example: scroll X −400, panel 1000, bar 17 gives centre 400 + 491 =
		/// 891; going from 1.5 to 2.0 gives 891 / 1.5 × 2 = 1188, so scWidth is 1188 − 491 = 697.
		/// </summary>
		public void getScrollPoint(ZCanvas canvas)
		{
			int mX = 0;
			if (beforeZoom == 1.0f)
			{
				scWidth = CanvasPanel.Width / 2 - (canvas.Width - CanvasPanel.Width) / 2;
			}
			else
			{
				Point sPoint = canvas.CurrentScrollPoint;
				mX = Math.Abs(sPoint.X) + ((CanvasPanel.Width - scrollbarWidth) / 2);
				mX = (int)((mX / beforeZoom) * zoom);
				scWidth = mX - ((CanvasPanel.Width - scrollbarWidth) / 2);
			}

			int mY = 0;
			if (beforeZoom == 1.0f)
			{
				scHeight = CanvasPanel.Height / 2 - (canvas.Height - CanvasPanel.Height) / 2;
				// Both axes test the same beforeZoom, so the early return leaves the scaled height
				// branch to zoom levels other than 1.0.
				return;
			}
			mY = Math.Abs(canvas.CurrentScrollPoint.Y) + ((CanvasPanel.Height - scrollbarHeight) / 2);
			mY = (int)((mY / beforeZoom) * zoom);
			scHeight = mY - ((CanvasPanel.Height - scrollbarHeight) / 2);
		}

		/// <summary>
		/// Runs after every zoom change, both from Zoom and from a canvas ZoomEvent. On zoom-in
		/// above 1.0 to a new factor it scrolls to getScrollPoint's target. Then, on each axis, it
		/// centres a canvas that fits or otherwise lines it up with the scroll origin.
		/// </summary>
		public void SetSelectedCanvasPosition(object sender, EventArgs e)
		{
			if (this.GetSelectedCanvas() == null)
				return;
			ZCanvas selectedCanvas = this.GetSelectedCanvas();
			this.panel1.SuspendLayout();
			scrollbarWidth = 0;
			scrollbarHeight = 0;
			if (selectedCanvas.Width > panel1.Width)
			{
                scrollbarWidth = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

				if (offsetWidth == 0)
					offsetWidth = selectedCanvas.Location.X / 2;
			}
			if (selectedCanvas.Height > panel1.Height)
			{
				scrollbarHeight = System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;

				if (offsetHeight == 0)
					offsetHeight = selectedCanvas.Location.Y / 2;
			}
			Point p = new Point(0, 0);
			if (this.Zoom > 1.0f && this.Zoom != this.beforeZoom)
			{
				getScrollPoint(selectedCanvas);
			    // zoom in할때에는 무조건 화면의 중앙이 zoom in한다. 
                CanvasPanel.AutoScrollPosition = new Point(scWidth, scHeight);
			}

			// AutoScrollPosition is zero or negative, so adding it places the canvas in scrolled
			// content coordinates. Example: panel 1000, no bar, canvas 600, scroll 0 gives X =
			// (1000 − 600) / 2 = 200.
			if (panel1.Width - scrollbarWidth > selectedCanvas.Width)
			{
				p.X = ((panel1.Width - scrollbarWidth) - selectedCanvas.Width) / 2 + this.panel1.AutoScrollPosition.X;
			}
			else
			{
				Point cursor = this.CanvasPanel.AutoScrollPosition;
				p.X = cursor.X;
			}
			if (panel1.Height - scrollbarHeight > selectedCanvas.Height)
			{
				p.Y = ((panel1.Height - scrollbarHeight) - selectedCanvas.Height) / 2 + this.panel1.AutoScrollPosition.Y;
			}
			else
			{
				p.Y = CanvasPanel.AutoScrollPosition.Y;
			}
			this.panel1.ResumeLayout(false);
			// Updated only after the old value was used, so the next call compares against this
			// zoom.
			beforeZoom = zoom;
			selectedCanvas.Location = p;
			// Every canvas gets the same location, so switching pages keeps the same view.
			foreach (ZCanvas cv in this.canvasList)
				cv.Location = p;
		}

		/// <summary>
		/// Uses local scroll-bar sizes, leaves beforeZoom alone and moves only the selected canvas.
		/// Above 1.0 it scrolls to the canvas centre: canvas 2000, panel 1000, bar 17 gives (2000 −
		/// 1000 + 17) / 2 = 508.
		/// </summary>
		public void SetSelectedCanvasPositionCenter()
		{
			if (this.GetSelectedCanvas() == null)
				return;
			ZCanvas selectedCanvas = this.GetSelectedCanvas();
			this.panel1.SuspendLayout();
			int scrollbarWidth = 0;
			int scrollbarHeight = 0;
			if (selectedCanvas.Width > panel1.Width)
			{
				scrollbarWidth = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
			}
			if (selectedCanvas.Height > panel1.Height)
			{
				scrollbarHeight = System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
			}
			if (this.Zoom > 1.0f)
			{
				CanvasPanel.AutoScrollPosition = new Point((selectedCanvas.Width - CanvasPanel.Width + scrollbarWidth) / 2,
					(selectedCanvas.Height - CanvasPanel.Height + scrollbarHeight) / 2);
			}

			Point p = new Point(0, 0);
			if (panel1.Width - scrollbarWidth > selectedCanvas.Width)
			{
				p.X = (panel1.Width - scrollbarWidth - selectedCanvas.Width) / 2;
			}
			if (panel1.Height - scrollbarHeight > selectedCanvas.Height)
			{
				p.Y = (panel1.Height - scrollbarHeight - selectedCanvas.Height) / 2;
			}
			// The scroll offset is added on both axes, whether or not that axis was centred.
			p.X = p.X + this.panel1.AutoScrollPosition.X;
			p.Y = p.Y + this.panel1.AutoScrollPosition.Y;

			selectedCanvas.Location = p;
			this.panel1.ResumeLayout(false);
		}

		//앱프레중의 캔버스 생성
		public ZCanvas CreateNewCanvas(string newPageName, ZCanvas lastCanvas) 
		{
            // Any failure, including a failed zoom-file save, shows the new-page error message and
            // returns null to the caller.
            try
            {
                ZCanvas canvas = new ZCanvas();
                string imagePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(lastCanvas.OrgImagePath), newPageName + ".png");
                // The white blank PNG goes beside the last page's image and is written only if no
                // file has that name, so an existing file is reused.
                if (!System.IO.File.Exists(imagePath))
                {
                    using (Bitmap bitmap = new Bitmap(lastCanvas.OrgImageSize.Width, lastCanvas.OrgImageSize.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            bitmap.SetResolution(lastCanvas.OrgImageHResolution, lastCanvas.OrgImageVResolution);
                            graphics.Clear(Color.White);
                            bitmap.Save(imagePath);
                        }
                    }
                }
                canvas.OrgImagePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(lastCanvas.OrgImagePath), newPageName + ".png");
                canvas.PageName = newPageName;
                // Scale is the inverse of the last page's ImageZoom100per; 0.5 gives 2.
                canvas.setBaseImgSize(lastCanvas.BaseImgSize, 1f / lastCanvas.ImageZoom100per);
                canvas.Zoom = lastCanvas.Zoom;
                if (!canvas.saveZoomFile())
                    throw new Exception();
                // The new canvas is not added to the list here; it and all existing canvases take
                // the last page's location.
                canvas.Location = lastCanvas.Location;

                foreach (ZCanvas item in this.canvasList)
                    item.Location = lastCanvas.Location;

                return canvas;
            }
            catch (Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero,
                    MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_NEWPAGE) + Environment.NewLine + ex.Message);
                return null;
            }
		}
		/// <summary>
		/// Pads the captured image with white to the camera area's aspect ratio, keeps the image
		/// centred, and saves the result to tempDir under the page name. Unlike CreateNewCanvas,
		/// failures throw to the caller.
		/// </summary>
		public ZCanvas CreateDocCameraCanvas(string newPageName, string tempDir, string imagePath, int docCAreaWidth, int docCAreaHeight, float canvasZoom, Size mainFormSize)
		{
			ZCanvas canvas = new ZCanvas();
            string newImgPath = System.IO.Path.Combine(tempDir, newPageName + ".png");
			// 문서카메라 영역의 비율에 맞게 조절
			float newW, newH;
			float adjustX = 0, adjustY = 0;
			using (Bitmap orgimg = new Bitmap(imagePath))
			{
				newW = orgimg.Height * ((float)docCAreaWidth / (float)docCAreaHeight);
				newH = orgimg.Width * ((float)docCAreaHeight / (float)docCAreaWidth);

				// Example with a 4:3 area: a 1600×900 image gives newW 1200 < 1600, so it becomes
				// 1600×1200 and is drawn 150 down; a 1000×1000 image gives newW 1333.3, so it
				// becomes 1333×1000 and is drawn 166.5 right.
				if (newW < orgimg.Width)
				{
					newW = orgimg.Width;
					adjustY = ((int)newH - orgimg.Height) / 2f;
				}
				else
				{
					newH = orgimg.Height;
					adjustX = ((int)newW - orgimg.Width) / 2f;
				}
				using (Bitmap bitmap = new Bitmap((int)newW, (int)newH))
				{
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						bitmap.SetResolution(orgimg.HorizontalResolution, orgimg.VerticalResolution);
						graphics.Clear(Color.White);
						graphics.DrawImage(orgimg, adjustX, adjustY, orgimg.Width, orgimg.Height);
						bitmap.Save(newImgPath);
					}
				}
			}

			canvas.OrgImagePath = newImgPath;
			canvas.PageName = newPageName;

            // canvas 초기화 - 이미지파일전체 크기, 디스플레이용 이미지 크기
            Size customBmpSize = new Size(((int)newW), ((int)newH));
            // Display scale fits the padded image into the form through getImageZoom.
            canvas.setBaseImgSize(customBmpSize, getImageZoom(customBmpSize, mainFormSize));
			canvas.Zoom = canvasZoom;
			if (!canvas.saveZoomFile())
				throw new Exception();
			return canvas;
		}
		
		public event ChangedEventHandler PageChanged
		{
			add
			{
				this.pageChangedHandler += value;
			}
			remove
			{
				this.pageChangedHandler -= value;
			}
		}
		private event ChangedEventHandler shapeBtnUnSelectHandler = delegate() { };
		public event ChangedEventHandler shapeBtnUnSelect
		{
			add
			{
				this.shapeBtnUnSelectHandler += value;
			}
			remove
			{
				this.shapeBtnUnSelectHandler -= value;
			}
		}
		public void NextPage()
		{
			int nextCanvasIndex = this.SelectedCanvasIndex + 1;
			// Stops at the last page; nothing happens there.
			if (nextCanvasIndex <= this.CanvasList.Count - 1)
			{
				this.SetSelectedCanvas(nextCanvasIndex);
			}
		}
		public void PrevPage()
		{
			int prevCanvasIndex = this.SelectedCanvasIndex - 1;
			if (prevCanvasIndex >= 0)
			{
				this.SetSelectedCanvas(prevCanvasIndex);
			}
		}
		public void JustBeforePage()
		{
			// An empty name does nothing; otherwise the first page with that name is selected.
			if (!string.IsNullOrEmpty(justBeforeCanvasName))
			{
				for (int i = 0; i < canvasList.Count; i++)
				{
					if (canvasList[i].PageName.Equals(justBeforeCanvasName))
					{
						SetSelectedCanvas(i);
						break;
					}
				}
			}
		}
		public void DeletePage()
		{
			ZCanvas rc = this.GetSelectedCanvas();
			this.CanvasPanel.Controls.Remove(rc);
			this.CanvasList.Remove(rc);
			if (this.canvasList.Count != 0)
			{
				// Deleting the final page moves the index back to the new last page; otherwise the
				// same index now shows the page that followed.
				if (canvasList.Count <= SelectedCanvasIndex)
				{
					this.SelectedCanvasIndex = this.canvasList.Count - 1;
				}
				panel1.Size = this.Size;
				// Deleting the only page skips this, so no PageChanged is raised.
				this.SetSelectedCanvas(SelectedCanvasIndex);
			}
		}
	}

	/// <summary>
	/// Wraps the canvases and forwards each canvas's mouse-up, zoom and save events through its own
	/// events.
	/// </summary>
	public class CanvasList
	{
		List<ZCanvas> canvasList = new List<ZCanvas>();
		private event EventHandler canvas_ZoomEventInner;
		private event EventHandler shapeBtnUnSelectEvent;
		private event EventHandler ppgSaveEvent;
		public int Count
		{
			get { return this.canvasList.Count; }
		}

		public ZCanvas this[int i]
		{
			get{return this.canvasList[i];}
			set{canvasList[i] = value;}
		}

		public void Add(string imgPath, byte[] shapeData)
		{
			ZCanvas c = CreateZCanvas(imgPath);
			c.SetPageData(System.IO.Path.GetFileNameWithoutExtension(imgPath), shapeData);
			Add(c);
		}
		public void Add(string imgPath)
		{
			ZCanvas c = CreateZCanvas(imgPath);
			Add(c);
		}
		public void Remove(ZCanvas canvas)
		{
			canvasList.Remove(canvas);
		}
		/// <summary>
		/// Matches on the control's Name, not PageName; the first match is returned.
		/// </summary>
		public ZCanvas Find(string pageName)
		{
			foreach (ZCanvas c in canvasList)
			{
				if (c.Name == pageName)
					return c;
			}
			return null;
		}

		public bool Contains(string pageName)
		{
			foreach (ZCanvas c in canvasList)
			{
				if (c.Name == pageName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Compares references and returns −1 when the canvas is absent.
		/// </summary>
		public int Find(ZCanvas searchCanvas)
		{
			for (int i = 0; i < canvasList.Count; i++)
			{
				if (canvasList[i] == searchCanvas)
					return i;
			}
			return -1;
		}

		private static ZCanvas CreateZCanvas(string imgPath)
		{
			ZCanvas c = new ZCanvas()
			{
				OrgImagePath = imgPath,
				PageName = System.IO.Path.GetFileNameWithoutExtension(imgPath)
			};
			return c;
		}
		public void Clear()
		{
			canvasList.Clear();
		}
		public IEnumerator<ZCanvas> GetEnumerator()
		{
			//frontmost selection for z-order
			for (int i = canvasList.Count - 1; i >= 0; i--)
			{
				yield return canvasList[i];
			}
		}
		public void Add(ZCanvas canvas)
		{
			// Each forwarded handler is copied as it stands at Add time, so it must be subscribed
			// before pages are added to reach them.
			canvas.MouseUpEvent += new MouseEventHandler(shapeBtnUnSelectEvent);
			canvas.ZoomEvent += new EventHandler(canvas_ZoomEventInner);
			canvas.PPGSaveEvent += new EventHandler(ppgSaveEvent);
			this.canvasList.Add(canvas);
			if (this.canvasAddInner != null)
				this.canvasAddInner();
		}
		private event ChangedEventHandler canvasAddInner = delegate() { };

		public event ChangedEventHandler CanvasAdd
		{
			// Subscription is serialised on the list instance.
			add { lock (this) { canvasAddInner += value; } }
			remove { lock (this) { canvasAddInner -= value; } }
		}

		public event EventHandler canvas_ZoomEvent // zoom처리할때에도 page discription을 정확하게 변경해 주어야해서 eventhandler로 별도 등록하여 처리
        {
            add { lock (this) { canvas_ZoomEventInner += value; } }
			remove { lock (this) { canvas_ZoomEventInner -= value; } }
		}

		public event EventHandler shapeBtnUnSelect
		{
			add { lock (this) { shapeBtnUnSelectEvent += value; } }
			remove { lock (this) { shapeBtnUnSelectEvent -= value; } }
		}
		public event EventHandler PPGSaveEvent
		{
			add { lock (this) { ppgSaveEvent += value; } }
			remove { lock (this) { ppgSaveEvent -= value; } }
		}
	}
}

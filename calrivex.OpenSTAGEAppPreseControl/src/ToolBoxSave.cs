/*
 * Borderless pop-up holding three 40x40 save buttons, whose clicks it forwards to the owner as the
 * SaveAllClick, SaveImageClick and SaveAllImageClick events. It is created fully transparent,
 * sized to its buttons when first shown, and then made opaque. It closes itself when it loses
 * focus unless the owner has set isShowSubDlg, and closing raises closedEvent.
 */
using System.Drawing;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;
namespace calrivex.OpenSTAGEAppPreseControl {
	public class ToolBoxSave : Form {
		#region フィールド==============================================
		/// <summary>
		/// デザイナで使用するコンテナ
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ChangedIconButtonのオブジェクトを作る
		/// </summary>
		private ChangedIconButton btnSaveAll;
		/// <summary>
		/// ChangedIconButtonのオブジェクトを作る
		/// </summary>
		private ChangedIconButton btnSaveImage;
		/// <summary>
		/// ChangedIconButtonのオブジェクトを作る
		/// </summary>
		private ChangedIconButton btnSaveAllImage;
		/// <summary>
		/// ToolTipのオブジェクトを作る。
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// サブダイアログを表示中かどうか
		/// </summary>
		public bool isShowSubDlg = false;
		#endregion ==============================================フィールド

		#region メソッド==============================================
		/// <summary>
		/// 使用中のリソースを破棄する
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			// components owns the tooltip, so disposing it releases the tooltip as well.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// InitializeComponentメソッド
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnSaveAll = new ChangedIconButton();
			this.btnSaveImage = new ChangedIconButton();
			this.btnSaveAllImage = new ChangedIconButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btnSaveAll
			// 
			this.btnSaveAll.BackColor = Color.White;
			this.btnSaveAll.BackgroundImage = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_55_data_save;
			this.btnSaveAll.DisabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_55_data_save;
			this.btnSaveAll.EnabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_55_data_save;
			this.btnSaveAll.FlatAppearance.BorderSize = 0;
			this.btnSaveAll.FlatStyle = FlatStyle.Flat;
			this.btnSaveAll.Location = new Point(4, 4);
			this.btnSaveAll.Name = "btnSaveAll";
			this.btnSaveAll.SelectedIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_55_data_save;
			this.btnSaveAll.Size = new Size(40, 40);
			this.btnSaveAll.TabIndex = 0;
			this.btnSaveAll.UseVisualStyleBackColor = false;
			this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
			// 
			// btnSaveImage
			// 
			this.btnSaveImage.BackColor = Color.White;
			this.btnSaveImage.BackgroundImage = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_56_pic_save;
			this.btnSaveImage.DisabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_56_pic_save;
			this.btnSaveImage.EnabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_56_pic_save;
			this.btnSaveImage.FlatAppearance.BorderSize = 0;
			this.btnSaveImage.FlatStyle = FlatStyle.Flat;
			this.btnSaveImage.Location = new Point(46, 4);
			this.btnSaveImage.Name = "btnSaveImage";
			this.btnSaveImage.SelectedIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_56_pic_save;
			this.btnSaveImage.Size = new Size(40, 40);
			this.btnSaveImage.TabIndex = 1;
			this.btnSaveImage.UseVisualStyleBackColor = false;
			this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
			// 
			// btnSaveAllImage
			// 
			this.btnSaveAllImage.BackColor = Color.White;
			this.btnSaveAllImage.BackgroundImage = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_57_all_pic_save;
			this.btnSaveAllImage.DisabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_57_all_pic_save;
			this.btnSaveAllImage.EnabledIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_57_all_pic_save;
			this.btnSaveAllImage.FlatAppearance.BorderSize = 0;
			this.btnSaveAllImage.FlatStyle = FlatStyle.Flat;
			this.btnSaveAllImage.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 128);
			this.btnSaveAllImage.Location = new Point(88, 4);
			this.btnSaveAllImage.Name = "btnSaveAllImage";
			this.btnSaveAllImage.SelectedIcon = (System.Drawing.Image) global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_57_all_pic_save;
			this.btnSaveAllImage.Size = new Size(40, 40);
			this.btnSaveAllImage.TabIndex = 2;
			this.btnSaveAllImage.UseVisualStyleBackColor = false;
			this.btnSaveAllImage.Click += new System.EventHandler(this.btnSaveAllImage_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.FromArgb(64, 64, 64);
			this.ClientSize = new Size(132, 48);
			this.Controls.Add((Control) this.btnSaveAllImage);
			this.Controls.Add((Control) this.btnSaveImage);
			this.Controls.Add((Control) this.btnSaveAll);
			this.ForeColor = Color.White;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "ToolBoxSave";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "ToolBoxSave";
			this.Deactivate += new System.EventHandler(this.ToolBoxSave_Deactivate);
			this.Shown += new System.EventHandler(this.ToolBoxSave_Shown);
			this.FormClosed += new FormClosedEventHandler(this.ToolBoxSave_FormClosed);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// フォームが閉じられた時に発生するイベント
		/// </summary>
		public event System.EventHandler closedEvent;

		/// <summary>
		/// ToolBoxSaveのオブジェクトを作る
		/// </summary>
		public ToolBoxSave() {
			// setToolTip must follow this call, because toolTip1 and the buttons are created here.
			this.InitializeComponent();
			this.setToolTip();
			// Keeps the form invisible until Shown has resized it, so it never appears at the
			// wrong size.
			this.Opacity = (double)0;
		}

		/// <summary>
		/// tooltipを設定する
		/// </summary>
		private void setToolTip() {

			// The tooltip texts come from FormToolTip by key rather than being fixed here.
			this.toolTip1.SetToolTip(
			  this.btnSaveAll,
			  FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SAVEALL) 
			  );

			this.toolTip1.SetToolTip(
			 this.btnSaveAllImage,
			 FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SAVEALLIMAGE) 
			 );

			this.toolTip1.SetToolTip(
			this.btnSaveImage,
			FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SAVEIMAGE)
			);

		}

		/// <summary>
		/// Formがアクティブでなくなった時にCloseメソッドを呼ぶ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolBoxSave_Deactivate(object sender, System.EventArgs e) {
			// Opening a sub dialog deactivates this form. The owner sets isShowSubDlg while one is
			// open so the box stays, and must clear it afterwards, or the box will no longer close
			// on focus loss.
			if (!  this.isShowSubDlg) {
				this.Close();
			}
		}
		
		/// <summary>
		/// 「保存」ボタンが押された時にイベント発生
		/// </summary>
		public event System.EventHandler SaveAllClick;
		private void btnSaveAll_Click(object sender, System.EventArgs e) {
			// The null check covers the case where no handler is attached. The sender passed on is
			// the button, not this form.
			if (this.SaveAllClick != null)
				this.SaveAllClick(sender, e);
		}

		/// <summary>
		/// 「画像保存」ボタンが押された時にイベント発生
		/// </summary>
		public event System.EventHandler SaveImageClick;
		private void btnSaveImage_Click(object sender, System.EventArgs e) {
			if (this.SaveImageClick != null)
				this.SaveImageClick(sender, e);
		}

		/// <summary>
		/// 「全画像保存」ボタンが押された時にイベント発生
		/// </summary>
		public event System.EventHandler SaveAllImageClick;
		private void btnSaveAllImage_Click(object sender, System.EventArgs e) {
			if (this.SaveAllImageClick != null)
				this.SaveAllImageClick(sender, e);
		}
		private void ToolBoxSave_FormClosed(object sender, FormClosedEventArgs e) {
			if (this.closedEvent != null) {
				// Raised with null sender and null args, so handlers must not use either.
				this.closedEvent(null, null);
			}
		}

		private void ToolBoxSave_Shown(object sender, System.EventArgs e) {
			// ボタンにあわせて、フォームをリサイズする
			int right = 0, bottom = 0;
			// The buttons sit at x 4, 46 and 88 with size 40, so right is 128 and bottom is 44.
			// With no border the form becomes 132x48, which leaves a 4-pixel margin.
			foreach (Control ctl in this.Controls) {
				if (right < ctl.Right)
					right = ctl.Right;
				if (bottom < ctl.Bottom)
					bottom = ctl.Bottom;
			}
			this.Width = right + 4;
			this.Height = bottom + 4;
			// Reveals the form only now that it has its final size.
			this.Opacity = (double)1;
		}

		#endregion =================================================メソッド
	}
}

/*
 * Runs as an invisible tray-only form that builds a PLSService over a per-user data folder, loads
 * application settings and, if that succeeds, subscribes to battery and disconnect events before
 * starting event listening. The tray menu opens single-instance app list, pen list and version
 * windows, and pen list hover toggles are passed to the service by pen serial. Initialize must run
 * before any menu or balloon handler, because they all use the service. The app exits through a
 * confirmed menu command or when the exit signal file is touched in the temp folder. On closing,
 * the watcher is stopped and the hover-disabled pen list is saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.IO;

using GALBETEC.Business.Service;
using GALBETEC.Business.Service.Result;
using GALBETEC.StreamingManager.AppInfoManageLib;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;
using GALBETEC.Common;

namespace GALBETEC.Presentation
{
	/// <summary>
	/// アプリケーション起動時の処理を制御する。
	/// </summary>
	public class PLSForm : GALBETEC.Presentation.FormEX
	{
		/// <summary>
		/// Owns the tray icon and context menu, so disposing it removes both.
		/// </summary>
		private IContainer components;
		private NotifyIcon niPLS;
		private ContextMenuStrip cmsPLS;
		private ToolStripMenuItem AppListToolStripMenuItem;
		private ToolStripMenuItem PenListToolStripMenuItem;
		private ToolStripMenuItem ExitToolStripMenuItem;
		/// <summary>
		/// The designer leaves Path unset; the constructor points it at the temp folder.
		/// </summary>
		private FileSystemWatcher exitFileWatcher;
		private ToolStripMenuItem VersionToolStripMenuItem;

		/// <summary>
		/// Created in Initialize even when reading app info fails, so later calls such as setAppInf
		/// still find it.
		/// </summary>
		PLSService service;
		/// <summary>
		/// Each child window reference is reused while its form is open and recreated once it is
		/// null or disposed.
		/// </summary>
		AppListForm appListForm;
		PenListForm penListForm;
		VersionForm versionForm;


		/// <summary>
		/// 解放処理
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// フォーム初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GALBETEC.Presentation.PLSForm));
			this.niPLS = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsPLS = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.AppListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PenListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitFileWatcher = new System.IO.FileSystemWatcher();
			this.VersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsPLS.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.exitFileWatcher)).BeginInit();
			this.SuspendLayout();
			// 
			// niPLS
			// 
			this.niPLS.ContextMenuStrip = this.cmsPLS;
			this.niPLS.Icon = global::GALBETEC.Properties.Resources.desk_galbetec_on;
			this.niPLS.Text = "GALBETEC";
			this.niPLS.Visible = true;
			this.niPLS.BalloonTipClicked += new System.EventHandler(this.niPLS_BalloonTipClicked);
			// 
			// cmsPLS
			// 
			this.cmsPLS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AppListToolStripMenuItem,
            this.PenListToolStripMenuItem,
            this.VersionToolStripMenuItem,
            this.ExitToolStripMenuItem});
			this.cmsPLS.Name = "cmsPLS";
			this.cmsPLS.Size = new System.Drawing.Size(197, 114);
			// 
			// AppListToolStripMenuItem
			// 
			this.AppListToolStripMenuItem.Name = "AppListToolStripMenuItem";
			this.AppListToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.AppListToolStripMenuItem.Text = "アプリケーション一覧";
			this.AppListToolStripMenuItem.Click += new System.EventHandler(this.AppListToolStripMenuItem_Click);
			// 
			// PenListToolStripMenuItem
			// 
			this.PenListToolStripMenuItem.Name = "PenListToolStripMenuItem";
			this.PenListToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.PenListToolStripMenuItem.Text = "ペン一覧";
			this.PenListToolStripMenuItem.Click += new System.EventHandler(this.PenListToolStripMenuItem_Click);
			// 
			// ExitToolStripMenuItem
			// 
			this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
			this.ExitToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.ExitToolStripMenuItem.Text = "終了";
			this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
			// 
			// exitFileWatcher
			// 
			this.exitFileWatcher.EnableRaisingEvents = true;
			this.exitFileWatcher.Filter = "GALBETEC.exit";
			this.exitFileWatcher.SynchronizingObject = this;
			this.exitFileWatcher.Renamed += new System.IO.RenamedEventHandler(this.exitFileWatcher_Created);
			this.exitFileWatcher.Created += new System.IO.FileSystemEventHandler(this.exitFileWatcher_Created);
			this.exitFileWatcher.Changed += new System.IO.FileSystemEventHandler(this.exitFileWatcher_Created);
			// 
			// VersionToolStripMenuItem
			// 
			this.VersionToolStripMenuItem.Name = "VersionToolStripMenuItem";
			this.VersionToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.VersionToolStripMenuItem.Text = "バージョン情報";
			this.VersionToolStripMenuItem.Click += new System.EventHandler(this.VersionToolStripMenuItem_Click);
			// 
			// PLSForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PLSForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "GALBETEC";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PLSForm_FormClosing);
			this.cmsPLS.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.exitFileWatcher)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// タスクトレイのアイコンプロパティ
		/// </summary>
		public Icon TasktryIcon
		{
			set
			{
				this.niPLS.Icon = value;
			}
		}

		/// <summary>
		/// タスクトレイのメッセージプロパティ
		/// </summary>
		public string TasktryMessage
		{
			set
			{
				this.niPLS.Text = value;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="hoverMode">hover機能使用か</param>
		public PLSForm(bool hoverMode)
		{
			InitializeComponent();

			this.appListForm = null;
			this.penListForm = null;

			//sepsで処理しての初期化
			Initialize(hoverMode);

			// ドングル解除検知
			this.exitFileWatcher.Path = System.IO.Path.GetTempPath();
			this.exitFileWatcher.Filter = "GALBETEC.exit";
			// LastAccess is included, so merely reading GALBETEC.exit can raise Changed and trigger
			// exit.
			this.exitFileWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite | System.IO.NotifyFilters.LastAccess | System.IO.NotifyFilters.FileName;

			this.exitFileWatcher.EnableRaisingEvents = true;

			this.Shown += new EventHandler(PLSForm_Shown);

			//表示しない
			this.FormBorderStyle = FormBorderStyle.None;
			// Zero opacity, minimized state and no taskbar entry keep the form from ever
			// appearing; Shown then hides it outright.
			this.Bounds = new Rectangle(0, 0, 1, 1);
			this.Location = new Point(0, 0);
			this.Size = new Size(0, 0);
			this.Opacity = 0;
			this.WindowState = FormWindowState.Minimized;
			this.ShowInTaskbar = false;
		}

		private void PLSForm_Shown(object sender, EventArgs e)
		{
			this.Visible = false;
		}

		/// <summary>
		/// サービスSEPSを使用した初期化処理
		/// </summary>
		public void Initialize(bool hoverMode)
		{
			// データフォルダ(なければ生成する)
			string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The folder is created on first run and reused after that.
			string strIxvonoDir = Path.Combine(strAppData, "ixvono");
			if (!Directory.Exists(strIxvonoDir))
			{
				Directory.CreateDirectory(strIxvonoDir);
			}

			// 共通サービスクラス
			this.service = new PLSService(strIxvonoDir);
			this.service.HoverMode = hoverMode;

			// アプリケーション情報読込み
			ExecutionResult executionResult = this.service.ExecuteReadAppInfoManageFile();

            // Loaded whatever the read result is, so the Save at closing writes back a loaded
            // list.
            DisableHoverPenList.Load();

			if (executionResult.IsSuccess)
			{
				// Handlers are attached before ExecuteEvents so events raised once listening
				// starts reach this form.
				this.service.batteryWarningEvent += new EventHandler(this.service_batteryWarningEvent);
				this.service.disconnectPenEvent += new EventHandler(this.service_disconnectPenEvent);
				executionResult = this.service.ExecuteEvents();
				if (!executionResult.IsSuccess)
				{
					this.niPLS.Icon = global::GALBETEC.Properties.Resources.desk_galbetec_off;
					this.niPLS.Text = executionResult.OutlineMessage;
					return;
				}
			}
			else
			{
				// On failure the tray shows the off icon and the service message, and the method
				// returns early, so the menu keeps its designer texts.
				this.niPLS.Icon = global::GALBETEC.Properties.Resources.desk_galbetec_off;
				this.niPLS.Text = executionResult.OutlineMessage;
				return;
			}

			AppListToolStripMenuItem.Text = Program.helper.GetApplicationText("TrayMenuAppList");
			PenListToolStripMenuItem.Text = Program.helper.GetApplicationText("TrayMenuPenList");
			VersionToolStripMenuItem.Text = Program.helper.GetApplicationText("TrayMenuVersion");
			ExitToolStripMenuItem.Text = Program.helper.GetApplicationText("TrayMenuExit");
		}

		/// <summary>
		/// 筆離れた
		/// </summary>
		private void service_disconnectPenEvent(object sender, EventArgs e)
		{
			// バルーンヒントを無効化する
			this.niPLS.BalloonTipTitle = "";
			// Clears the balloon so a stale battery warning is not shown again after the pen
			// disconnects.
			this.niPLS.BalloonTipText = "";
			this.niPLS.BalloonTipIcon = ToolTipIcon.None;
		}

		/// <summary>
		/// バッテリーが低くなった
		/// </summary>
		private void service_batteryWarningEvent(object sender, System.EventArgs e)
		{
			System.Diagnostics.Trace.WriteLine("battery warning");
			this.niPLS.BalloonTipTitle = Program.helper.GetTooltipsText("LOWBATTERY_TIP_TITLE");
			// The sender must be the pen identifier as a string; for sender "P1" the text ends in
			// "(P1)", and any other sender type throws on the cast.
			this.niPLS.BalloonTipText = Program.helper.GetTooltipsText("LOWBATTERY_TIP_INFO") + "(" + (string)sender + ")";
			this.niPLS.BalloonTipIcon = ToolTipIcon.Info;
			this.niPLS.ShowBalloonTip(3000);
		}

		/// <summary>
		/// 起動中アプリケーション表示
		/// </summary>
		private void AppListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A closed form is disposed, so a later click builds a fresh window with the current
			// application info.
			if (this.appListForm == null || this.appListForm.IsDisposed)
			{
				this.appListForm = new AppListForm(this.service.getAppInf());
				this.appListForm.ParentPLSForm = this;
				this.appListForm.Show();
			}
		}

		/// <summary>
		/// PenList表示
		/// </summary>
		private void PenListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowPenList();
		}

		/// <summary>
		/// ペン一覧表示
		/// </summary>
		private void ShowPenList()
		{
			// Also reached from a balloon click, so clicking the battery warning never opens a
			// second pen list.
			if (this.penListForm == null || this.penListForm.IsDisposed)
			{
				Dictionary<string, string> penConnectDetailDict = this.service.getPenConnEventsDict();
				this.penListForm = new PenListForm(penConnectDetailDict);
				// Owned by the hidden tray form, so it closes along with it.
				base.AddOwnedForm(this.penListForm);
				this.penListForm.ParentService = this.service;
				this.penListForm._disableHoveringModeEvent += new EventHandler(penListForm__disableHoveringModeEvent);
				this.penListForm._enableHoveringModeEvent += new EventHandler(penListForm__enableHoveringModeEvent);
				this.penListForm.Show();
			}
		}
		/// <summary>
		/// バージョンフォーム表示
		/// </summary>
		private void VersionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.versionForm == null || this.versionForm.IsDisposed)
			{
				this.versionForm = new VersionForm();
				base.AddOwnedForm(this.versionForm);
				this.versionForm.Show();
			}
		}

		/// <summary>
		/// ペンリストから、「hoverを許可」が発行された
		/// </summary>
		private void penListForm__enableHoveringModeEvent(object sender, EventArgs e)
		{
			// The pen list raises this event with the pen serial as the sender.
			string serial = (string)sender;
			this.service.SetHoverMode(serial, true);
		}
		/// <summary>
		/// ペンリストから、「hoverを中止」が発行された
		/// </summary>
		private void penListForm__disableHoveringModeEvent(object sender, EventArgs e)
		{
			string serial = (string)sender;
			this.service.SetHoverMode(serial, false);
		}


		public Dictionary<string, string> getPenConnEventsDict()
		{
			return (this.service.getPenConnEventsDict());
		}

		public void setAppInf(ApplicationInfo clsAppInf)
		{
			this.service.setAppInf(clsAppInf);
			//外部連携モードでない場合
			if (this.service.isIntegrationEvents() != true)
			{
				this.service.ExecuteEvents();
				this.niPLS.Icon = global::GALBETEC.Properties.Resources.desk_galbetec_on;
				this.niPLS.Text = "GALBETEC";
			}
			else
			{
				this.niPLS.Icon = global::GALBETEC.Properties.Resources.desk_galbetec_on;
				this.niPLS.Text = "GALBETEC";
			}
		}

		/// <summary>
		/// アプリ情報の再設定
		/// </summary>
		/// <param name="clsAppInf">アプリ情報</param>
		public void setAppInf_Only(ApplicationInfo clsAppInf)
		{
			// Updates only the service, with no event restart and no tray change.
			this.service.setAppInf(clsAppInf);
		}

		/// <summary>
		/// 終了
		/// </summary>
		private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// 本当に終了しますか？
			string strExit = Program.helper.GetApplicationText("EXIT_APPLICATION");
			if (DialogResult.Yes == MessageBox.Show(strExit, "GALBETEC", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				// Hiding the icon first keeps it from lingering in the tray after exit.
				this.niPLS.Visible = false;
				Application.Exit();
			}
		}

		/// <summary>
		/// バッテリー通知のバルーンチップをクリックした
		/// </summary>
		private void niPLS_BalloonTipClicked(object sender, EventArgs e)
		{
			// ペンリストを開く
			ShowPenList();
		}


		/// <summary>
		/// galbetec.exit イベント発生時（ドングル取り外し連動）
		/// </summary>
		private void exitFileWatcher_Created(object sender, FileSystemEventArgs e)
		{
			try
			{
				// The short wait gives the writer time to release the file, and any failure to
				// delete is ignored so exit still happens. Renamed, Created and Changed all arrive
				// here on the UI thread through SynchronizingObject, so one signal can call this
				// more than once.
				Thread.Sleep(10);
				File.Delete(e.FullPath);
			}
			catch { }

			// タスクトレイを非表示
			this.niPLS.Visible = false;

			// アプリケーション終了
			Application.Exit();
		}

		private void PLSForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stopping the watcher first keeps file events from re-entering exit during shutdown.
			this.exitFileWatcher.EnableRaisingEvents = false;

			//復帰リストを保存
            GALBETEC.Common.DisableHoverPenList.Save();
		}
	}
}

/*
 * Lists the registered applications (name, company and page addresses) from the application
 * information that the tray form hands in. Reload reads the application information file again and
 * hands the new routing table back to the tray form, so applications registered while the pen
 * driver runs receive pen events without a restart.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GALBETEC.Business.Service;
using GALBETEC.Business.Service.Result;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;

namespace GALBETEC.Presentation
{
    public class AppListForm : FormEX
    {
        private DataGridView AppListGridView;
        private Button btnReload;
        private Button btnClose;
        private AppListService service;

        /// <summary>The tray form that receives the reloaded application information.</summary>
        public PLSForm ParentPLSForm { get; set; }

        public AppListForm(ApplicationInfo appInf)
        {
            InitializeComponent();
            string strIxvonoDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ixvono");
            service = new AppListService(strIxvonoDir);
            service.setAppInf(appInf);
            showAppList();
        }

        private void InitializeComponent()
        {
            this.AppListGridView = new DataGridView();
            this.btnReload = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.AppListGridView)).BeginInit();
            this.SuspendLayout();
            this.AppListGridView.AllowUserToAddRows = false;
            this.AppListGridView.AllowUserToDeleteRows = false;
            this.AppListGridView.ReadOnly = true;
            this.AppListGridView.RowHeadersVisible = false;
            this.AppListGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.AppListGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AppListGridView.Location = new System.Drawing.Point(12, 12);
            this.AppListGridView.Name = "AppListGridView";
            this.AppListGridView.Size = new System.Drawing.Size(578, 312);
            this.btnReload.Location = new System.Drawing.Point(418, 336);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(80, 23);
            this.btnReload.Text = "更新";
            this.btnReload.Click += new EventHandler(this.btnReload_Click);
            this.btnClose.Location = new System.Drawing.Point(510, 336);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new System.Drawing.Size(602, 368);
            this.Controls.Add(this.AppListGridView);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppListForm";
            this.Text = "GALBETEC::アプリケーション一覧";
            ((System.ComponentModel.ISupportInitialize)(this.AppListGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private void showAppList()
        {
            this.AppListGridView.DataSource = service.getAppInf() == null ? null : service.getAppInfList();
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            ExecutionResult result = service.ExecuteReadAppInfoManageFile();
            if (!result.IsSuccess)
            {
                MessageBox.Show(result.OutlineMessage, "GALBETEC", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            showAppList();
            if (this.ParentPLSForm != null)
            {
                this.ParentPLSForm.setAppInf(service.getAppInf());
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

/*
 * Shows the pens reported by the service in a grid and rebuilds it on a timer, using the
 * connection-event dictionary from the owning PLSForm each time. The refresh interval is read from
 * the service's config file as 1 to 60 seconds and written back when the form closes.
 * Right-clicking a row opens a hover menu whose check mark mirrors whether the pen ID is in
 * DisableHoverPenList. Clicking the item toggles that membership and raises the matching enable or
 * disable event with the pen ID as sender.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using GALBETEC.Business.Service;
using GALBETEC.Common;

namespace GALBETEC.Presentation
{
    public partial class PenListForm : FormEX
    {
        private PenListService service;
        /// <summary>
        /// When this stays null the product-name check is skipped, so every pen gets an enabled
        /// hover item.
        /// </summary>
        private PLSService _parentService;
        internal PLSService ParentService
        {
            set
            {
                _parentService = value;
            }
        }
        /// <summary>
        /// Raised with the pen ID string as sender when a pen leaves DisableHoverPenList; the
        /// disable event below is raised when one is added.
        /// </summary>
        public event EventHandler _enableHoveringModeEvent;
        public event EventHandler _disableHoveringModeEvent;

        public PenListForm(Dictionary<string, string> penConnEventsDict)
        {
            InitializeComponent();

            GALBETEC.StreamingManager.AppInfoManageLib.Integration.AppInfoManager appInfoManager =
                        new GALBETEC.StreamingManager.AppInfoManageLib.Integration.AppInfoManager();
            // The service must exist before Initialize, which reads the reload time through it.
            service = new PenListService(appInfoManager.ApplicationInfoFilePath);
            this.hoverToolStripMenuItem.Text = Program.helper.GetApplicationText("TblPenHover");
            Initialize(penConnEventsDict);
        }

        private void Initialize(Dictionary<string, string> penConnEventsDict)
        {
            // 外部ファイル(XML)から設定値を再読み込みする
            service.ExecuteReadAppConfigFile();
            // 更新間隔（Integer）（単位：秒）
            int reloadTime = service.ReloadTime;

            // Items are the numbers 1 to 60, so a combo index is always the number of seconds
            // minus one.
            for (int i = 1; i <= 60; i++)
            {
                ReloadTimeComboBox.Items.Add(i);
            }
            // A stored reload time of 5 selects index 4; a stored 0 gives -1, meaning no
            // selection, which the fallback below catches.
            ReloadTimeComboBox.SelectedIndex = reloadTime - 1;
            if (ReloadTimeComboBox.SelectedIndex < 0)
            {
                // Index 10 means 11 seconds.
                ReloadTimeComboBox.SelectedIndex = 10;
            }
            // ペン一覧画面を表示する
            showPenList(penConnEventsDict);

            // Index 4 gives 5000 ms; the timer is started only after the first list is shown.
            PenListTimer.Interval = (ReloadTimeComboBox.SelectedIndex + 1) * 1000;
            PenListTimer.Enabled = true;
        }

        /// <summary>
        /// Passes the dictionary to the service, then binds the table it returns, which must have
        /// the serial in column 0 and the connection state in column 1.
        /// </summary>
        private void showPenList(Dictionary<string, string> penConnEventsDict)
        {
            // ペン一覧(リアルデータブル)から表形式を作成
            PenListGridView.Enabled = false;
            try
            {
                string strPenSerial = Program.helper.GetApplicationText("TblPenSerial");
                string strPenConnectState = Program.helper.GetApplicationText("TblPenConnectState");

                //︒接続済みペン情報辞書を格納
                service.setPenConnEventsDict(penConnEventsDict);
                // ペン一覧情報 
                DataTable dataTable = service.getPenInfList();

                // 表形式を作成
                PenListGridView.DataSource = dataTable;

                PenListGridView.Columns[0].HeaderText = strPenSerial;
                PenListGridView.Columns[0].Width = 300;
                // Sorting is turned off so rows keep the order of the table.
                PenListGridView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                
                PenListGridView.Columns[1].HeaderText = strPenConnectState;
                PenListGridView.Columns[1].Width = 275;
                PenListGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            catch (Exception ex)
            {
                PenListTimer.Enabled = false;
                ex.Message.ToString();
                PenListTimer.Enabled = true;
            }
            finally
            {
                // Runs even on failure, so the grid is never left disabled.
                PenListGridView.Enabled = true;
            }
        }
        #region button
        /// <summary>
        /// Keeps the text of the first selected cell across the rebind, then selects again the row
        /// whose first column matches it, ignoring case.
        /// </summary>
        private void PenListTimer_Tick(object sender, EventArgs e)
        {
            string keptPenID = "";
            foreach (DataGridViewCell da in this.PenListGridView.SelectedCells)
            {
                keptPenID = da.EditedFormattedValue.ToString();
                break;
            }

            // The form must have a PLSForm as its Owner, or this cast fails on every tick.
            this.showPenList(((PLSForm)this.Owner).getPenConnEventsDict());
            // Cleared so that CurrentCell stays null when no row matches the kept ID.
            PenListGridView.CurrentCell = null;

            foreach (DataGridViewRow dr in PenListGridView.Rows)
            {
                DataGridViewCell da = null;
                da = dr.Cells[0];
                if (da.EditedFormattedValue.ToString().Equals(keptPenID, StringComparison.OrdinalIgnoreCase))
                {
                    PenListGridView.CurrentCell = da;
                    da.Selected = true;
                    break;
                }
            }
            if (PenListGridView.CurrentCell == null)
            {
                // With no pen selected again, any open hover menu is closed so it cannot act on a
                // row that has gone.
                this.contextMenuStripHover.Close();
            }
        }
        #endregion

        private void ReloadTimeUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        private void PenListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 外部化(XML)ファイルに記入する|更新間隔（Integer）（単位：秒）
            service.ExecuteWriteAppConfigFile(ReloadTimeComboBox.SelectedIndex+1);
            DisableHoverPenList.Save();
        }
        #region button
        private void ReloadTimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 29 gives 30000 ms, which takes effect on the running timer at once.
            PenListTimer.Interval = (ReloadTimeComboBox.SelectedIndex + 1) * 1000;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region hover event
        /// <summary>
        /// Acts only on the first selected cell and then stops, so one click toggles one pen; a
        /// checked item therefore means hovering is turned off.
        /// </summary>
        private void hoverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewCell dc in this.PenListGridView.SelectedCells)
            {
                if (DisableHoverPenList.HasPenID(dc.EditedFormattedValue.ToString()))
                {
                    DisableHoverPenList.RemovePenID(dc.EditedFormattedValue.ToString());
                    if (_enableHoveringModeEvent != null)
                    {
                        this._enableHoveringModeEvent((dc.EditedFormattedValue.ToString()), EventArgs.Empty);
                    }
                    break;
                }
                else
                {
                    DisableHoverPenList.AddPenID(dc.EditedFormattedValue.ToString());
                    if (_disableHoveringModeEvent != null)
                    {
                        this._disableHoveringModeEvent((dc.EditedFormattedValue.ToString()), EventArgs.Empty);
                    }
                    break;
                }
            }
        }
        #endregion
        private void PenListGridView_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            try
            {
                // Header cells have negative indices and get no menu.
                if (e.ColumnIndex < 0 || e.RowIndex < 0) { return; }
                DataGridView grid = (DataGridView)sender;
                DataGridViewCell cell = grid[0, e.RowIndex];
                String penId = cell.EditedFormattedValue.ToString();
                // Selecting the clicked row makes SelectedCells point at it when the menu item is
                // clicked.
                grid.ClearSelection();
                grid.Rows[e.RowIndex].Selected = true;

                //Check Pen Type
                if (_parentService != null)
                {
                    String productName = _parentService.GetPenProductName(penId);
                    // Any pen whose product name differs from this one is shown as checked and
                    // disabled, so its hover setting cannot be toggled.
                    if (!productName.Equals("ADP-301B", StringComparison.OrdinalIgnoreCase))
                    {
                        hoverToolStripMenuItem.Checked = true;
                        hoverToolStripMenuItem.Enabled = false;
                        e.ContextMenuStrip = this.contextMenuStripHover;
                        return;
                    }
                }
                hoverToolStripMenuItem.Enabled = true;
                // The check mark shows whether the pen ID is currently in the hover-disabled list.
                if (DisableHoverPenList.HasPenID(penId))
                {
                    hoverToolStripMenuItem.Checked = true;
                }
                else
                {
                    hoverToolStripMenuItem.Checked = false;
                }
                e.ContextMenuStrip = this.contextMenuStripHover;
            }
            catch (Exception ex)
            {
                // On failure no menu is assigned, so nothing opens for that cell.
                System.Diagnostics.Trace.WriteLine("CellContextMenuStripNeeded error." + System.Environment.NewLine +
                                                   ex.Message + System.Environment.NewLine +
                                                   e.ColumnIndex + " " + e.RowIndex);
            }
        }

        private void PenListForm_Load(object sender, EventArgs e)
        {
            //ラベルの表示の仕方という問題
            ReloadTimeComboBox.Location = new System.Drawing.Point(this.ReloadTimeLabel.Right + 3, this.ReloadTimeComboBox.Location.Y);
            SecondLabel.Location = new System.Drawing.Point(this.ReloadTimeComboBox.Right + 3, this.SecondLabel.Location.Y);
        }
    }
}

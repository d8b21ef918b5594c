/*
 * Shows a borderless dark pop-up listing the pens in ZCanvasProperties.pens, with one checkbox per
 * pen, and copies each checkbox state into that pen's Visible flag. A single toggle, select-all
 * and clear-all each update the pens at once and raise CheckChanged. After that, getSelectedItem
 * reports the one pen last toggled. Losing focus writes every checkbox back to the pens and closes
 * the form, which raises closedEvent.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

#endregion

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ToolBoxPenList : Form
    {
        public event EventHandler CheckChanged;
        public event EventHandler closedEvent;
        /// <summary>
        /// Last pen changed by a single toggle; null after select-all or clear-all, or when the
        /// toggled item matches no key.
        /// </summary>
        private ZCanvasPropertiesPen changedPen;
        private IContainer components;
        /// <summary>
        /// Client position where the left button went down, used as the drag anchor.
        /// </summary>
        private Point mousePoint;
        private CheckedListBox checkedListBox1;
        private Label label1;
        private Button btnSelectAll;
        private Button btnUnSelectAll;
        public ToolBoxPenList()
        {
            InitializeComponent();
            label1.Text =
                MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_PENLIST);
            btnSelectAll.Text =
                MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_BTNALLCHECK);
            btnUnSelectAll.Text =
                MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_BTNALLCLEAR);
            // Items follow the dictionary's enumeration order; each item's text is later used as
            // the key back into pens.
            foreach (var allPenProp in ZCanvasProperties.pens.Values)
            {
                checkedListBox1.Items.Add(allPenProp.PenID);
                checkedListBox1.SetItemChecked(checkedListBox1.Items.Count - 1, allPenProp.Visible);
            }
        }
        private void ToolBoxPenList_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                mousePoint = new Point(e.X, e.Y);
            }
        }
        private void ToolBoxPenList_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Moves the form by the pointer's offset from the anchor: pressing at (10,10) and
                // moving to (15,12) shifts it 5 right and 2 down, after which the pointer is back
                // at (10,10) in client coordinates.
                Left += e.X - mousePoint.X;
                Top += e.Y - mousePoint.Y;
            }
        }
        private void ToolBoxPenList_Deactivate(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBox1.Items.Count; i++)
            {
                var key = checkedListBox1.Items[i].ToString();
                // Items whose text is no longer a key are skipped.
                if (ZCanvasProperties.pens.ContainsKey(key))
                {
                    ZCanvasProperties.pens[key].Visible = checkedListBox1.GetItemChecked(i);
                }
            }
            Close();
        }
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // The button is passed on as sender, and getSelectedItem returns null afterwards.
            setAllChecked(true);
            if (CheckChanged != null)
                CheckChanged(sender, e);
        }
        private void btnUnSelectAll_Click(object sender, EventArgs e)
        {
            setAllChecked(false);
            if (CheckChanged != null)
                CheckChanged(sender, e);
        }
        private void checkedListBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            if (checkedListBox1.SelectedItem == null)
                return;
            var str = checkedListBox1.SelectedItem.ToString();
            if (setPenVisible(str, checkedListBox1.GetItemChecked(checkedListBox1.SelectedIndex)))
            {
                changedPen = ZCanvasProperties.pens[str];
                if (CheckChanged != null)
                    CheckChanged(sender, e);
            }
            else
            {
                changedPen = null;
            }
        }
        private void setAllChecked(bool isChecked)
        {
            for (var i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, isChecked);
                setPenVisible(checkedListBox1.Items[i].ToString(), isChecked);
            }
            changedPen = null;
        }
        /// <summary>
        /// Returns whether the key existed, so the caller raises CheckChanged only when a pen
        /// really changed.
        /// </summary>
        private bool setPenVisible(string key, bool isVisibled)
        {
            if (ZCanvasProperties.pens.ContainsKey(key))
            {
                ZCanvasProperties.pens[key].Visible = isVisibled;
                return true;
            }
            return false;
        }
        public ZCanvasPropertiesPen getSelectedItem()
        {
            return changedPen;
        }
        private void ToolBoxPenList_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedEvent != null)
                closedEvent(sender, e);
        }
        private void checkedListBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
                checkedListBox1_SelectedValueChanged(sender, e);
        }
        private void checkedListBox1_DoubleClick(object sender, EventArgs e)
        {
            // Reapplies the selected item's current check state and reports it as a single toggle.
            checkedListBox1_SelectedValueChanged(sender, e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The label and button texts set here are replaced by the constructor's localized
        /// messages; wiring Deactivate here is what closes the form on focus loss.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkedListBox1 = new CheckedListBox();
            this.label1 = new Label();
            this.btnSelectAll = new Button();
            this.btnUnSelectAll = new Button();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new Point(12, 38);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new Size(266, 74);
            this.checkedListBox1.TabIndex = 0;
            this.checkedListBox1.DoubleClick += this.checkedListBox1_DoubleClick;
            this.checkedListBox1.SelectedValueChanged += this.checkedListBox1_SelectedValueChanged;
            this.checkedListBox1.KeyUp += this.checkedListBox1_KeyUp;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(159, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "表示するペンを選択してください。";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.BackColor = Color.White;
            this.btnSelectAll.FlatStyle = FlatStyle.Popup;
            this.btnSelectAll.ForeColor = Color.Black;
            this.btnSelectAll.Location = new Point(56, 121);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new Size(75, 23);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "全選択";
            this.btnSelectAll.UseVisualStyleBackColor = false;
            this.btnSelectAll.Click += this.btnSelectAll_Click;
            // 
            // btnUnSelectAll
            // 
            this.btnUnSelectAll.BackColor = Color.White;
            this.btnUnSelectAll.FlatStyle = FlatStyle.Popup;
            this.btnUnSelectAll.ForeColor = Color.Black;
            this.btnUnSelectAll.Location = new Point(160, 121);
            this.btnUnSelectAll.Name = "btnUnSelectAll";
            this.btnUnSelectAll.Size = new Size(75, 23);
            this.btnUnSelectAll.TabIndex = 3;
            this.btnUnSelectAll.Text = "全解除";
            this.btnUnSelectAll.UseVisualStyleBackColor = false;
            this.btnUnSelectAll.Click += this.btnUnSelectAll_Click;
            // 
            // ToolBoxPenList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(290, 155);
            this.Controls.Add(this.btnUnSelectAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkedListBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ToolBoxPenList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ToolBoxPenList";
            this.Deactivate += this.ToolBoxPenList_Deactivate;
            this.FormClosed += this.ToolBoxPenList_FormClosed;
            this.MouseDown += this.ToolBoxPenList_MouseDown;
            this.MouseMove += this.ToolBoxPenList_MouseMove;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Pops up a borderless strip of three icon buttons and forwards each button's click to a matching
 * public event, passing the button as sender. The form starts fully transparent. When first shown,
 * it sizes itself to enclose its controls plus a 4-pixel margin, and only then becomes visible.
 * Losing activation closes it unless isShowSubDlg is set, and closing raises closedEvent. The
 * delete-page button's state is set at construction, while the two clear buttons can be toggled
 * through properties.
 */
using System;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEAppPreseControl
{
  public partial class ToolBoxDust : Form
  {
    #region クラス　変数　定義
    /// <summary>
    /// サブ画面表示フラグ
    /// true:表示中
    /// false:非表示中
    /// </summary>
    public bool isShowSubDlg;

    /// <summary>
    /// フォームクローズイベント
    /// </summary>
    public event EventHandler closedEvent;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    /// <param name="btnDelPageEnabled">DeletePageボタンの有効状態</param>
    public ToolBoxDust(bool btnDelPageEnabled)
    {
      InitializeComponent();

      // Goes through BtnEnabled rather than Enabled, the same way the property setters below do.
      this.btnDeletePage.BtnEnabled = btnDelPageEnabled;

      // Pageボタンのツールチップを設定
      setToolTip();
      // Kept invisible until the Shown handler has resized the form, so it never flashes at its
      // designer size.
      Opacity = 0;

    }
    #endregion

    #region ツールチップ設定メソッド
    /// <summary>
    /// ツールチップを設定する
    /// </summary>
    void setToolTip()
    {
      // ClearAllボタンのツールチップ設定
      toolTip1.SetToolTip(this.btnClearAll, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_CLEARALL));

      // ClearPageボタンのツールチップ設定
      toolTip1.SetToolTip(this.btnClearPage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_CLEARPAGE));

      // DeletePageボタンのツールチップ設定
      toolTip1.SetToolTip(this.btnDeletePage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_DELETEPAGE));

    }
    #endregion

    #region Accesser
    /// <summary>
    /// ClearPageボタンの状態を返します。
    /// </summary>
    public bool btnClearPageEnabled
    {
      // Reads the button's Enabled, while the setter writes BtnEnabled.
      get { return this.btnClearPage.Enabled; }
      set { this.btnClearPage.BtnEnabled = value; }
    }

    /// <summary>
    /// ClearAllボタンの状態を返します。
    /// </summary>
    public bool btnClearAllEnabled
    {
      get { return this.btnClearAll.Enabled; }
      set { this.btnClearAll.BtnEnabled = value; }
    }
    #endregion

    #region イベントハンドラ
    /// <summary>
    /// fromがアクティブでなくなったときに発生します。
    /// </summary>
    /// <param name="sender">
    /// イベントを発生させた Object オブジェクト。
    /// </param>
    /// <param name="e">イベント データを含む EventArgs オブジェクト。</param>
    private void ToolBoxDust_Deactivate(object sender, EventArgs e)
    {
      // サブフォームを表示中でない時
      if (!isShowSubDlg)
      {
        // The owner must set isShowSubDlg to true before opening a sub-dialog; otherwise focus
        // moving to that dialog closes this toolbox.
        Close();
      }
    }
    #endregion

    #region ClearPageボタンクリック
    /// <summary>
    /// Clear Pageボタンが押された時に発生します。
    /// </summary>
    public event System.EventHandler ClearPageClick;

    /// <summary>
    /// Clear Pageボタンのクリックイベントハンドラ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnClearPage_Click(object sender, EventArgs e)
    {
      // Clear Pageボタンが押されたとき
      if (ClearPageClick != null)
      {
        // Handlers receive the clicked button as sender, not this form.
        ClearPageClick(sender, e);
      }
    }
    #endregion

    #region ClearAllボタンクリック
    /// <summary>
    /// Clear Allボタンのクリックイベントが発生するときに発生します。
    /// </summary>
    public event System.EventHandler ClearAllClick;

    /// <summary>
    /// Clear Allボタンのクリックイベントハンドラ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnClearAll_Click(object sender, EventArgs e)
    {
      // Clear Allボタンが押されたとき
      if (ClearAllClick != null)
      {
        ClearAllClick(sender, e);
      }
    }
    #endregion

    #region DeletePageボタンクリック
    /// <summary>
    ///  Page Deleteボタンのクリックイベントが発生するときに発生します。
    /// </summary>
    public event System.EventHandler DeletePageClick;

    /// <summary>
    /// Page Deleteボタンのクリックイベントハンドラ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnDeletePage_Click(object sender, EventArgs e)
    {
      // Page Deleteボタンが押されたとき
      if (DeletePageClick != null)
      {
        DeletePageClick(sender, e);
      }
    }
    #endregion

    #region Closedイベント
    /// <summary>
    /// フォームクローズイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolBoxDust_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (closedEvent != null)
      {
        // Handlers get null for both sender and arguments, so they must not use either.
        closedEvent(null, null);
      }
    }
    #endregion

    private void ToolBoxDust_Shown(object sender, EventArgs e)
    {
      int x = 0;
      int y = 0;
      // Only direct children are scanned; it is the furthest right and bottom edges that count,
      // not the sum of sizes.
      foreach (Control cntl in this.Controls)
      {
        if (x < cntl.Right)
        {
          x = cntl.Right;
        }

        if (y < cntl.Bottom)
        {
          y = cntl.Bottom;
        }
      }

      // With the designer layout, the buttons end at Right 128 and Bottom 44, giving 132 by 48.
      // That matches the designer ClientSize, and with no border the outer size equals the client
      // size.
      this.Width = x + 4;
      this.Height = y + 4;
      // Shown fires once, so the size is not recomputed if buttons change later.
      Opacity = 1;
    }
  }
}

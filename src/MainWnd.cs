/*
 * Main form that hosts sub-windows as tabs and routes toolbar commands to the selected tab. The
 * parameterless constructor builds the company label, status text, main menu and home tab, then
 * restores menu state. The other constructor opens one Houtai window directly, with no main menu.
 * SetWindow creates m_subWndCon and wires the tab events and the create and show delegates.
 * GetHoutai hands those delegates to each new IHoutai, so it can open further windows through
 * OnCreateNewMgr and OnShowNewMgrWnd. Toolbar clicks become Cmd calls on the selected tab's
 * IHoutai, and closing a tab or the form saves status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HXMS_Control;
using DskMgr;

namespace DskMain
{
  //sub wnd的成员变量
  //它是一个接口。
  //当在main wnd()的构造函数中,有两类处理:
  //1: 先创建窗口，将SUB窗口控件挂在主窗口中
  //2: 创建窗口的共有工具条
  //3: 在窗口ShowSubWnd(ShowHWND)
  //处理过程: 将控件挂在主窗口中得到一个句柄.
  //支持多种类型的窗口.
  //1： 设置，很重要的基础
  //2: 用于处理的窗口， 这类窗口包含共有的与私有的菜
  //在创建控件的handle时，必须是一个存在的handle.

  public partial class MainWnd : Form
  {
    /// <summary>
    /// Format string relative to the application path; {0} takes an image name, e.g. "mainmenu"
    /// gives "&lt;app path&gt;skin/mainmenu.png" (with the platform separator).
    /// </summary>
    readonly public static string g_strImgPath = "skin" + System.IO.Path.DirectorySeparatorChar + "{0}.png";
    /// <summary>
    /// Tabbed host; TabClose answers its PreRemoveTabPage event.
    /// </summary>
    private DSK_CON.DskTabCon m_tabControl;
    /// <summary>
    /// Creates the IHoutai windows for GetHoutai and holds the configuration loaded in InitConItem.
    /// </summary>
    protected IDskSubWnd m_subWndCon;
    private ToolStripButton m_btnNew;
    private ToolStripButton m_btnExport;
    private ToolStripButton m_btnPrint;
    private ToolStripButton m_btnPrintTicket;
    private ToolStripButton m_btnPrintSet;
    private ToolStripDropDownButton m_btnView;
    private ToolStripButton m_btnHelp;
    private ToolStripLabel m_StatusText;
    private ToolStripLabel m_StatusCompany;
    /// <summary>
    /// m_NewMgr and m_ShowMgr are bound in SetWindow, while m_ShowStatusText is bound only in the
    /// parameterless constructor. GetHoutai copies all three into each IHoutai it creates.
    /// </summary>
    private OnCreateNewMgr m_NewMgr;
    private ShowNewMgrWnd m_ShowMgr;
    private ShowStatusText m_ShowStatusText;
    /// <summary>
    /// Opens straight into the one Houtai window named by subwndtype. m_mainMenuWnd, m_StatusText
    /// and the company label are not created on this path, so SaveStatus and LoadStatus find no
    /// main menu.
    /// </summary>
    public MainWnd(MainSubWndType subwndtype)
    {
      InitializeComponent();
      SetWindow();
      InitConItem();
      InitSubWndToolBar();

      string strPath = DSK_CON.Module.GetAppPath() + g_strImgPath;
      Image img = null;
      try
      {
        // The icon name comes from MainConStr.strImages indexed by type2. Any failure is
        // swallowed, and the window then opens without an icon.
        String strImgPath = String.Format(strPath,MainConStr.strImages[subwndtype.type2]);
        img = Image.FromFile(strImgPath);
      }
      catch (Exception)
      {

      }
      this.DoMainCmd(img, subwndtype);
      ToolBarStatusChange();
      AttachEvent();
    }
    /// <summary>
    /// Full interactive layout. The status labels, the status-text delegate and m_mainMenuWnd must
    /// exist before InitMainMenu, which adds the home tab and may write to m_StatusText.
    /// </summary>
    public MainWnd()
    {
      InitializeComponent();
      SetWindow();

      m_StatusCompany = new ToolStripLabel();
      m_StatusCompany.Text = Titles.Company + Dsksetting.CompanySetting.GetShopName();
      m_StatusCompany.Click += new EventHandler(OnCompany_Click);
      m_StatusCompany.ForeColor = Color.Blue;
      m_StatusCompany.AutoSize = false;
      m_StatusCompany.TextAlign = ContentAlignment.MiddleLeft;
      m_StatusCompany.Width = 200;
      this.m_statusBar.Items.Add(m_StatusCompany);

      m_StatusText = new ToolStripLabel();
      m_statusBar.Items.Add(m_StatusText);

      m_ShowStatusText += new ShowStatusText(OnShowStatusText);
      m_mainMenuWnd = new MainMenuWnd(this);

      InitConItem();
      InitMainMenu();
      InitSubWndToolBar();

      ToolBarStatusChange();
      AttachEvent();

      // Restores the main menu's saved state; OnClosed saves it again through SaveStatus.
      LoadStatus();
    }

    /// <summary>
    /// Opens the company dialog and, on OK, rebuilds the label from the shop name read again after
    /// the dialog.
    /// </summary>
    private void OnCompany_Click(object sender, EventArgs e)
    {
      Dsksetting.CompanySetting cmp = new Dsksetting.CompanySetting();
      if (cmp.ShowDialog() == DialogResult.OK)
      {
        m_StatusCompany.Text = Titles.Company + Dsksetting.CompanySetting.GetShopName();
      }
    }

    public void OnShowStatusText(String strText, int nParam)
    {
      m_StatusText.Text = strText;
    }
    /// <summary>
    /// Target of m_NewMgr: lets a sub-window obtain another IHoutai of a given type, already wired
    /// with the delegates.
    /// </summary>
    public Object OnCreateNewMgr(DskMainCon type)
    {
      return this.GetHoutai(type);
    }
    /// <summary>
    /// Target of m_ShowMgr: casts obj to IHoutai and shows it in a new Houtai tab with the given
    /// type code. A failed icon lookup is logged, and the tab opens without an image.
    /// </summary>
    public void OnShowNewMgrWnd(Object obj, DskMainCon type)
    {
      MainSubWndType subType = new MainSubWndType();
      subType.type1 = WndType1.Houtai;
      subType.type2 = (int)type;
      Image img = null;
      try
      {
        String strPath = DSK_CON.Module.GetAppPath() + g_strImgPath;
        String strImgPath = String.Format(strPath, MainConStr.strImages[(int)type]);
        img = Image.FromFile(strImgPath);
      }
      catch (Exception e)
      {
        Dsk_Error.Error.DoError_Log(e);
      }
      this.ShowHoutai(subType, (IHoutai)obj, img);
    }
    /// <summary>
    /// Maps a BaseType to a new BaseData for the generic settings page. The print-setup case only
    /// shows a message, and any unlisted type returns null.
    /// </summary>
    public DSKData.BaseData GetSetWnd(DSKData.BaseType type)
    {
      DSKData.BaseData basedata = null;
      switch (type)
      {
        case DSKData.BaseType.TYPE_DEPARTMENT:
          basedata = new DSKData.Department();
          break;
        case DSKData.BaseType.TYPE_MENULB:
          basedata = new DSKData.MenuLB();
          break;
        case DSKData.BaseType.TYPE_MENU:
          basedata = new DSKData.Dish();
          break;
        case DSKData.BaseType.TYPE_AREA:
          basedata = new DSKData.Area();
          break;
        case DSKData.BaseType.TYPE_KEFANG:
          basedata = new DSKData.Kefang();
          break;
        case DSKData.BaseType.TYPE_CARD:
          basedata = new DSKData.Card();
          break;
        case DSKData.BaseType.TYPE_NOTE:
          basedata = new DSKData.Note();
          break;
        case DSKData.BaseType.TYPE_DELREASON:
          basedata = new DSKData.DelReason();
          break;
        case DSKData.BaseType.TYPE_WORKER:
          basedata = new DSKData.Worker();
          break;
        case DSKData.BaseType.TYPE_MAKETYPE:
          basedata = new DSKData.MakeType();
          break;
        case DSKData.BaseType.TYPE_PRINTER:
          basedata = new DSKData.Printer();
          break;
        case DSKData.BaseType.TYPE_PRINTSET:
          MessageBox.Show("打印设置");
          break;
        case DSKData.BaseType.TYPE_PAYMODE:
          basedata = new DSKData.PayMode();
          break;
        case DSKData.BaseType.TYPE_CANDUAN:
          basedata = new DSKData.Canduan();
          break;
      }
      return basedata;
    }

    /// <summary>
    /// Creates a window through m_subWndCon and wires the three delegates into it. Types not listed
    /// show a "set" message box and return null, and the callers check for null before use.
    /// </summary>
    public IHoutai GetHoutai(DskMainCon subWndType)
    {
      IHoutai iHoutai = null;
      switch (subWndType)
      {
        case DskMainCon.TYPE_FTSK:
          iHoutai = m_subWndCon.NewFTSK();
          break;
        case DskMainCon.TYPE_SYQK:
          iHoutai = m_subWndCon.NewSYQK();
          break;
        case DskMainCon.TYPE_YYTJ:
          iHoutai = m_subWndCon.NewYYTJ();
          break;
        case DskMainCon.TYPE_CXPM:
          iHoutai = m_subWndCon.NewCXPM();
          break;

        case DskMainCon.TYPE_CPTJ:
          iHoutai = m_subWndCon.NewCPTJ();
          break;
        case DskMainCon.TYPE_CPLB_SY_TJ:
          iHoutai = m_subWndCon.NewCPLBSYTJ();
          break;
        case DskMainCon.TYPE_CPLB_XS_TJ:
          iHoutai = m_subWndCon.NewCPLBXSTJ();
          break;
        case DskMainCon.TYPE_FTTJ:
          iHoutai = m_subWndCon.NewFTTJ();
          break;
        case DskMainCon.TYPE_YGYJ:
          iHoutai = m_subWndCon.NewYGYJ();
          break;

        case DskMainCon.TYPE_EVERYDAY_MGR_BILLS:
          iHoutai = m_subWndCon.NewDaySale();
          break;
        case DskMainCon.TYPE_CPCX:
          iHoutai = m_subWndCon.NewCPCX();
          break;
        case DskMainCon.TYPE_YYQK:
          iHoutai = m_subWndCon.NewYYQK();
          break;
        case DskMainCon.TYPE_ORDER_SEARCH:
          iHoutai = m_subWndCon.NewOrderSearch();
          break;
        default:
          MessageBox.Show("set");
          break;
      }
      if (iHoutai != null)
      {
        iHoutai.CreateNewMgr = m_NewMgr;
        iHoutai.ShowMgrWnd = m_ShowMgr;
        iHoutai.ShowStatusText = m_ShowStatusText;
      }
      return iHoutai;
    }
    #region  Windows Form Designer generated code
    private System.ComponentModel.IContainer components = null;
    private ToolStrip m_toolBar;
    private StatusStrip m_statusBar;
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.m_toolBar = new System.Windows.Forms.ToolStrip();
      this.m_statusBar = new System.Windows.Forms.StatusStrip();
      this.m_tabControl = new DSK_CON.DskTabCon();
      this.SuspendLayout();
      // 
      // m_toolBar
      // 
      this.m_toolBar.BackColor = System.Drawing.Color.Transparent;
      this.m_toolBar.Location = new System.Drawing.Point(0, 0);
      this.m_toolBar.Name = "m_toolBar";
      this.m_toolBar.Size = new System.Drawing.Size(1024, 25);
      this.m_toolBar.TabIndex = 1;
      this.m_toolBar.Text = "toolStrip1";

      // 
      // m_statusBar
      // 
      this.m_statusBar.Location = new System.Drawing.Point(0, 706);
      this.m_statusBar.Name = "m_statusBar";
      this.m_statusBar.Size = new System.Drawing.Size(1024, 22);
      this.m_statusBar.TabIndex = 2;
      this.m_statusBar.Text = "statusStrip1";
      // 
      // m_tabControl
      // 
      this.m_tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      this.m_tabControl.Location = new System.Drawing.Point(0, 28);
      this.m_tabControl.Name = "m_tabControl";
      this.m_tabControl.SelectedIndex = 0;
      this.m_tabControl.Size = new System.Drawing.Size(535, 349);
      this.m_tabControl.TabIndex = 3;
      // 
      // MainWnd
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1024, 728);
      this.Controls.Add(this.m_tabControl);
      this.Controls.Add(this.m_statusBar);
      this.Controls.Add(this.m_toolBar);
      this.Name = "MainWnd";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Form1";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
    /// <summary>
    /// Shared setup for both constructors. m_subWndCon is assigned here and must exist before
    /// InitConItem loads its configuration.
    /// </summary>
    private void SetWindow()
    {
      this.Icon = Titles.htgl;
      this.Text = Titles.MainTitle;
      this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      m_subWndCon = new DskMgr.DskSubWndCon();
      this.m_tabControl.PreRemoveTabPage += new DSK_CON.PreRemoveTab(TabClose);
      this.m_tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
      m_toolBar.BackColor = Dsk4Cfg.CfgColor.WinBackgroud;
      m_NewMgr += new OnCreateNewMgr(OnCreateNewMgr);
      m_ShowMgr += new ShowNewMgrWnd(OnShowNewMgrWnd);
    }

    private void Export_Click(object sender, EventArgs e)
    {
      this.ExecSubWndCmd(2, 0);
    }
    /// <summary>
    /// Opens another window of the selected Houtai tab's type and copies the current window's data
    /// status and date range into it. For example, a tab at status 2 with a chosen range yields a
    /// new tab starting from status 2, the same range and the same icon. Non-Houtai tabs open
    /// nothing.
    /// </summary>
    private void OnBtnNew_Click(object sender, EventArgs e)
    {
      TabPage tabPage = this.m_tabControl.SelectedTab;
      if (tabPage == null)
      {
        return;
      }
      this.Cursor = Cursors.WaitCursor;
      DskSubPageItem item = (DskSubPageItem)tabPage.Tag;
      switch (item.type.type1)
      {
        case WndType1.Houtai:
          IHoutai curHoutai = (IHoutai)item.obj;
          int status = 0;
          curHoutai.GetDataStatus(ref status);
          DateTime start = DateTime.Now;
          DateTime end = DateTime.Now;
          curHoutai.GetDateTime(ref start, ref end);
          IHoutai newHoutai = this.GetHoutai((DskMainCon)item.type.type2);
          if (newHoutai != null)
          {
            newHoutai.SetDataStatus(status);
            newHoutai.SetDateTime(start, end);
            this.ShowHoutai(item.type, newHoutai, item.Image);
          }
          break;
      }
      this.Cursor = Cursors.Arrow;
    }

    /// <summary>
    /// Forwards a command pair to the selected tab's IHoutai; for example, Print_Click sends (4, 0)
    /// and PrintTicket_Click sends (4, 1). Nothing happens when no tab is selected.
    /// </summary>
    protected void ExecSubWndCmd(int param1, int param2)
    {
      if (this.m_tabControl.SelectedTab == null)
      {
        return;
      }
      DskSubPageItem item = (DskSubPageItem)this.m_tabControl.SelectedTab.Tag;
      DskMgr.IHoutai iHoutai = (DskMgr.IHoutai)item.obj;
      iHoutai.Cmd(param1, param2);
    }

    /// <summary>
    /// All seven buttons are enabled only when the selected tab carries a Houtai item. The home
    /// tab's null Tag disables them all.
    /// </summary>
    protected void ToolBarStatusChange()
    {
      if (this.m_tabControl.SelectedTab == null)
      {
        return;
      }

      DskSubPageItem item = (DskSubPageItem)this.m_tabControl.SelectedTab.Tag;
      bool bEnable = false;
      if (item != null && item.type.type1 == WndType1.Houtai)
      {
        bEnable = true;
      }
      this.m_btnNew.Enabled = bEnable;
      this.m_btnExport.Enabled = bEnable;
      this.m_btnPrint.Enabled = bEnable;
      this.m_btnPrintSet.Enabled = bEnable;
      this.m_btnView.Enabled = bEnable;
      this.m_btnHelp.Enabled = bEnable;
      this.m_btnPrintTicket.Enabled = bEnable;
    }
    /// <summary>
    /// Must follow InitSubWndToolBar, which creates these buttons. The view drop-down entries were
    /// given their handler there.
    /// </summary>
    protected void AttachEvent()
    {
      this.m_btnNew.Click += new EventHandler(OnBtnNew_Click);
      this.m_btnExport.Click += new EventHandler(Export_Click);
      this.m_btnPrint.Click += new EventHandler(Print_Click);
      this.m_btnPrintSet.Click += new EventHandler(PrintSet_Click);
      this.m_btnPrintTicket.Click += new EventHandler(PrintTicket_Click);
      // Clicking the drop-down button itself reaches btnView_Click with a null Tag, so it returns
      // without sending a command.
      this.m_btnView.Click += new EventHandler(btnView_Click);
    }

    private void btnView_Click(object sender, EventArgs e)
    {
      ToolStripItem button = (ToolStripItem)sender;
      int tag = 0;
      if (button.Tag != null)
      {
        tag = Convert.ToInt32(button.Tag);
      }
      else
      {
        return;
      }
      this.ExecSubWndCmd(32, tag);

    }

    private void PrintTicket_Click(object sender, EventArgs e)
    {
      
      this.ExecSubWndCmd(4, 1);
    }

    private void PrintSet_Click(object sender, EventArgs e)
    {
      this.ExecSubWndCmd(16, 0);
    }

    private void Print_Click(object sender, EventArgs e)
    {
      this.ExecSubWndCmd(4, 0);
    }
    private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ToolBarStatusChange();
    }
    /// <summary>
    /// Runs before a tab is removed. Index 0 returns false at once, and any other tab saves state
    /// according to its type before true is returned. Houtai windows save UI status and are
    /// deleted. Init-data and print-setup pages are saved as HXMSControl and other setting pages as
    /// SettingWnd, matching how ShowSubWnd created them.
    /// </summary>
    private bool TabClose(int nIndex)
    {
      if (nIndex == 0)
      {
        return false;
      }
      TabPage page = m_tabControl.TabPages[nIndex];
      DskSubPageItem item = (DskSubPageItem)page.Tag;
      switch (item.type.type1)
      {
        case WndType1.Houtai:
          IHoutai houtai = (IHoutai)item.obj;
          houtai.SaveUIStatus();
          houtai.Delete();
          break;
        case WndType1.Setting:
          {
            if (item.type.type2 == DSKData.BaseTypeComm.g_nInitData || item.type.type2 == (int)DSKData.BaseType.TYPE_PRINTSET)
            {
              HXMS_Control.HXMSControl ctl = (HXMS_Control.HXMSControl)item.obj;
              ctl.SaveStatus();
            }
            else
            {
              Dsksetting.SettingWnd wnd = (Dsksetting.SettingWnd)item.obj;
              wnd.SaveStatus();
            }
          }
          break;
      }

      return true;
    }
    /// <summary>
    /// Saves UI status for every open Houtai tab while the windows still exist; tabs with a null
    /// Tag, such as the home tab, are skipped.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      foreach (TabPage tabPage in m_tabControl.TabPages)
      {
        DskSubPageItem item = (DskSubPageItem)tabPage.Tag;
        if (item != null && item.type.type1 == WndType1.Houtai)
        {
          IHoutai houtai = (IHoutai)item.obj;
          houtai.SaveUIStatus();
        }
      }
      base.OnClosing(e);
    }
    protected override void OnClosed(EventArgs e)
    {
      SaveStatus();
      base.OnClosed(e);
    }

    /// <summary>
    /// Both methods are no-ops when no main menu was built, as on the command-line constructor
    /// path.
    /// </summary>
    public virtual void SaveStatus()
    {
       if (m_mainMenuWnd != null)
      {
        m_mainMenuWnd.SaveStatus();
      }
    }
    public virtual void LoadStatus()
    {
      if (m_mainMenuWnd != null)
      {
        m_mainMenuWnd.LoadStatus();
      }
    }
  }
  /// <summary>
  /// type1 selects the window family. For Houtai, type2 holds a DskMainCon value; for Setting, it
  /// holds a BaseType value or BaseTypeComm.g_nInitData. The icon lookups also use type2 to index
  /// MainConStr.strImages.
  /// </summary>
  [Serializable]
  public class MainSubWndType
  {
    public WndType1 type1;
    public int type2;
  }
  /// <summary>
  /// Kept in each sub-window tab's Tag. type says how to treat obj, which is the IHoutai for Houtai
  /// tabs and the hosted page for Setting tabs.
  /// </summary>
  internal class DskSubPageItem : DSK_CON.DskImageItem
  {
    public MainSubWndType type = null;
    public object obj = null;
  }
  public enum WndType1
  {
    Setting = 0,
    Houtai = 1
  }
}

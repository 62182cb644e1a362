/*
 * Builds the shared toolbar, the home tab and the tab image list, and hosts each sub-window in a
 * TabPage whose Tag records its type, icon and backing object. InitConItem needs m_subWndCon,
 * which SetWindow creates. InitMainMenu needs m_mainMenuWnd to be constructed already, and the
 * home tab it adds becomes the first page. Houtai windows go through ShowHoutai, which prepares
 * them before ShowControlTab docks and selects the page.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DskMgr;
using Dsk_Error;
using HXMS_Control;
namespace DskMain
{
  public partial class MainWnd : Form
  {
    public void InitSubWndToolBar()
    {
      m_btnNew = new ToolStripButton(Titles.NewWindow);
      m_btnExport = new ToolStripButton(Titles.ExportOut);
      m_btnPrint = new ToolStripButton(Titles.Print);
      m_btnPrintSet = new ToolStripButton(Titles.PrintSetup);
      m_btnView = new ToolStripDropDownButton(Titles.WinView);
      m_btnHelp = new ToolStripButton(Titles.Help);
      m_btnPrintTicket = new ToolStripButton(Titles.Print58);
      // The buttons are only created here. AttachEvent subscribes to these fields and
      // ToolBarStatusChange enables them, so both must run afterwards.
      m_toolBar.Items.Add(m_btnNew);
      m_toolBar.Items.Add(m_btnExport);
      m_toolBar.Items.Add(m_btnPrint);
      m_toolBar.Items.Add(m_btnPrintTicket);
      m_toolBar.Items.Add(m_btnPrintSet);
      m_toolBar.Items.Add(m_btnView);
      m_toolBar.Items.Add(m_btnHelp);

      // The four view entries share one handler and differ only by Tag (0 to 3), which
      // btnView_Click sends as the second argument of command 32.
      EventHandler handler = new EventHandler(this.btnView_Click);
      ToolStripButton btnViewData = new ToolStripButton(Titles.View_Data);
      btnViewData.Tag = 0;
      btnViewData.Click += handler;
      m_btnView.DropDownItems.Add(btnViewData);

      ToolStripButton btnViewPoly = new ToolStripButton(Titles.View_Poly);
      btnViewPoly.Tag = 1;
      btnViewPoly.Click += handler;
      m_btnView.DropDownItems.Add(btnViewPoly);

      ToolStripButton btnViewPie = new ToolStripButton(Titles.View_Pie);
      btnViewPie.Tag = 2;
      btnViewPie.Click += handler;
      m_btnView.DropDownItems.Add(btnViewPie);

      ToolStripButton btnViewPillar = new ToolStripButton(Titles.View_Piller);
      btnViewPillar.Tag = 3;
      btnViewPillar.Click += handler;
      m_btnView.DropDownItems.Add(btnViewPillar);

    }
    private TabPage m_tabPageNavi;
    MainMenuWnd m_mainMenuWnd;
    public void InitMainMenu()
    {
      m_tabPageNavi = new TabPage();
      m_mainMenuWnd.Dock = DockStyle.Fill;
      m_tabPageNavi.Controls.Add(m_mainMenuWnd);
      m_tabPageNavi.Location = new System.Drawing.Point(4, 21);
      m_tabPageNavi.Name = "m_tabPageNavi";
      m_tabPageNavi.Padding = new System.Windows.Forms.Padding(3);
      m_tabPageNavi.Size = new System.Drawing.Size(527, 324);
      m_tabPageNavi.TabIndex = 0;
      m_tabPageNavi.Text = "首页";
      m_tabPageNavi.UseVisualStyleBackColor = true;
      m_tabPageNavi.BackColor = Dsk4Cfg.CfgColor.WinBackgroud;

      this.m_tabControl.TabPages.Add(m_tabPageNavi);
      // For user code 65535 the SuperWarn text appears in a message box and in the status bar, and
      // the menu is built with InitSuperItem instead of InitConItem.
      if (HTGLItem.QuanJu.g_nUserCode == 65535)
      {
        MessageBox.Show(Titles.SuperWarn, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        OnShowStatusText(Titles.SuperWarn, 0);
        m_mainMenuWnd.InitSuperItem();
      }
      else
      {
        m_mainMenuWnd.InitConItem();
      }
      m_tabPageNavi.ImageIndex = 0;
    }
    public void InitConItem()
    {
      string strAppPath = DSK_CON.Module.GetAppPath();
      // m_subWndCon is assigned in SetWindow, which therefore has to run before this.
      m_subWndCon.LoadCfgData(strAppPath);

      ImageList list = new ImageList();
      list.ImageSize = new Size(32, 32);
      list.ColorDepth = ColorDepth.Depth24Bit;
      string strPath = strAppPath + g_strImgPath;
      // A missing or unreadable image is logged and the list stays empty.
      try
      {
        list.Images.Add(Image.FromFile(String.Format(strPath, "mainmenu")));
      }
      catch (Exception e)
      {
        Error.DoError_Log(e);
      }
      this.m_tabControl.ImageList = list;
    }
    
    /// <summary>
    /// 显示子菜单
    /// </summary>
    /// <param name="types">菜单类型码</param>
    /// <param name="houtai">菜单的接口指针</param>
    /// <param name="img">显示的图标</param>
    protected void ShowHoutai(MainSubWndType types, IHoutai houtai, Image img)
    {
      string strTitle = "none";
      // Saved UI status is loaded before initialization is marked finished and the data is
      // refreshed. TabClose and OnClosing write this status back through SaveUIStatus.
      houtai.GetWindowTitle(ref strTitle);
      Control c = Control.FromHandle(houtai.GetHwnd());
      houtai.LoadUIStatus();
      houtai.SetInitFinish();
      houtai.UpdateData();
      ShowControlTab(strTitle, types, c, img, houtai);
    }
    public void ShowControlTab(string strTitle, MainSubWndType types, System.Windows.Forms.Control c, Image img, Object obj)
    {
      //TAB PAGE
      TabPage tabPage = new TabPage(strTitle);
      // Index 0 refers to the single "mainmenu" image that InitConItem loads into the tab
      // ImageList.
      tabPage.ImageIndex = 0;
      DskSubPageItem item = new DskSubPageItem();
      item.Image = img;
      item.type = types;
      item.obj = obj;
      // ToolBarStatusChange, ExecSubWndCmd, OnBtnNew_Click, TabClose and OnClosing all read this
      // Tag. The home tab gets no item, so its Tag stays null.
      tabPage.Tag = item;

      c.Dock = DockStyle.Fill;
      tabPage.Controls.Add(c);
      this.m_tabControl.TabPages.Add(tabPage);
      // Selecting the new page raises SelectedIndexChanged when the index changes, and that
      // handler refreshes the toolbar state.
      this.m_tabControl.SelectedTab = tabPage;
    }
  }
}

/*
 * Opens a sub-window as a new tab from a MainSubWndType. Houtai types get a fresh IHoutai from
 * GetHoutai, set to data status 1 and shown through ShowHoutai. Setting types get an init-data
 * page, a print-setup page or a generic SettingWnd, each shown through ShowControlTab.
 */
using System.Windows.Forms;
using System.Drawing;
using DskMgr;
using HXMS_Control;

namespace DskMain
{
  public partial class MainWnd : Form
  {
    /// <summary>
    /// 这个函数在构造函数调用,用于得到上子项目的初始数据. 
    /// 用于从主菜单中激活的module
    /// </summary>
    /// <param name="con">激活的类型</param>
    /// <param name="img">子窗口的标志</param>
    public void ShowSubWnd(MainSubWndType con, Image img)
    {
      this.Cursor = Cursors.WaitCursor;
      switch (con.type1)
      {
        case WndType1.Houtai:
          IHoutai pHoutai = this.GetHoutai((DskMainCon)con.type2);
          if (pHoutai != null)
          {
            pHoutai.SetDataStatus(1);
            this.ShowHoutai(con, pHoutai, img);
          }
          break;
        case WndType1.Setting:
          {
            // The init-data and print-setup codes are tested before GetSetWnd, because GetSetWnd's
            // print-setup case only shows a message box and returns null.
            if (DSKData.BaseTypeComm.g_nInitData == con.type2)
            {
              Dsksetting.MainInitData wnd = new Dsksetting.MainInitData();
              // The page is passed both as the hosted control and as the tab object, so TabClose
              // can later cast it to HXMSControl and call SaveStatus.
              ShowControlTab(DSKData.BaseTypeComm.g_strNames[DSKData.BaseTypeComm.g_nInitData], con, wnd, img, wnd);
            }
            else if (con.type2 == (int)DSKData.BaseType.TYPE_PRINTSET)
            {
              Dsksetting.Bill.PrintBill wnd = new Dsksetting.Bill.PrintBill();
              ShowControlTab(Titles.PrintSetup, con, wnd, img, wnd);
            }
            else
            {
              // BaseType codes that GetSetWnd does not list give null here, and then no tab opens.
              DSKData.BaseData Data = GetSetWnd((DSKData.BaseType)con.type2);
              if (Data != null)
              {
                Dsksetting.SettingWnd subWnd = new Dsksetting.SettingWnd();
                subWnd.InitItem(Data);
                ShowControlTab(Data.ToString(), con, subWnd, img, subWnd);
              }
            }
          }
          break;
      }
      this.Cursor = Cursors.Arrow;
    }

    public void DoMainCmd(Image img, MainSubWndType types)
    {
      ShowSubWnd(types, img);
    }
  }
}

/*
 * xUnit tests that drive the program through its main window and its pages against a freshly built
 * database. App helpers read private fields, call private handlers, open tabs and read report
 * rows. Login tests check worker codes, passwords and power. Home tests check navigation,
 * favourites and tab closing. Report tests compare rows for two days in each bill status. Setting
 * tests check that pages write to the database when their tab closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using DskLogin2Lib;
using DskMgr;
using DSKData;
using Dsksetting;
using HXMS_Control;
using HXMS_DDSQL;

namespace DskMain.Tests
{
  public class LoginTests
  {
    [Fact]
    public void CheckUser_AcceptsOnlyAKnownWorkerWithHisPassword()
    {
      // Each test starts from a new database, where worker 1 is 管理员 with password 1234 and power
      // 72.
      App.NewDatabase();
      IDskLogin login = new DskLoginClass();
      string strName = "";
      int nYgid = 0, nCode = -1, nPower = 0;
      // nCode 0 means the worker was accepted, and the name, id and power are filled in.
      login.CheckUser(1, "1234", ref strName, ref nYgid, ref nCode, ref nPower);
      Assert.Equal(new object[] { 0, "管理员", 1, 72 }, new object[] { nCode, strName, nYgid, nPower });
      login.CheckUser(1, "999", ref strName, ref nYgid, ref nCode, ref nPower);
      Assert.NotEqual(0, nCode);
      // Reset to 0 so the next assert shows that the unknown code itself sets nCode nonzero,
      // rather than the value left by the wrong password.
      nCode = 0;
      login.CheckUser(42, "1234", ref strName, ref nYgid, ref nCode, ref nPower);
      Assert.NotEqual(0, nCode);
    }

    [Fact]
    public void Login_RefusesAWorkerLackingABitOfPower()
    {
      App.NewDatabase();
      DDsql.Exec("INSERT INTO worker(code, name, password, power) VALUES(2, '收银员', '2', 8)");
      DskLoginClass login = new DskLoginClass();
      // 72 is 64 + 8; worker 2 has power 8 and lacks the 64 bit, so Login returns nonzero for him.
      login.Power = 72;
      Assert.NotEqual(0, login.Login(2, "2"));
      Assert.Equal(0, login.Login(1, "1234"));
      Assert.Equal(new object[] { 1, "管理员", 1 }, new object[] { login.YGID, login.UserName, login.UserCode });
    }
  }

  public class HomeTests
  {
    [Fact]
    public void Navigation_HoldsTheReportsAndTheSettings()
    {
      App.NewDatabase();
      ListView nav = (ListView)App.Get(App.Get(new MainWnd(), "m_mainMenuWnd"), "m_lvNavi");
      Assert.Equal(new[] { "后台", "设置" }, nav.Groups.Cast<ListViewGroup>().Select(g => g.Header));
      // Index 0 of the titles is unused, so the report items follow DskMainCon from 1.
      Assert.Equal(MainConStr.strTitles.Skip(1), nav.Groups[0].Items.Cast<ListViewItem>().Select(i => i.Text));
      string[] strSettings = nav.Groups[1].Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
      Assert.Equal(BaseTypeComm.g_strNames.Skip(1).Take(15), strSettings);
    }

    [Fact]
    public void Favourites_DroppedAreSavedAndLoadedBack()
    {
      App.NewDatabase();
      MainWnd wnd = new MainWnd();
      object menu = App.Get(wnd, "m_mainMenuWnd");
      ListBox list = (ListBox)App.Get(menu, "m_listLeft");
      // Cleared so the single drop below yields exactly one favourite.
      list.Items.Clear();
      // Items[2] is the third report, 营业统计, whose DskMainCon value TYPE_YYTJ is 3.
      ListViewItem navItem = ((ListView)App.Get(menu, "m_lvNavi")).Items[2];
      App.Call(menu, "listLeft_DragDrop", list, new DragEventArgs(new DataObject(navItem), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
      // Saves the favourites; a second MainWnd must load them back.
      wnd.SaveStatus();

      ListBox loaded = (ListBox)App.Get(App.Get(new MainWnd(), "m_mainMenuWnd"), "m_listLeft");
      NaviListBoxButtonItem item = (NaviListBoxButtonItem)Assert.Single(loaded.Items.Cast<object>());
      Assert.Equal("营业统计", item.strTitle);
      Assert.Equal(34, item.GetHeight());
      MainSubWndType type = (MainSubWndType)item.objTag;
      Assert.Equal(new object[] { WndType1.Houtai, 3 }, new object[] { type.type1, type.type2 });
    }

    [Fact]
    public void TabClose_KeepsTheHomeTabAndReleasesAReport()
    {
      MainWnd wnd = App.NewWnd();
      Control report = (Control)App.Open(wnd, WndType1.Houtai, (int)DskMainCon.TYPE_FTSK);
      // Tab 0 is the home tab and refuses to close.
      Assert.False((bool)App.Call(wnd, "TabClose", 0));
      Assert.True((bool)App.Call(wnd, "TabClose", 1));
      Assert.True(report.IsDisposed);
    }
  }

  public class ReportTests
  {
    [Theory]
    [InlineData(DskMainCon.TYPE_YYTJ, 1, "2026-12-01|1|4|64;2026-12-02|1|2|36")]
    [InlineData(DskMainCon.TYPE_YYTJ, 0, "2026-12-02|1|3|8")]
    [InlineData(DskMainCon.TYPE_CXPM, 1, "宫保鸡丁|3;啤酒|2")]
    [InlineData(DskMainCon.TYPE_CPLB_SY_TJ, 1, "热菜|84;酒水|16")]
    [InlineData(DskMainCon.TYPE_SYQK, 1, "现金|1|64;微信|1|36")]
    [InlineData(DskMainCon.TYPE_YYQK, 1, "2|6|100|16.67")]
    public void Report_ComputesItsRowsForTheDatesAndStatus(DskMainCon type, int nStatus, string strRows)
    {
      MainWnd wnd = App.NewWnd();
      // Per IHoutai, status 1 selects settled bills and 0 open ones.
      IHoutai houtai = (IHoutai)App.Open(wnd, WndType1.Houtai, (int)type);
      houtai.SetDataStatus(nStatus);
      houtai.SetDateTime(App.Day1, App.Day2);
      // In the expected strings, each value of the settled rows sums to 100 (64+36, 84+16). The
      // last YYQK cell is 100/6 rounded to 16.67.
      Assert.Equal(strRows, App.Rows(houtai));
    }

    [Fact]
    public void NewButton_OpensTheReportWithItsStatusAndDates()
    {
      MainWnd wnd = App.NewWnd();
      IHoutai houtai = (IHoutai)App.Open(wnd, WndType1.Houtai, (int)DskMainCon.TYPE_YYTJ);
      houtai.SetDataStatus(0);
      houtai.SetDateTime(App.Day1, App.Day2);
      // The new tab must copy the status and dates, so its rows equal the status-0 row of the
      // theory.
      App.Call(wnd, "OnBtnNew_Click", null, EventArgs.Empty);
      IHoutai second = (IHoutai)App.Selected(wnd);
      Assert.NotSame(houtai, second);
      int nStatus = 1;
      DateTime start = DateTime.Now, end = DateTime.Now;
      second.GetDataStatus(ref nStatus);
      second.GetDateTime(ref start, ref end);
      Assert.Equal(new object[] { 0, App.Day1, App.Day2 }, new object[] { nStatus, start.Date, end.Date });
      Assert.Equal("2026-12-02|1|3|8", App.Rows(second));
    }

    [Fact]
    public void YytjDoubleClick_OpensTheBillsOfThatDay()
    {
      MainWnd wnd = App.NewWnd();
      IHoutai houtai = (IHoutai)App.Open(wnd, WndType1.Houtai, (int)DskMainCon.TYPE_YYTJ);
      houtai.SetDateTime(App.Day1, App.Day2);
      // Row 1 is the second day, 2026-12-02; its single bill totals 36, that day's amount.
      App.Call(houtai, "grid_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 1));
      Assert.Equal("每日营业单据", App.Tabs(wnd).SelectedTab.Text);
      Assert.Equal("2|A1|管理员|微信|2|2026-12-02 18:00:00|2026-12-02 19:00:00|36", App.Rows((IHoutai)App.Selected(wnd)));
    }
  }

  public class SettingTests
  {
    [Fact]
    public void SettingsPage_WritesAddedChangedAndDeletedRowsWhenItsTabCloses()
    {
      MainWnd wnd = App.NewWnd();
      SettingWnd page = (SettingWnd)App.Open(wnd, WndType1.Setting, (int)BaseType.TYPE_WORKER);
      Assert.Equal("员工", App.Tabs(wnd).SelectedTab.Text);
      System.Data.DataTable table = (System.Data.DataTable)App.Get(page, "m_table");
      // The first null leaves the id to the database.
      table.Rows.Add(null, 7, "张三", "77", 72, null);
      table.Rows[0]["name"] = "老板";
      // Closing the tab saves the added and changed rows, so worker 7 can then log in with
      // password 77.
      Assert.True((bool)App.Call(wnd, "TabClose", 1));
      Assert.Equal("老板", App.Scalar("SELECT name FROM worker WHERE code = 1"));
      DskLoginClass login = new DskLoginClass();
      login.Power = 72;
      Assert.Equal(0, login.Login(7, "77"));

      page = (SettingWnd)App.Open(wnd, WndType1.Setting, (int)BaseType.TYPE_WORKER);
      table = (System.Data.DataTable)App.Get(page, "m_table");
      // Delete only marks the row; the DELETE reaches the database when the tab closes.
      table.Select("code = 7")[0].Delete();
      App.Call(wnd, "TabClose", App.Tabs(wnd).SelectedIndex);
      Assert.Equal("0", App.Scalar("SELECT COUNT(*) FROM worker WHERE code = 7"));
    }

    [Fact]
    public void InitData_DeletesTheBillsAndKeepsTheBaseData()
    {
      MainWnd wnd = App.NewWnd();
      ((MainInitData)App.Open(wnd, WndType1.Setting, BaseTypeComm.g_nInitData)).InitData();
      // Bills and items drop to 0, while the 2 dishes and 1 worker remain.
      Assert.Equal("0|0|2|1", App.Scalar("SELECT (SELECT COUNT(*) FROM bill) || '|' || (SELECT COUNT(*) FROM billitem) || '|' || (SELECT COUNT(*) FROM dish) || '|' || (SELECT COUNT(*) FROM worker)"));
    }

    [Fact]
    public void PrintBill_StoresTheTicketTitleAndFooterWhenItsTabCloses()
    {
      MainWnd wnd = App.NewWnd();
      Dsksetting.Bill.PrintBill page = (Dsksetting.Bill.PrintBill)App.Open(wnd, WndType1.Setting, (int)BaseType.TYPE_PRINTSET);
      ((TextBox)App.Get(page, "m_txtTitle")).Text = "老街饭店";
      ((TextBox)App.Get(page, "m_txtFooter")).Text = "谢谢惠顾";
      App.Call(wnd, "TabClose", 1);
      Assert.Equal("老街饭店|谢谢惠顾", DDsql.GetSysInfo("TicketTitle") + "|" + DDsql.GetSysInfo("TicketFooter"));
    }

    [Fact]
    public void CompanySetting_StoresTheShopNameThatTheStatusBarShows()
    {
      App.NewDatabase();
      CompanySetting dlg = new CompanySetting();
      ((TextBox)App.Get(dlg, "m_txtName")).Text = "老街饭店";
      App.Call(dlg, "btnOK_Click", null, EventArgs.Empty);
      Assert.Equal(DialogResult.OK, dlg.DialogResult);
      Assert.Equal("老街饭店", CompanySetting.GetShopName());
      // A new MainWnd reads the stored name into its status bar after the 公司: prefix.
      Assert.Equal("公司:老街饭店", ((ToolStripLabel)App.Get(new MainWnd(), "m_StatusCompany")).Text);
    }
  }
}

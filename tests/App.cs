/*
 * Gives each test a new SQLite database in a fresh temp folder and a main window over it, then
 * works on the window by reflection: Open drives DoMainCmd, Selected reads the DskSubPageItem on
 * the selected tab, and Rows flattens a report's private table to text. NewDatabase or NewWnd must
 * run first, since DDsql and QuanJu keep their state in static fields that every test shares,
 * which is also why tests run one at a time.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using DskMgr;
using HXMS_DDSQL;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DskMain.Tests
{
  /// <summary>
  /// A fresh database and main window for each test, as Program makes them after a login.
  /// </summary>
  internal static class App
  {
    public static readonly DateTime Day1 = new DateTime(2026, 12, 1);
    public static readonly DateTime Day2 = new DateTime(2026, 12, 2);

    public static void NewDatabase()
    {
      // A GUID-named folder has no hxms.db yet, so Read_SystemInfo builds it from the copied
      // hxms.sql.
      string strDir = Path.Combine(Path.GetTempPath(), "dskmain-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(strDir);
      File.Copy(DSK_CON.Module.GetAppPath() + "hxms.sql", Path.Combine(strDir, "hxms.sql"));
      DDsql.Read_SystemInfo(strDir);
      // Code 1 is not 65535, so InitMainMenu shows the normal menu items.
      HTGLItem.QuanJu.g_nUserCode = 1;
    }

    /// <summary>
    /// Two settled bills on Day1 and Day2, one open bill on Day2 and one settled bill before Day1.
    /// </summary>
    public static MainWnd NewWnd()
    {
      NewDatabase();
      DDsql.Exec(@"INSERT INTO paymode(name) VALUES('现金'), ('微信');
        INSERT INTO menulb(name) VALUES('热菜'), ('酒水');
        INSERT INTO dish(name, menulbid, price) VALUES('宫保鸡丁', 1, 28), ('啤酒', 2, 8);
        INSERT INTO kefang(name) VALUES('A1');
        INSERT INTO bill VALUES(1, 1, 1, 1, 4, '2026-12-01 11:00:00', '2026-12-01 12:00:00', 64),
          (2, 1, 1, 2, 2, '2026-12-02 18:00:00', '2026-12-02 19:00:00', 36),
          (3, 1, 1, NULL, 3, '2026-12-02 20:00:00', NULL, 8),
          (4, 1, 1, 1, 9, '2026-11-30 11:00:00', '2026-11-30 12:00:00', 80);
        INSERT INTO billitem(billid, dishid, qty, price) VALUES(1, 1, 2, 28), (1, 2, 1, 8), (2, 1, 1, 28), (2, 2, 1, 8),
          (3, 2, 1, 8), (4, 2, 10, 8);");
      return new MainWnd();
    }

    public static object Get(object obj, string strField)
    {
      // An unknown name makes GetField return null, so GetValue throws NullReferenceException.
      return obj.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);
    }

    public static object Call(object obj, string strMethod, params object[] args)
    {
      return obj.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(obj, args);
    }

    public static TabControl Tabs(MainWnd wnd)
    {
      return (TabControl)Get(wnd, "m_tabControl");
    }

    /// <summary>What the selected tab holds: a report, or a settings page.</summary>
    public static object Selected(MainWnd wnd)
    {
      // Only tabs made by ShowControlTab carry a DskSubPageItem in Tag.
      return ((DskSubPageItem)Tabs(wnd).SelectedTab.Tag).obj;
    }

    public static object Open(MainWnd wnd, WndType1 type1, int type2)
    {
      MainSubWndType type = new MainSubWndType();
      type.type1 = type1;
      type.type2 = type2;
      wnd.DoMainCmd(null, type);
      // ShowControlTab selects the new tab; when no tab opens, this returns the object of the tab
      // selected before.
      return Selected(wnd);
    }

    /// <summary>A report's rows, a row's cells joined by '|', the rows by ';'.</summary>
    public static string Rows(IHoutai houtai)
    {
      DataTable table = (DataTable)Get(houtai, "m_table");
      string[] strRows = new string[table.Rows.Count];
      for (int i = 0; i < strRows.Length; i++)
      {
        // Cells a, b and c, d give "a|b;c|d".
        strRows[i] = String.Join("|", table.Rows[i].ItemArray);
      }
      return String.Join(";", strRows);
    }

    public static string Scalar(string strSql)
    {
      // First cell of the first row; no rows throws.
      return Convert.ToString(DDsql.GetTable(strSql).Rows[0][0]);
    }
  }
}

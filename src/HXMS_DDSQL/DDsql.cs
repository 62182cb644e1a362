using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace HXMS_DDSQL
{
  /// <summary>
  /// The database hxms.db in the application folder. Values go in as parameters @p0, @p1, ...
  /// </summary>
  public static class DDsql
  {
    private static string g_strConn;

    /// <summary>
    /// Opens hxms.db in strAppPath; a missing database is created from hxms.sql there.
    /// </summary>
    public static void Read_SystemInfo(string strAppPath)
    {
      string strDb = Path.Combine(strAppPath, "hxms.db");
      bool bNew = !File.Exists(strDb);
      g_strConn = "Data Source=" + strDb + ";Version=3";
      if (bNew)
      {
        Exec(File.ReadAllText(Path.Combine(strAppPath, "hxms.sql")));
      }
    }

    public static SqliteConnection NewConnection()
    {
      return new SqliteConnection(g_strConn);
    }

    private static SqliteCommand NewCommand(SqliteConnection conn, string strSql, object[] args)
    {
      SqliteCommand cmd = new SqliteCommand(strSql, conn);
      for (int i = 0; i < args.Length; i++)
      {
        cmd.Parameters.AddWithValue("@p" + i, args[i]);
      }
      return cmd;
    }

    public static DataTable GetTable(string strSql, params object[] args)
    {
      using (SqliteConnection conn = NewConnection())
      using (SqliteDataAdapter adapter = new SqliteDataAdapter(NewCommand(conn, strSql, args)))
      {
        DataTable table = new DataTable();
        adapter.Fill(table);
        return table;
      }
    }

    public static int Exec(string strSql, params object[] args)
    {
      using (SqliteConnection conn = NewConnection())
      {
        conn.Open();
        return NewCommand(conn, strSql, args).ExecuteNonQuery();
      }
    }

    /// <summary>
    /// A value of table sysinfo, "" when it is not set.
    /// </summary>
    public static string GetSysInfo(string strName)
    {
      DataTable table = GetTable("SELECT value FROM sysinfo WHERE name=@p0", strName);
      return table.Rows.Count > 0 ? Convert.ToString(table.Rows[0][0]) : "";
    }

    public static void SetSysInfo(string strName, string strValue)
    {
      Exec("INSERT OR REPLACE INTO sysinfo(name, value) VALUES(@p0, @p1)", strName, strValue);
    }
  }
}

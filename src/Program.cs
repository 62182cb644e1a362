/*
 * Entry point: loads configuration and system info, then signs the user in from three command-line
 * arguments or through the login dialog. The user is stored in HTGLItem.QuanJu and MainWnd runs.
 * ExitCfg runs after the form closes or after a failed login.
 */
using System;
using System.Windows.Forms;
using Dsk4Cfg;
using DskLogin2Lib;

namespace DskMain
{
  static class Program
  {
    /// <summary>
    /// 应用程序的主入口点。
    /// </summary>
    [STAThread]
    static void Main(string[] strParam)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Gereral.g_strAppPath = DSK_CON.Module.GetAppPath();
      Gereral.LoadCfg();
      HXMS_DDSQL.DDsql.Read_SystemInfo(Gereral.g_strAppPath);
      // With exactly three arguments, for example "3 1001 pass", CheckUser validates user 1001,
      // and a code of 0 opens MainWnd straight into Houtai window type 3. Any other argument count
      // goes through the login dialog.
      if (strParam.Length == 3)
      {
        int type = Convert.ToInt32(strParam[0]);
        int usercode = HXMS_Control.CtlCfg.SafeToInt(strParam[1]);
        string pass = strParam[2];
        IDskLogin login = new DskLoginClass();
        int power = 0;
        int code = 0;
        int ygid = 0;
        string username = "";
        login.CheckUser(usercode, pass, ref username, ref ygid, ref code, ref power);
        if (code == 0)
        {

          HTGLItem.QuanJu.g_strName = username;
          HTGLItem.QuanJu.YGID = ygid;
          HTGLItem.QuanJu.g_nUserCode = usercode;
          MainSubWndType subwndtype = new MainSubWndType();
          subwndtype.type1 = WndType1.Houtai;
          subwndtype.type2 = type;
          MainWnd wnd = new MainWnd(subwndtype);
          Application.Run(wnd);
        }
        else
        {
          MessageBox.Show(Titles.UserError);
        }
      }
      else
      {
        if (Login())
        {
          Application.Run(new MainWnd());
        }
      }
      Gereral.ExitCfg();
    }
    /// <summary>
    /// Shows the login dialog. A returned code of 0 copies the logged-in user into the globals and
    /// lets the main window open.
    /// </summary>
    static bool Login()
    {
      IDskLogin login = new DskLoginClass();
      int code = 0;
      login.Power = 72;
      login.Title2 = "后台管理";
      login.ShowLogin(ref code);
      if (code == 0)
      {
        HTGLItem.QuanJu.YGID = login.YGID;
        HTGLItem.QuanJu.g_strName = login.UserName;
        HTGLItem.QuanJu.g_nUserCode = login.UserCode;
        return true;
      }
      return false;
    }
  }
}

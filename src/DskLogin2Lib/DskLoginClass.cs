/*
 * Checks a worker code and password against table worker and shows a modal login dialog. ShowLogin
 * builds the form. Its OK handler parses the code and calls Login, which runs CheckUser and then
 * tests the power bits. A failure shows the message for its code and keeps the dialog open. Power
 * and Title2 should be set before ShowLogin, and YGID, UserName and UserCode are meaningful only
 * after code 0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HXMS_DDSQL;

namespace DskLogin2Lib
{
  public interface IDskLogin
  {
    int Power { get; set; }
    string Title2 { get; set; }
    int YGID { get; }
    string UserName { get; }
    int UserCode { get; }
    void CheckUser(int usercode, string pass, ref string username, ref int ygid, ref int code, ref int power);
    void ShowLogin(ref int code);
  }

  /// <summary>
  /// Checks a worker of table worker. Codes: 0 accepted, 1 unknown user, 2 wrong password,
  /// 3 lacks the right Power, -1 cancelled.
  /// </summary>
  public class DskLoginClass : IDskLogin
  {
    /// <summary>
    /// Indexed by the failure codes 1 to 3. Entry 0 is never shown, because code 0 closes the
    /// dialog.
    /// </summary>
    private static readonly string[] g_strErrors = { "", "没有这个用户", "密码错误", "没有此项权限" };
    private int m_nPower;
    private string m_strTitle2 = "";
    private int m_nYGID;
    private string m_strUserName = "";
    private int m_nUserCode;

    public int Power { get { return m_nPower; } set { m_nPower = value; } }
    public string Title2 { get { return m_strTitle2; } set { m_strTitle2 = value; } }
    public int YGID { get { return m_nYGID; } }
    public string UserName { get { return m_strUserName; } }
    public int UserCode { get { return m_nUserCode; } }

    public void CheckUser(int usercode, string pass, ref string username, ref int ygid, ref int code, ref int power)
    {
      // Only Rows[0] is read, so if several workers share a code, the first row returned decides.
      DataTable table = DDsql.GetTable("SELECT id, name, password, power FROM worker WHERE code=@p0", usercode);
      if (table.Rows.Count == 0)
      {
        code = 1;
        return;
      }
      DataRow row = table.Rows[0];
      if (Convert.ToString(row["password"]) != pass)
      {
        code = 2;
        return;
      }
      // The ref outputs are written only on success. On codes 1 and 2, username, ygid and power
      // keep the caller's values.
      username = Convert.ToString(row["name"]);
      ygid = Convert.ToInt32(row["id"]);
      // A NULL power counts as 0, which passes Login's check only when Power is 0.
      power = row["power"] is DBNull ? 0 : Convert.ToInt32(row["power"]);
      code = 0;
    }

    /// <summary>
    /// The dialog's check: CheckUser, then the worker's power must hold every bit of Power. On
    /// success YGID, UserName and UserCode are set.
    /// </summary>
    internal int Login(int usercode, string pass)
    {
      string strName = "";
      int nYgid = 0, nCode = 0, nPower = 0;
      CheckUser(usercode, pass, ref strName, ref nYgid, ref nCode, ref nPower);
      // Example with Power 6: a worker power of 7 gives 7 & 6 = 6 and passes, while 5 gives 4 and
      // fails with code 3. A Power of 0 passes any worker.
      if (nCode == 0 && (nPower & m_nPower) != m_nPower)
      {
        nCode = 3;
      }
      // On failure the previous YGID, UserName and UserCode are left unchanged.
      if (nCode == 0)
      {
        m_nYGID = nYgid;
        m_strUserName = strName;
        m_nUserCode = usercode;
      }
      return nCode;
    }

    /// <summary>
    /// Shows the login dialog until a login is accepted (code 0) or cancelled (code -1).
    /// </summary>
    public void ShowLogin(ref int code)
    {
      Form dlg = new Form();
      dlg.Text = m_strTitle2;
      dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
      dlg.StartPosition = FormStartPosition.CenterScreen;
      dlg.ClientSize = new Size(280, 150);
      dlg.MaximizeBox = dlg.MinimizeBox = false;
      Label lblTitle = new Label { Text = m_strTitle2, Location = new Point(20, 12), AutoSize = true };
      lblTitle.Font = new Font(dlg.Font.FontFamily, 12, FontStyle.Bold);
      Label lblUser = new Label { Text = "员工编号:", Location = new Point(20, 50), AutoSize = true };
      TextBox txtUser = new TextBox { Location = new Point(100, 46), Width = 150 };
      Label lblPass = new Label { Text = "密码:", Location = new Point(20, 80), AutoSize = true };
      TextBox txtPass = new TextBox { Location = new Point(100, 76), Width = 150, PasswordChar = '*' };
      Button btnOK = new Button { Text = "确定", Location = new Point(90, 112) };
      Button btnCancel = new Button { Text = "取消", Location = new Point(175, 112), DialogResult = DialogResult.Cancel };
      dlg.Controls.AddRange(new Control[] { lblTitle, lblUser, txtUser, lblPass, txtPass, btnOK, btnCancel });
      dlg.AcceptButton = btnOK;
      dlg.CancelButton = btnCancel;
      // btnOK has no DialogResult of its own, so the dialog stays open unless this handler sets
      // one.
      btnOK.Click += delegate
      {
        int nUserCode;
        if (txtUser.Text.Trim() == "")
        {
          MessageBox.Show("请输入员工编号", m_strTitle2);
          return;
        }
        // A code that is not a number, or that overflows int, reports code 1 without any query.
        // The password is passed untrimmed.
        int nCode = int.TryParse(txtUser.Text.Trim(), out nUserCode) ? Login(nUserCode, txtPass.Text) : 1;
        if (nCode != 0)
        {
          MessageBox.Show(g_strErrors[nCode], m_strTitle2);
          // Selects the password text so the user can retype it at once.
          txtPass.SelectAll();
          return;
        }
        dlg.DialogResult = DialogResult.OK;
      };
      // Cancel, Escape and the close box all give a result other than OK, and so code -1.
      code = dlg.ShowDialog() == DialogResult.OK ? 0 : -1;
      // A form shown with ShowDialog is not disposed on close, so it is disposed here.
      dlg.Dispose();
    }
  }
}

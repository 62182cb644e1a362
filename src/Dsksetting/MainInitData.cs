/*
 * A settings page that deletes every row of billitem and bill after the user confirms a warning
 * box, while the other tables keep their rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HXMS_Control;
using HXMS_DDSQL;

namespace Dsksetting
{
  /// <summary>
  /// Deletes every bill and bill item; the base data stays.
  /// </summary>
  public class MainInitData : HXMSControl
  {
    public MainInitData()
    {
      Label lblInfo = new Label();
      lblInfo.Text = "数据初始化将删除所有单据及单据明细, 基础资料保留。";
      lblInfo.Location = new Point(20, 20);
      lblInfo.AutoSize = true;
      Button btnInit = new Button();
      btnInit.Text = "数据初始化";
      btnInit.Location = new Point(20, 50);
      btnInit.Width = 120;
      btnInit.Click += new EventHandler(btnInit_Click);
      this.Controls.Add(lblInfo);
      this.Controls.Add(btnInit);
    }

    private void btnInit_Click(object sender, EventArgs e)
    {
      // Only Yes runs InitData; No leaves the data untouched.
      if (MessageBox.Show("确定删除所有单据吗?", "数据初始化", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        InitData();
        MessageBox.Show("所有单据已删除", "数据初始化");
      }
    }

    /// <summary>
    /// Public and free of dialogs, so callers can clear the bills without the confirmation.
    /// </summary>
    public void InitData()
    {
      // Both deletes go in one Exec call, billitem rows before bill rows.
      DDsql.Exec("DELETE FROM billitem; DELETE FROM bill;");
    }
  }
}

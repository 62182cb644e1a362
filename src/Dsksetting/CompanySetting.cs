/*
 * A small fixed dialog for the shop name stored in sysinfo under ShopName. The constructor fills
 * the text box from GetShopName. OK writes the text back with SetSysInfo and closes with
 * DialogResult.OK. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HXMS_DDSQL;

namespace Dsksetting
{
  /// <summary>
  /// The shop name (sysinfo ShopName); OK stores it.
  /// </summary>
  public class CompanySetting : Form
  {
    private TextBox m_txtName = new TextBox();

    public CompanySetting()
    {
      this.Text = "公司";
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.StartPosition = FormStartPosition.CenterParent;
      this.MaximizeBox = this.MinimizeBox = false;
      this.ClientSize = new Size(300, 100);
      Label label = new Label();
      label.Text = "店名:";
      label.Location = new Point(15, 23);
      label.AutoSize = true;
      m_txtName.Location = new Point(70, 20);
      m_txtName.Width = 210;
      // GetSysInfo returns "" when ShopName has never been set, so the box then starts empty.
      m_txtName.Text = GetShopName();
      Button btnOK = new Button();
      btnOK.Text = "确定";
      btnOK.Location = new Point(120, 60);
      btnOK.Click += new EventHandler(btnOK_Click);
      Button btnCancel = new Button();
      btnCancel.Text = "取消";
      btnCancel.Location = new Point(205, 60);
      // Cancel closes the dialog through its DialogResult without a handler; OK has none, so it
      // closes only when btnOK_Click sets the form's result.
      btnCancel.DialogResult = DialogResult.Cancel;
      this.Controls.AddRange(new Control[] { label, m_txtName, btnOK, btnCancel });
      // Enter triggers OK and Esc triggers Cancel.
      this.AcceptButton = btnOK;
      this.CancelButton = btnCancel;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      DDsql.SetSysInfo("ShopName", m_txtName.Text);
      // Runs after the write, so if SetSysInfo throws, the dialog stays open.
      this.DialogResult = DialogResult.OK;
    }

    public static string GetShopName()
    {
      return DDsql.GetSysInfo("ShopName");
    }
  }
}

/*
 * A settings page for the ticket's title and footer texts. The constructor loads both from sysinfo
 * into multiline boxes, which start empty when unset. Only the SaveStatus override of the
 * HXMSControl hook writes both texts back; editing alone stores nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using HXMS_Control;
using HXMS_DDSQL;

namespace Dsksetting.Bill
{
  /// <summary>
  /// The title and footer of the 58 mm ticket (sysinfo TicketTitle, TicketFooter).
  /// </summary>
  public class PrintBill : HXMSControl
  {
    private TextBox m_txtTitle;
    private TextBox m_txtFooter;

    public PrintBill()
    {
      // With boxes 70 px high, the tops at 20 and 110 leave 20 px between the two fields.
      m_txtTitle = AddField("小票标题:", 20, DDsql.GetSysInfo("TicketTitle"));
      m_txtFooter = AddField("小票结尾:", 110, DDsql.GetSysInfo("TicketFooter"));
    }

    private TextBox AddField(string strLabel, int y, string strValue)
    {
      Label label = new Label();
      label.Text = strLabel;
      // The label sits 3 px lower than the box so its text lines up with the box's first line.
      label.Location = new Point(20, y + 3);
      label.AutoSize = true;
      TextBox text = new TextBox();
      text.Multiline = true;
      text.Text = strValue;
      text.Location = new Point(100, y);
      text.Size = new Size(300, 70);
      this.Controls.Add(label);
      this.Controls.Add(text);
      return text;
    }

    public override void SaveStatus()
    {
      DDsql.SetSysInfo("TicketTitle", m_txtTitle.Text);
      DDsql.SetSysInfo("TicketFooter", m_txtFooter.Text);
    }
  }
}

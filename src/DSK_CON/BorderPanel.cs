using System.Drawing;
using System.Windows.Forms;

namespace DSK_CON.Skin
{
  /// <summary>
  /// Draws a border round a control on its parent, which gets one pixel of padding for it; the
  /// control stays in its parent.
  /// </summary>
  public class BorderPanel : Panel
  {
    private Control m_subControl;

    public void SetSubControl(Control c)
    {
      m_subControl = c;
      c.Parent.Padding = new Padding(1);
      c.Parent.Paint += new PaintEventHandler(Parent_Paint);
    }

    private void Parent_Paint(object sender, PaintEventArgs e)
    {
      Rectangle rt = m_subControl.Bounds;
      rt.Inflate(1, 1);
      rt.Width -= 1;
      rt.Height -= 1;
      e.Graphics.DrawRectangle(SystemPens.ControlDark, rt);
    }
  }
}

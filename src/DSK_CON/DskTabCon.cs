using System.Drawing;
using System.Windows.Forms;

namespace DSK_CON
{
  /// <summary>
  /// Asked before a tab is closed by its close mark; false keeps the tab.
  /// </summary>
  public delegate bool PreRemoveTab(int nIndex);

  /// <summary>
  /// Owner-drawn tabs with the ImageList image, the title and a close mark.
  /// </summary>
  public class DskTabCon : TabControl
  {
    private static readonly int g_nMark = 12;
    public event PreRemoveTab PreRemoveTabPage;

    public DskTabCon()
    {
      // Room right of the title for the close mark.
      this.Padding = new Point(g_nMark + 6, 4);
    }

    private Rectangle GetCloseRect(int nIndex)
    {
      Rectangle rt = GetTabRect(nIndex);
      return new Rectangle(rt.Right - g_nMark - 4, rt.Y + (rt.Height - g_nMark) / 2, g_nMark, g_nMark);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      TabPage page = this.TabPages[e.Index];
      Rectangle rt = e.Bounds;
      Graphics gs = e.Graphics;
      int x = rt.X + 2;
      if (this.ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < this.ImageList.Images.Count)
      {
        Image img = this.ImageList.Images[page.ImageIndex];
        gs.DrawImage(img, x, rt.Y + (rt.Height - img.Height) / 2, img.Width, img.Height);
        x += img.Width + 2;
      }
      StringFormat sf = new StringFormat();
      sf.LineAlignment = StringAlignment.Center;
      gs.DrawString(page.Text, this.Font, Brushes.Black, new RectangleF(x, rt.Y, rt.Right - g_nMark - 4 - x, rt.Height), sf);
      sf.Dispose();
      Rectangle rc = GetCloseRect(e.Index);
      using (Pen pen = new Pen(Color.DimGray, 2))
      {
        gs.DrawLine(pen, rc.Left + 2, rc.Top + 2, rc.Right - 2, rc.Bottom - 2);
        gs.DrawLine(pen, rc.Right - 2, rc.Top + 2, rc.Left + 2, rc.Bottom - 2);
      }
    }

    /// <summary>
    /// A click on a close mark removes that tab when PreRemoveTabPage allows it.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      for (int i = 0; i < this.TabCount; i++)
      {
        if (GetCloseRect(i).Contains(e.Location))
        {
          if (PreRemoveTabPage == null || PreRemoveTabPage(i))
          {
            this.TabPages.RemoveAt(i);
          }
          return;
        }
      }
      base.OnMouseClick(e);
    }
  }

  public class DskSplitCon : SplitContainer
  {
  }
}

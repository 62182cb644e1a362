using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSK_CON
{
  /// <summary>
  /// An image with a value that belongs to it.
  /// </summary>
  [Serializable]
  public class DskImageItem
  {
    public Image Image;
    public Object objTag;
  }

  /// <summary>
  /// An item of DskListBoxVariable: it gives its own height, drawing and click.
  /// </summary>
  [Serializable]
  public abstract class DskListBoxVariableItem
  {
    public string strTitle = "";
    /// <summary>True while the mouse is over the item.</summary>
    public bool bHot;

    public abstract int GetHeight();
    public abstract bool DrawItem(DrawItemEventArgs e);
    public abstract Boolean DoClickEvent(Object param1, int param2);
  }

  /// <summary>
  /// A list of DskListBoxVariableItem, each with its own height.
  /// </summary>
  public class DskListBoxVariable : ListBox
  {
    private int m_nHot = -1;

    public DskListBoxVariable()
    {
      this.DrawMode = DrawMode.OwnerDrawVariable;
    }

    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
      e.ItemHeight = ((DskListBoxVariableItem)this.Items[e.Index]).GetHeight();
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      if (e.Index < 0 || e.Index >= this.Items.Count)
      {
        return;
      }
      e.DrawBackground();
      ((DskListBoxVariableItem)this.Items[e.Index]).DrawItem(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      SetHot(IndexFromPoint(e.Location));
      base.OnMouseMove(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      SetHot(-1);
      base.OnMouseLeave(e);
    }

    private void SetHot(int nIndex)
    {
      if (nIndex == m_nHot)
      {
        return;
      }
      m_nHot = nIndex;
      for (int i = 0; i < this.Items.Count; i++)
      {
        ((DskListBoxVariableItem)this.Items[i]).bHot = (i == nIndex);
      }
      Invalidate();
    }
  }

  /// <summary>
  /// Large icons in groups; each item's Tag is a DskImageItem.
  /// </summary>
  public class DskImageView : ListView
  {
    public DskImageView()
    {
      this.View = View.LargeIcon;
      this.LargeImageList = new ImageList();
      this.LargeImageList.ImageSize = new Size(32, 32);
      this.LargeImageList.ColorDepth = ColorDepth.Depth24Bit;
    }

    /// <summary>
    /// Adds an item with the image of strImagePath; a missing image is logged and the item has none.
    /// </summary>
    public ListViewItem AddItem(string strTitle, string strImagePath, Object objTag)
    {
      DskImageItem imgItem = new DskImageItem();
      imgItem.objTag = objTag;
      int nImage = -1;
      try
      {
        imgItem.Image = Image.FromFile(strImagePath);
        this.LargeImageList.Images.Add(imgItem.Image);
        nImage = this.LargeImageList.Images.Count - 1;
      }
      catch (Exception e)
      {
        Dsk_Error.Error.DoError_Log(e);
      }
      ListViewItem item = new ListViewItem(strTitle, nImage);
      item.Tag = imgItem;
      this.Items.Add(item);
      return item;
    }

    protected override void OnDrawItem(DrawListViewItemEventArgs e)
    {
      e.DrawDefault = true;
      base.OnDrawItem(e);
    }
  }
}

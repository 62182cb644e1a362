/*
 * A serializable shortcut row for the left list. It draws an optional image followed by its title,
 * and on click it sends the image and objTag to MainWnd.DoMainCmd.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DSK_CON;


namespace DskMain
{
	[Serializable]
	internal class NaviListBoxButtonItem : DskListBoxVariableItem
	{
        public static readonly int g_nImageWidth = 32;
		public static readonly int g_nImageHeight = 32;
		private Image img;

		public Object objTag;
		private static readonly int g_nEdge = 1;

		public NaviListBoxButtonItem()
		{
		}

		public Image Image
		{
			get
			{
				return img;
			}
			set
			{
				img = value;
			}
		}

		/// <summary>
		/// The height is the image height plus one edge pixel on each side: a 32-pixel image gives
		/// 34, and a row with no image gives 0.
		/// </summary>
		public override int GetHeight()
		{
			if (img != null)
			{
			    return img.Height + g_nEdge*2;
			}
			return 0;
		}
		
		public override bool DrawItem(DrawItemEventArgs e)
		{
			Rectangle rt = e.Bounds;
			Graphics gs = e.Graphics;
			
			if (img != null)
			{
				gs.DrawImage(img, rt.X+g_nEdge, rt.Y+g_nEdge, img.Width, img.Height);
				// The title starts right after the image width; the edge offset is not added.
				rt.X += img.Width;
				rt.Width -= img.Width;
			}

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			// Hot rows draw the title 1.2 times larger, bold and underlined.
			if (bHot)
			{
				Font font = new Font(e.Font.FontFamily, 
					(float)(e.Font.Size*1.2), FontStyle.Bold|FontStyle.Underline);
				gs.DrawString(strTitle, font, Brushes.Black, rt, sf);
				font.Dispose();
			}
            else
            {
				gs.DrawString(strTitle, e.Font, Brushes.Black, rt, sf);
            }
			sf.Dispose();
			return true;
		}

		/// <summary>
		/// param1 must be a MainWnd and objTag a MainSubWndType, or the casts throw.
		/// </summary>
		public override Boolean DoClickEvent(Object param1, int param2)
		{
			MainWnd pMainWnd = (MainWnd)param1;
			pMainWnd.DoMainCmd(img, (MainSubWndType)objTag);
			return true;
		}
	}
}

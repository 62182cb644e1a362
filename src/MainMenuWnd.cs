/*
 * Builds the main menu page: a split view with a list of user shortcuts on the left and an image
 * view of grouped navigation items on the right. Clicking a navigation item, or a shortcut without
 * Ctrl held, sends the item's image and MainSubWndType to MainWnd.DoMainCmd. Ctrl plus mouse-down
 * drags a navigation item onto the left list, which adds a NaviListBoxButtonItem copy of it there.
 * SaveStatus writes the shortcut list to tmp\mainwnd.dat and LoadStatus reads it back, so both
 * must keep the same record layout. InitSuperItem and InitConItem fill the right view's groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using HXMS_Control;
using DSK_CON;
using DSK_CON.Skin;
using DskMgr;
using Dsk_Error;
using DSKData;

namespace DskMain
{
    internal class MainMenuWnd : HXMSControl  
	{
		protected MainWnd m_pMainWnd;
		private DskSplitCon m_splitMain;
		private DskListBoxVariable m_listLeft;
		private DskImageView m_lvNavi;
		/// <summary>
		/// Data format key for drag data; it matches the ListViewItem type passed to DoDragDrop, so
		/// drags from the navigation view are the only ones the left list accepts.
		/// </summary>
		private static readonly string g_strcontrolformat = "System.Windows.Forms.ListViewItem";

		private BorderPanel m_leftPanel;
		private BorderPanel m_rightPanel;

		public MainMenuWnd(MainWnd pMainWnd)
		{
			m_pMainWnd = pMainWnd;
			InitializeComponent();

			// Without AllowDrop the list raises no DragOver or DragDrop events.
			m_listLeft.AllowDrop = true;
			m_lvNavi.MouseDown += new MouseEventHandler(lvNavi_MouseDown);
			m_lvNavi.MouseClick += new MouseEventHandler(lvNavi_MouseClick);
			m_lvNavi.MouseMove += lvNavi_MouseMove;

			m_listLeft.DragOver += new DragEventHandler(listLeft_DragOver);
			m_listLeft.DragDrop += new DragEventHandler(listLeft_DragDrop);
			m_listLeft.SelectionMode = SelectionMode.One;
			
			// The context menu's single Delete entry removes whichever item is selected.
			m_listLeft.ContextMenu = new ContextMenu();
			m_listLeft.Click += new EventHandler(listLeft_Click);
			MenuItem mi = new MenuItem();
			m_listLeft.ContextMenu.MenuItems.Add(mi);
			mi.Text = Titles.Delete;
			mi.Click += new EventHandler(listLeftitemDel_Click);

			m_leftPanel = new BorderPanel();
			m_leftPanel.SetSubControl(m_listLeft);
			m_rightPanel = new BorderPanel();
			m_rightPanel.SetSubControl(m_lvNavi);

			this.Controls.Add(m_splitMain);
		}

		/// <summary>
		/// Gives the image view focus as soon as the pointer moves over it, without needing a
		/// click.
		/// </summary>
		void lvNavi_MouseMove(object sender, MouseEventArgs e)
		{
			if (!m_lvNavi.Focused)
			{
				m_lvNavi.Focus();
			}
		}

		private void listLeft_Click(object sender, System.EventArgs e)
		{
			// A click with Ctrl held only selects the item and does not run its command.
			if(this.m_listLeft.SelectedItem!=null&&(Control.ModifierKeys & Keys.Control)!=Keys.Control)
			{
				DskListBoxVariableItem vitem = (DskListBoxVariableItem)(this.m_listLeft.SelectedItem);
				// The main window is passed as param1; NaviListBoxButtonItem.DoClickEvent casts it
				// back to MainWnd.
				vitem.DoClickEvent(this.m_pMainWnd, 0);
			}
		}

		private void listLeftitemDel_Click(object sender, System.EventArgs e)
		{
			if (this.m_listLeft.SelectedItem!=null)
			{
				this.m_listLeft.Items.Remove(this.m_listLeft.SelectedItem);
			}
		}

		private void lvNavi_MouseClick(object sender, MouseEventArgs e)
		{
			// Clicks on empty space hit no item and do nothing.
			ListViewHitTestInfo hitTest = m_lvNavi.HitTest(e.Location);
			if (hitTest.Item!=null)
			{
				// The item's Tag must be a DskImageItem whose objTag is a MainSubWndType, or these
				// casts throw.
				DskImageItem item = (DskImageItem)(hitTest.Item.Tag);
				MainSubWndType t = (MainSubWndType)(item.objTag);
				this.m_pMainWnd.DoMainCmd(item.Image, t);
			}
		}
		
		private void lvNavi_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo hitTest = m_lvNavi.HitTest(e.Location);
			// A plain press is left to lvNavi_MouseClick; only a Ctrl press starts a drag.
			if (hitTest.Item!=null && (Control.ModifierKeys & Keys.Control)==Keys.Control)
			{
				this.DoDragDrop(hitTest.Item, DragDropEffects.Copy);	
			}			
		}
		
		private void listLeft_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(g_strcontrolformat)) 
			{
				ListViewItem item = (ListViewItem)(e.Data.GetData(g_strcontrolformat));
				try
				{
					DskImageItem imgItem = (DskImageItem)(item.Tag);
					NaviListBoxButtonItem itemN = new NaviListBoxButtonItem();
					itemN.strTitle = item.Text;
					System.Drawing.Image img = imgItem.Image;
					if(img!=null)
					{
						// Scales the image to 32x32, so the new list row is 34 pixels high (32
						// plus one edge pixel above and below).
						System.Drawing.Image imgN = new Bitmap(img, NaviListBoxButtonItem.g_nImageWidth, NaviListBoxButtonItem.g_nImageHeight);
						itemN.Image = imgN;
					}
					// Copying objTag makes the shortcut run the same command as the navigation
					// item it came from.
					itemN.objTag = imgItem.objTag;
					this.m_listLeft.Items.Add(itemN);
				}
				catch(System.Exception ex)
				{
					// Any failed cast or bitmap error is reported, and nothing is added to the
					// list.
					MessageBox.Show("拖放错误:");
					Error.DoError_Show(ex);
				}
		
			}			
		}

		private void listLeft_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(g_strcontrolformat)) 
			{
				// If Effect is not set, it stays None and the drop is refused.
				e.Effect = DragDropEffects.Copy;			
			}
			
		}
		protected string GetTmpFilPath()
		{
		    // The path is built by plain concatenation, so this works only if GetAppPath ends with
		    // a separator.
		    return Module.GetAppPath() + "tmp\\mainwnd.dat";
			
		}
		public override void LoadStatus()
		{
			this.MinimumSize = Dsk4Cfg.Gereral.szMinWin;

			m_splitMain.Panel1MinSize = Dsk4Cfg.Gereral.nMinSplitter;
			// Keeps the left list's width fixed while the window is resized.
			m_splitMain.FixedPanel = FixedPanel.Panel1;
			m_lvNavi.Focus();
			Stream stream = null;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				stream = new FileStream(GetTmpFilPath(),
					FileMode.Open,
					FileAccess.Read, FileShare.Read);
				// SaveStatus writes the count as a string; Convert.ToInt32 parses it back.
				int nCount = Convert.ToInt32(formatter.Deserialize(stream));
				for(int i = 0; i < nCount; i++)
				{
					String strType = (String)formatter.Deserialize(stream);
					// Each record is a type-name string followed by the item. Only records whose
					// name contains NaviListBoxButtonItem are deserialized and added.
					if(strType.Contains("NaviListBoxButtonItem"))
					{
						NaviListBoxButtonItem item = (NaviListBoxButtonItem)formatter.Deserialize(stream);
						// Clears the hot flag so no loaded item starts out drawn bold and
						// underlined.
						item.bHot = false;
						this.m_listLeft.Items.Add(item);
					}
				}
			}
			catch(FileNotFoundException ex)
			{
				Error.DoError_Log(ex);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show("加载配置错误:");
				Error.DoError_Show(ex);
			}
			finally
			{
				// Closed also when a corrupt file makes loading throw.
				if(stream != null)
					stream.Close();
			}
			

		}

		public override void SaveStatus()
		{
			Stream stream = null;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// FileMode.Create truncates any existing file, so every save rewrites the whole
				// list.
				stream = new FileStream(GetTmpFilPath(),
					FileMode.Create,
					FileAccess.Write, FileShare.None);
				int nCount = this.m_listLeft.Items.Count;
				formatter.Serialize(stream, nCount.ToString());
				for(int i = 0; i < nCount; i++)
				{
					// Writes, in order, the type name and then the item, matching the reads in
					// LoadStatus.
					DskListBoxVariableItem item = (DskListBoxVariableItem)this.m_listLeft.Items[i];
					formatter.Serialize(stream, item.GetType().ToString());
					formatter.Serialize(stream, item);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(Titles.SaveCfgFailed, ex.Message);
			}
			finally
			{
				// Closed also when a failed save throws, so the file is not left locked.
				if(stream != null)
					stream.Close();
			}			
		}

		/// <summary>
		/// Adds a group of three Setting items. For each one, the English name fills the image path
		/// format and the display name becomes the title.
		/// </summary>
		public void InitSuperItem()
		{
			string strPath = Module.GetAppPath();
			string sImagePath = strPath + MainWnd.g_strImgPath;

			String strImgName = null;

			MainSubWndType subType;
			ListViewGroup newGroup = new ListViewGroup(Titles.SuperGroup);
			this.m_lvNavi.Groups.Add(newGroup);

			int[] nSuperTypes = {(int)SettingType.GongSi,(int)SettingType.DayGeGu,BaseTypeComm.g_nInitData};
	
			foreach (int j in nSuperTypes)
			{
				strImgName = BaseTypeComm.g_strNames_en[j];
				subType = new MainSubWndType();
				subType.type1 = WndType1.Setting;
				subType.type2 = j;
				ListViewItem item = m_lvNavi.AddItem(BaseTypeComm.g_strNames[j], 
					String.Format(sImagePath, strImgName), subType);
				item.Group = newGroup;
			}
		}

		/// <summary>
		/// Fills two groups: Houtai entries 1 to Houtai_Count-1, then Setting entries 1 to
		/// SettCount-1 minus ViewDay and SplitTicket.
		/// </summary>
		public void InitConItem()
		{

			int nCount = (int)WndType2.Houtai_Count;
			string strPath = Module.GetAppPath();
			string sImagePath = strPath + MainWnd.g_strImgPath;

			int i = 0;

			String strImgName = null;

			MainSubWndType subType;
			ListViewGroup newGroup = new ListViewGroup(Titles.Houtai);
			this.m_lvNavi.Groups.Add(newGroup);

			// Starting at 1 leaves index 0 out of both groups.
			i = 1;
			while ( i < nCount)
			{
				strImgName = HXMS_Control.MainConStr.strImages[i];
				subType = new MainSubWndType();
				subType.type1 = WndType1.Houtai;
				subType.type2 = i;
				ListViewItem item = m_lvNavi.AddItem(HXMS_Control.MainConStr.strTitles[i], 
					String.Format(sImagePath, strImgName), subType);
				item.Group = newGroup;
				i++;
			}
			newGroup = new ListViewGroup(Titles.Setting);
			this.m_lvNavi.Groups.Add(newGroup);
			nCount = (int)SettingType.SettCount;
			i = 1;
			while ( i < nCount)
			{

				// Each skipped case increments i before continue; without that the loop would
				// never end.
				switch(i)
				{
					case (int)SettingType.ViewDay:
						i++;
						continue;
					case (int)SettingType.SplitTicket:
						i++;
						continue;
					default:
						break;
				}
				subType = new MainSubWndType();
				subType.type1 = WndType1.Setting;
				subType.type2 = i;
				strImgName = BaseTypeComm.g_strNames_en[i];
				string name;
				// ViewStock and RenCount take their titles from the matching WndType2 entries, but
				// their images still come from the SettingType index.
				if(i == (int)SettingType.ViewStock)
				{
					name = BaseTypeComm.g_strNames[(int)WndType2.Houtai_ViewStock];
				}
				else if(i == (int)SettingType.RenCount)
				{
					name = BaseTypeComm.g_strNames[(int)WndType2.Houtai_RenCount];
				}
				else
				{
					name = BaseTypeComm.g_strNames[i];
				}
				ListViewItem item = m_lvNavi.AddItem(name, 
					String.Format(sImagePath, strImgName), subType);
				item.Group = newGroup;
				i++;
			}
		}

		private void InitializeComponent()
		{
			this.m_splitMain = new DskSplitCon();
			this.m_listLeft = new DskListBoxVariable();
			this.m_lvNavi = new DskImageView();
			this.m_splitMain.Panel1.SuspendLayout();
			this.m_splitMain.Panel2.SuspendLayout();
			this.m_splitMain.SuspendLayout();

			this.m_splitMain.Dock = DockStyle.Fill;
			this.m_splitMain.Location = new Point(3, 3);
			this.m_splitMain.Name = "m_splitMain";
			this.m_splitMain.SplitterWidth = 8;
			this.m_splitMain.Panel1.Controls.Add(this.m_listLeft);
			this.m_splitMain.Panel2.Controls.Add(this.m_lvNavi);
			this.m_splitMain.Size = new Size(521, 318);
			this.m_splitMain.TabIndex = 0;

			this.m_listLeft.Dock = DockStyle.Fill;
			this.m_listLeft.Location = new Point(0, 0);
			this.m_listLeft.Name = "m_listLeft";
			this.m_listLeft.Size = new Size(180, 200);
			this.m_listLeft.TabIndex = 0;

			this.m_lvNavi.Dock = DockStyle.Fill;
			this.m_lvNavi.Location = new Point(0, 0);
			this.m_lvNavi.Name = "m_lvNavi";
			this.m_lvNavi.OwnerDraw = true;
			this.m_lvNavi.Size = new Size(344, 318);
			this.m_lvNavi.TabIndex = 0;
			this.m_lvNavi.UseCompatibleStateImageBehavior = false;

			this.m_splitMain.Panel1.ResumeLayout(false);
			this.m_splitMain.Panel2.ResumeLayout(false);
			this.m_splitMain.ResumeLayout(false);
		}
	}
}

/*
 * Shows one report: DDsql.GetTable runs the SQL with the two date pickers and the status combo as
 * parameters, the grid binds the table, and the same rows feed a ZedGraph chart. Filter changes
 * rerun the query only after SetInitFinish, so the host can set dates and status first without
 * extra queries. Cmd dispatches export, print, page setup and view change, and the view index
 * persists per report type in a file under tmp. Print fills m_printLines once, and doc_PrintPage
 * consumes them page by page through m_nPrintLine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using HXMS_Control;
using HXMS_DDSQL;
using Dsk_Error;
using Label = System.Windows.Forms.Label;

namespace DskMgr
{
  /// <summary>
  /// One report: its query's rows for the chosen dates and data status, as a grid or a chart.
  /// </summary>
  public class HoutaiWnd : UserControl, IHoutai
  {
    /// <summary>
    /// Pie slices cycle through these colours, so the seventh slice reuses the first.
    /// </summary>
    private static readonly Color[] g_colors = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod };
    private DskMainCon m_type;
    private string m_strSql;
    private string m_strAppPath;
    private DateTimePicker m_dtStart = new DateTimePicker();
    private DateTimePicker m_dtEnd = new DateTimePicker();
    private ComboBox m_cbStatus = new ComboBox();
    private DataGridView m_grid = new DataGridView();
    private ZedGraphControl m_graph = new ZedGraphControl();
    private DataTable m_table = new DataTable();
    private PrintDocument m_doc = new PrintDocument();
    /// <summary>
    /// Each entry is one printed line, and its cells share the line width equally.
    /// </summary>
    private List<string[]> m_printLines = new List<string[]>();
    /// <summary>
    /// The next line to print. It carries over between PrintPage calls so each page continues where
    /// the last stopped.
    /// </summary>
    private int m_nPrintLine;
    /// <summary>
    /// Read by doc_PrintPage to choose the small ticket font.
    /// </summary>
    private bool m_bTicket;
    /// <summary>
    /// The view index is 0 for the grid and 1 to 3 for the charts, set by Cmd 32 or by
    /// LoadUIStatus.
    /// </summary>
    private int m_nView;
    private bool m_bInitFinish;
    private OnCreateNewMgr m_NewMgr;
    private ShowNewMgrWnd m_ShowMgr;
    private ShowStatusText m_ShowStatusText;

    public HoutaiWnd(DskMainCon type, string strSql, string strAppPath)
    {
      m_type = type;
      m_strSql = strSql;
      m_strAppPath = strAppPath;

      m_grid.Dock = DockStyle.Fill;
      m_grid.ReadOnly = true;
      m_grid.AllowUserToAddRows = false;
      m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      m_grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
      // The graph stays visible (under Mono a ZedGraphControl made hidden never paints); added
      // after the grid, it gets the room only while the grid is hidden.
      m_graph.Dock = DockStyle.Fill;
      m_cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
      m_cbStatus.Items.AddRange(new object[] { "未结单据", "已结单据" });
      // Index 1 is passed as @p2, matching the settled bills of the report filter. Setting it here
      // raises SelectedIndexChanged, but Filter_Changed ignores it before SetInitFinish.
      m_cbStatus.SelectedIndex = 1;
      m_dtStart.Format = m_dtEnd.Format = DateTimePickerFormat.Short;
      m_dtStart.Width = m_dtEnd.Width = 110;
      m_dtStart.ValueChanged += new EventHandler(Filter_Changed);
      m_dtEnd.ValueChanged += new EventHandler(Filter_Changed);
      m_cbStatus.SelectedIndexChanged += new EventHandler(Filter_Changed);

      FlowLayoutPanel panel = new FlowLayoutPanel();
      panel.Dock = DockStyle.Top;
      panel.Height = 30;
      panel.Controls.AddRange(new Control[] { NewLabel("开始日期"), m_dtStart, NewLabel("结束日期"), m_dtEnd, NewLabel("数据状态"), m_cbStatus });
      this.Controls.Add(m_grid);
      this.Controls.Add(m_graph);
      // The top panel is added last, so docking lays it out before the two Fill controls, and they
      // take the remaining space.
      this.Controls.Add(panel);
      // The same handler serves the ticket documents that Print creates.
      m_doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
    }

    private static Label NewLabel(string strText)
    {
      Label label = new Label();
      label.Text = strText;
      label.AutoSize = true;
      label.Margin = new Padding(6, 7, 0, 0);
      return label;
    }

    public OnCreateNewMgr CreateNewMgr { get { return m_NewMgr; } set { m_NewMgr = value; } }
    public ShowNewMgrWnd ShowMgrWnd { get { return m_ShowMgr; } set { m_ShowMgr = value; } }
    public ShowStatusText ShowStatusText { get { return m_ShowStatusText; } set { m_ShowStatusText = value; } }

    public void GetWindowTitle(ref string strTitle)
    {
      strTitle = MainConStr.strTitles[(int)m_type];
    }

    public IntPtr GetHwnd()
    {
      return this.Handle;
    }

    private string GetUIStatusPath()
    {
      // For example, a type value of 5 gives tmp/houtai5.dat. The tmp folder is not created here,
      // so if it is missing, SaveUIStatus only logs the error.
      return Path.Combine(Path.Combine(m_strAppPath, "tmp"), "houtai" + (int)m_type + ".dat");
    }

    /// <summary>
    /// The view index is kept per report type.
    /// </summary>
    public void LoadUIStatus()
    {
      try
      {
        if (File.Exists(GetUIStatusPath()))
        {
          m_nView = CtlCfg.SafeToInt(File.ReadAllText(GetUIStatusPath()).Trim());
        }
      }
      catch (Exception e)
      {
        Error.DoError_Log(e);
      }
    }

    public void SaveUIStatus()
    {
      try
      {
        File.WriteAllText(GetUIStatusPath(), m_nView.ToString());
      }
      catch (Exception e)
      {
        Error.DoError_Log(e);
      }
    }

    public void SetInitFinish()
    {
      m_bInitFinish = true;
    }

    private void Filter_Changed(object sender, EventArgs e)
    {
      if (m_bInitFinish)
      {
        UpdateData();
      }
    }

    public void UpdateData()
    {
      // The start day is taken from midnight and the end day up to 23:59:59, so equal dates cover
      // that one whole day. The status index becomes @p2.
      m_table = DDsql.GetTable(m_strSql, m_dtStart.Value.ToString("yyyy-MM-dd 00:00:00"),
        m_dtEnd.Value.ToString("yyyy-MM-dd 23:59:59"), m_cbStatus.SelectedIndex);
      m_grid.DataSource = m_table;
      ShowView();
      // The total sums the same value column the chart uses. Values 120 and 80.5 give 200.5, and
      // the format drops trailing zeros, so 200.0 shows as 200.
      if (m_ShowStatusText != null)
      {
        double dTotal = 0;
        int nValue = GetValueColumn();
        foreach (DataRow row in m_table.Rows)
        {
          dTotal += GetValue(row, nValue);
        }
        m_ShowStatusText(String.Format("{0}: 共 {1} 行, 合计 {2:0.##}", MainConStr.strTitles[(int)m_type], m_table.Rows.Count, dTotal), 0);
      }
    }

    /// <summary>
    /// The last numeric column, the one that charts and totals use; -1 when there is none.
    /// </summary>
    private int GetValueColumn()
    {
      // The scan runs from the right, so a report with count and amount columns totals and charts
      // the amount, such as the payment report's last column.
      for (int i = m_table.Columns.Count - 1; i >= 0; i--)
      {
        Type t = m_table.Columns[i].DataType;
        if (t == typeof(long) || t == typeof(int) || t == typeof(double) || t == typeof(decimal))
        {
          return i;
        }
      }
      return -1;
    }

    private static double GetValue(DataRow row, int nColumn)
    {
      // A missing value column or a NULL cell counts as 0.
      return nColumn < 0 || row[nColumn] is DBNull ? 0 : Convert.ToDouble(row[nColumn]);
    }

    public void SetDataStatus(int nStatus)
    {
      // Once init has finished, this change reruns the query through Filter_Changed.
      m_cbStatus.SelectedIndex = nStatus;
    }

    public void GetDataStatus(ref int nStatus)
    {
      nStatus = m_cbStatus.SelectedIndex;
    }

    public void SetDateTime(DateTime start, DateTime end)
    {
      // Each Value that actually changes raises ValueChanged, so after SetInitFinish this can run
      // the query up to twice.
      m_dtStart.Value = start;
      m_dtEnd.Value = end;
    }

    public void GetDateTime(ref DateTime start, ref DateTime end)
    {
      start = m_dtStart.Value;
      end = m_dtEnd.Value;
    }

    public void Cmd(int nParam1, int nParam2)
    {
      // Command 2 exports, 4 prints (a ticket when nParam2 is 1), 16 edits m_doc's page setup,
      // which later normal prints use, and 32 switches to view nParam2.
      switch (nParam1)
      {
        case 2:
          Export();
          break;
        case 4:
          Print(nParam2 == 1);
          break;
        case 16:
          PageSetupDialog dlg = new PageSetupDialog();
          dlg.Document = m_doc;
          dlg.ShowDialog();
          break;
        case 32:
          m_nView = nParam2;
          ShowView();
          break;
      }
    }

    public void Delete()
    {
      this.Dispose();
    }

    /// <summary>
    /// A YYTJ day opens that day's bills in a new tab.
    /// </summary>
    private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Only YYTJ rows open a day, and the header row (index -1) is ignored.
      if (m_type != DskMainCon.TYPE_YYTJ || e.RowIndex < 0)
      {
        return;
      }
      // Column 0 of the YYTJ query is the yyyy-MM-dd day text.
      DateTime day = DateTime.Parse(Convert.ToString(m_grid.Rows[e.RowIndex].Cells[0].Value));
      IHoutai houtai = (IHoutai)m_NewMgr(DskMainCon.TYPE_EVERYDAY_MGR_BILLS);
      // The new report gets this status and the one day as both start and end before the host
      // shows it.
      houtai.SetDataStatus(m_cbStatus.SelectedIndex);
      houtai.SetDateTime(day, day);
      m_ShowMgr(houtai, DskMainCon.TYPE_EVERYDAY_MGR_BILLS);
    }

    /// <summary>
    /// View 0 is the grid; 1 a line, 2 a pie and 3 a bar chart of the first column against the
    /// value column.
    /// </summary>
    private void ShowView()
    {
      // Hiding the grid lets the graph docked under it take the space.
      m_grid.Visible = m_nView == 0;
      GraphPane pane = m_graph.GraphPane;
      // The chart is rebuilt from scratch each time, so earlier curves and slices do not remain.
      pane.CurveList.Clear();
      pane.Title.Text = MainConStr.strTitles[(int)m_type];
      int nValue = GetValueColumn();
      int nCount = m_table.Rows.Count;
      string[] strLabels = new string[nCount];
      double[] dValues = new double[nCount];
      for (int i = 0; i < nCount; i++)
      {
        strLabels[i] = Convert.ToString(m_table.Rows[i][0]);
        dValues[i] = GetValue(m_table.Rows[i], nValue);
        if (m_nView == 2)
        {
          pane.AddPieSlice(dValues[i], g_colors[i % g_colors.Length], 0, strLabels[i]);
        }
      }
      string strName = nValue < 0 ? "" : m_table.Columns[nValue].ColumnName;
      if (m_nView == 1)
      {
        // With the x values null, the points follow row order, and the Text axis names them from
        // strLabels.
        pane.AddCurve(strName, null, dValues, Color.SteelBlue);
      }
      else if (m_nView == 3)
      {
        pane.AddBar(strName, null, dValues, Color.SteelBlue);
      }
      // The x axis title comes from the first column, and only when there are rows.
      pane.XAxis.Title.Text = nCount > 0 ? m_table.Columns[0].ColumnName : "";
      pane.YAxis.Title.Text = strName;
      pane.XAxis.Type = AxisType.Text;
      pane.XAxis.Scale.TextLabels = strLabels;
      // The axes are hidden for the pie chart.
      pane.XAxis.IsVisible = pane.YAxis.IsVisible = m_nView != 2;
      // AxisChange recomputes the scale ranges for the new data before the repaint.
      m_graph.AxisChange();
      m_graph.Invalidate();
    }

    private string[] GetHeader()
    {
      string[] strCells = new string[m_table.Columns.Count];
      for (int i = 0; i < strCells.Length; i++)
      {
        strCells[i] = m_table.Columns[i].ColumnName;
      }
      return strCells;
    }

    private static string[] GetCells(DataRow row)
    {
      // NULL cells convert to empty text.
      return Array.ConvertAll(row.ItemArray, new Converter<object, string>(Convert.ToString));
    }

    /// <summary>
    /// The rows as a CSV file that the user chooses.
    /// </summary>
    private void Export()
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.Filter = "CSV (*.csv)|*.csv";
      dlg.FileName = MainConStr.strTitles[(int)m_type] + ".csv";
      if (dlg.ShowDialog() != DialogResult.OK)
      {
        return;
      }
      List<string> strLines = new List<string>();
      strLines.Add(String.Join(",", Array.ConvertAll(GetHeader(), new Converter<string, string>(CsvCell))));
      foreach (DataRow row in m_table.Rows)
      {
        strLines.Add(String.Join(",", Array.ConvertAll(GetCells(row), new Converter<string, string>(CsvCell))));
      }
      // Encoding.UTF8 writes a byte order mark before the first line.
      File.WriteAllLines(dlg.FileName, strLines.ToArray(), Encoding.UTF8);
    }

    private static string CsvCell(string strCell)
    {
      // Cells holding a comma, quote or newline are quoted, with inner quotes doubled, so a"b
      // becomes "a""b".
      if (strCell.IndexOfAny(new char[] { ',', '"', '\n' }) < 0)
      {
        return strCell;
      }
      return "\"" + strCell.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Prints title, dates and rows on the default printer; a ticket is 58 mm wide and has the
    /// PrintBill title and footer round them.
    /// </summary>
    private void Print(bool bTicket)
    {
      m_printLines.Clear();
      if (bTicket)
      {
        AddPrintText(DDsql.GetSysInfo("TicketTitle"));
      }
      m_printLines.Add(new string[] { MainConStr.strTitles[(int)m_type] });
      m_printLines.Add(new string[] { m_dtStart.Value.ToShortDateString() + " - " + m_dtEnd.Value.ToShortDateString() });
      m_printLines.Add(GetHeader());
      foreach (DataRow row in m_table.Rows)
      {
        m_printLines.Add(GetCells(row));
      }
      // A normal print uses m_doc and its page setup. A ticket gets its own document sized to its
      // lines.
      PrintDocument doc = m_doc;
      if (bTicket)
      {
        AddPrintText(DDsql.GetSysInfo("TicketFooter"));
        doc = new PrintDocument();
        doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
        // Paper sizes are in hundredths of an inch, and 228 is about 58 mm. The height grows 20
        // per line, so 10 lines give 240.
        doc.DefaultPageSettings.PaperSize = new PaperSize("58mm", 228, 40 + 20 * m_printLines.Count);
        doc.DefaultPageSettings.Margins = new Margins(8, 8, 10, 10);
      }
      doc.DocumentName = MainConStr.strTitles[(int)m_type];
      // Both fields are set before Print because the PrintPage handler reads them. Resetting the
      // line index makes a reprint start from the top.
      m_bTicket = bTicket;
      m_nPrintLine = 0;
      try
      {
        doc.Print();
      }
      catch (Exception e)
      {
        Error.DoError_Show(e);
      }
    }

    private void AddPrintText(string strText)
    {
      // Trim also drops the '\r' of CRLF text, and blank lines are skipped.
      foreach (string strLine in strText.Split('\n'))
      {
        if (strLine.Trim() != "")
        {
          m_printLines.Add(new string[] { strLine.Trim() });
        }
      }
    }

    private void doc_PrintPage(object sender, PrintPageEventArgs e)
    {
      Font font = new Font(this.Font.FontFamily, m_bTicket ? 6 : 10);
      // Drawn in points (under Mono text does not follow the default unit when printing); the
      // margins come in hundredths of an inch.
      e.Graphics.PageUnit = GraphicsUnit.Point;
      Rectangle rtMargin = e.MarginBounds;
      // Multiplying by 0.72 turns hundredths of an inch into points, at 72 per inch: a margin of
      // 100 becomes 72.
      RectangleF rt = new RectangleF(rtMargin.X * 0.72f, rtMargin.Y * 0.72f, rtMargin.Width * 0.72f, rtMargin.Height * 0.72f);
      // The line height is the title's measured height plus 2.
      float fLine = e.Graphics.MeasureString(MainConStr.strTitles[(int)m_type], font).Height + 2;
      float y = rt.Top;
      StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
      // A line that would pass the bottom margin is left for the next page.
      while (m_nPrintLine < m_printLines.Count && y + fLine <= rt.Bottom)
      {
        string[] strCells = m_printLines[m_nPrintLine++];
        // For example, 4 cells on a 500-point width get 125 each, while one-cell lines such as the
        // title take the whole width.
        float fWidth = rt.Width / strCells.Length;
        for (int i = 0; i < strCells.Length; i++)
        {
          e.Graphics.DrawString(strCells[i], font, Brushes.Black, new RectangleF(rt.Left + i * fWidth, y, fWidth, fLine), sf);
        }
        y += fLine;
      }
      // While lines remain, PrintDocument calls this handler again, and it continues from
      // m_nPrintLine.
      e.HasMorePages = m_nPrintLine < m_printLines.Count;
    }
  }
}

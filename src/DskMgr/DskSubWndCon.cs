/*
 * Builds the SQL text of each report and wraps it in a HoutaiWnd, which runs it later with the
 * dates and status as parameters. Every query ends with the shared date and status filter. The
 * item-level reports start from g_strItems, and the category reports add a join to menulb after
 * it. LoadCfgData should run first, since every window built before it gets an empty application
 * path.
 */
namespace DskMgr
{
  /// <summary>
  /// Makes the reports: each is a HoutaiWnd with its query over bill and billitem. @p0 and @p1 are
  /// the start and end of the dates, @p2 the data status.
  /// </summary>
  public class DskSubWndCon : IDskSubWnd
  {
    /// <summary>Bills paid (or, while open, opened) in the dates, settled (1) or open (0).</summary>
    private const string g_strWhere = " WHERE COALESCE(b.paytime, b.opentime) BETWEEN @p0 AND @p1 AND (b.paytime IS NOT NULL) = @p2";
    /// <summary>
    /// The inner join drops items whose bill is missing. The left join keeps items whose dish is
    /// gone, with a NULL dish name.
    /// </summary>
    private const string g_strItems = " FROM billitem i JOIN bill b ON b.id = i.billid LEFT JOIN dish d ON d.id = i.dishid";
    private string m_strAppPath = "";

    public void LoadCfgData(string strAppPath)
    {
      m_strAppPath = strAppPath;
    }

    /// <summary>
    /// The report type chooses the window's title and its saved view file in HoutaiWnd.
    /// </summary>
    private IHoutai New(DskMainCon type, string strSql)
    {
      return new HoutaiWnd(type, strSql, m_strAppPath);
    }

    public IHoutai NewFTSK()
    {
      // One row per bill with its room, ordered by room name.
      return New(DskMainCon.TYPE_FTSK, "SELECT k.name 房台, b.id 单号, b.opentime 开台时间, b.guests 人数, b.total 金额 FROM bill b LEFT JOIN kefang k ON k.id = b.kefangid" + g_strWhere + " ORDER BY k.name");
    }

    public IHoutai NewSYQK()
    {
      // Bills with the same paymodeid form one group, and bills without a payment mode fall into
      // one NULL group.
      return New(DskMainCon.TYPE_SYQK, "SELECT p.name 付款方式, COUNT(*) 单数, SUM(b.total) 金额 FROM bill b LEFT JOIN paymode p ON p.id = b.paymodeid" + g_strWhere + " GROUP BY b.paymodeid");
    }

    public IHoutai NewYYTJ()
    {
      // substr keeps the first ten characters, the yyyy-MM-dd day, so the rows are one per day.
      // HoutaiWnd parses this first column when a row is double-clicked.
      return New(DskMainCon.TYPE_YYTJ, "SELECT substr(COALESCE(b.paytime, b.opentime), 1, 10) 日期, COUNT(*) 单数, SUM(b.guests) 人数, SUM(b.total) 金额 FROM bill b" + g_strWhere + " GROUP BY 1 ORDER BY 1");
    }

    public IHoutai NewCXPM()
    {
      // Ordered by total quantity, largest first.
      return New(DskMainCon.TYPE_CXPM, "SELECT d.name 菜品, SUM(i.qty) 数量" + g_strItems + g_strWhere + " GROUP BY i.dishid ORDER BY 2 DESC");
    }

    public IHoutai NewCPTJ()
    {
      // The amount is the sum of quantity times price over each dish's item lines.
      return New(DskMainCon.TYPE_CPTJ, "SELECT d.name 菜品, SUM(i.qty) 数量, SUM(i.qty * i.price) 金额" + g_strItems + g_strWhere + " GROUP BY i.dishid ORDER BY d.name");
    }

    public IHoutai NewCPLBSYTJ()
    {
      // The category is reached through the dish, so items whose dish is missing land in the NULL
      // category group.
      return New(DskMainCon.TYPE_CPLB_SY_TJ, "SELECT m.name 类别, SUM(i.qty * i.price) 金额" + g_strItems + " LEFT JOIN menulb m ON m.id = d.menulbid" + g_strWhere + " GROUP BY d.menulbid");
    }

    public IHoutai NewCPLBXSTJ()
    {
      return New(DskMainCon.TYPE_CPLB_XS_TJ, "SELECT m.name 类别, SUM(i.qty) 数量" + g_strItems + " LEFT JOIN menulb m ON m.id = d.menulbid" + g_strWhere + " GROUP BY d.menulbid");
    }

    public IHoutai NewFTTJ()
    {
      // One row per room, with bill count, guests and amount.
      return New(DskMainCon.TYPE_FTTJ, "SELECT k.name 房台, COUNT(*) 单数, SUM(b.guests) 人数, SUM(b.total) 金额 FROM bill b LEFT JOIN kefang k ON k.id = b.kefangid" + g_strWhere + " GROUP BY b.kefangid");
    }

    public IHoutai NewYGYJ()
    {
      // Groups the bills by the worker on each bill.
      return New(DskMainCon.TYPE_YGYJ, "SELECT w.name 员工, COUNT(*) 单数, SUM(b.total) 金额 FROM bill b LEFT JOIN worker w ON w.id = b.workerid" + g_strWhere + " GROUP BY b.workerid");
    }

    public IHoutai NewDaySale()
    {
      // One row per bill. HoutaiWnd also opens this report for a single day from a YYTJ row.
      return New(DskMainCon.TYPE_EVERYDAY_MGR_BILLS, "SELECT b.id 单号, k.name 房台, w.name 员工, p.name 付款方式, b.guests 人数, b.opentime 开台时间, b.paytime 结账时间, b.total 金额 FROM bill b LEFT JOIN kefang k ON k.id = b.kefangid LEFT JOIN worker w ON w.id = b.workerid LEFT JOIN paymode p ON p.id = b.paymodeid" + g_strWhere + " ORDER BY b.id");
    }

    public IHoutai NewCPCX()
    {
      // Every item line of the bills, with no grouping.
      return New(DskMainCon.TYPE_CPCX, "SELECT i.billid 单号, d.name 菜品, i.qty 数量, i.price 单价, i.qty * i.price 金额" + g_strItems + g_strWhere + " ORDER BY i.billid, i.id");
    }

    public IHoutai NewYYQK()
    {
      // A single summary row. The per-guest average is total over guests, for example 300 over 4
      // guests gives 75.
      return New(DskMainCon.TYPE_YYQK, "SELECT COUNT(*) 单数, SUM(b.guests) 人数, SUM(b.total) 金额, ROUND(SUM(b.total) / SUM(b.guests), 2) 人均 FROM bill b" + g_strWhere);
    }

    public IHoutai NewOrderSearch()
    {
      // The left join to billitem keeps bills that have no items, as one row with NULL item
      // columns. The bill total repeats on each item row.
      return New(DskMainCon.TYPE_ORDER_SEARCH, "SELECT b.id 单号, k.name 房台, b.opentime 开台时间, b.total 单据金额, d.name 菜品, i.qty 数量, i.price 单价, i.qty * i.price 金额 FROM bill b LEFT JOIN kefang k ON k.id = b.kefangid LEFT JOIN billitem i ON i.billid = b.id LEFT JOIN dish d ON d.id = i.dishid" + g_strWhere + " ORDER BY b.id, i.id");
    }
  }
}

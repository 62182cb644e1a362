using System.Windows.Forms;

namespace HXMS_Control
{
  /// <summary>
  /// A page of the main window that keeps its own state.
  /// </summary>
  public class HXMSControl : UserControl
  {
    public virtual void LoadStatus()
    {
    }

    public virtual void SaveStatus()
    {
    }
  }

  public static class CtlCfg
  {
    /// <summary>
    /// 0 when the text is not a number.
    /// </summary>
    public static int SafeToInt(string strValue)
    {
      int nValue;
      return int.TryParse(strValue, out nValue) ? nValue : 0;
    }
  }

  /// <summary>
  /// Titles and image names of the reports, indexed by DskMgr.DskMainCon; index 0 is unused.
  /// </summary>
  public static class MainConStr
  {
    public static readonly string[] strTitles = { "", "房台实况", "收银情况", "营业统计", "畅销排名", "菜品统计",
      "菜品类别收银统计", "菜品类别销售统计", "房台统计", "员工业绩", "每日营业单据", "菜品查询", "营业情况", "订单查询" };
    public static readonly string[] strImages = { "", "ftsk", "syqk", "yytj", "cxpm", "cptj",
      "cplbsytj", "cplbxstj", "fttj", "ygyj", "daysale", "cpcx", "yyqk", "ordersearch" };
  }
}

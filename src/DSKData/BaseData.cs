namespace DSKData
{
  /// <summary>
  /// Settings types; TYPE_PRINTSET has a page of its own, not a table.
  /// </summary>
  public enum BaseType
  {
    TYPE_DEPARTMENT = 1, TYPE_MENULB, TYPE_MENU, TYPE_AREA, TYPE_KEFANG, TYPE_CARD, TYPE_NOTE,
    TYPE_DELREASON, TYPE_WORKER, TYPE_MAKETYPE, TYPE_PRINTER, TYPE_PRINTSET, TYPE_PAYMODE, TYPE_CANDUAN
  }

  /// <summary>
  /// Values 1-14 are those of BaseType. Types after SettCount show only in the super list, or not
  /// at all.
  /// </summary>
  public enum SettingType
  {
    InitData = 15, ViewDay, SplitTicket, SettCount, GongSi, DayGeGu, ViewStock, RenCount
  }

  public enum WndType2
  {
    Houtai_Count = 14,
    Houtai_ViewStock = SettingType.ViewStock,
    Houtai_RenCount = SettingType.RenCount
  }

  /// <summary>
  /// Names of the settings types, indexed by SettingType.
  /// </summary>
  public static class BaseTypeComm
  {
    public const int g_nInitData = (int)SettingType.InitData;
    public static readonly string[] g_strNames = { "", "部门", "菜品类别", "菜品", "区域", "房台", "会员卡", "备注",
      "退菜原因", "员工", "做法", "打印机", "打印设置", "付款方式", "餐段", "数据初始化", "查看日期", "分单", "",
      "公司", "日沽清", "查看库存", "人数统计" };
    public static readonly string[] g_strNames_en = { "", "department", "menulb", "dish", "area", "kefang", "card", "note",
      "delreason", "worker", "maketype", "printer", "printset", "paymode", "canduan", "initdata", "viewday", "splitticket", "",
      "gongsi", "daygegu", "viewstock", "rencount" };
  }

  /// <summary>
  /// A table of base data, edited by Dsksetting.SettingWnd; ToString() is the page title.
  /// </summary>
  public abstract class BaseData
  {
    public readonly string strTable;
    private readonly BaseType m_type;

    protected BaseData(string strTableName, BaseType type)
    {
      strTable = strTableName;
      m_type = type;
    }

    public override string ToString()
    {
      return BaseTypeComm.g_strNames[(int)m_type];
    }
  }

  public class Department : BaseData { public Department() : base("department", BaseType.TYPE_DEPARTMENT) { } }
  public class MenuLB : BaseData { public MenuLB() : base("menulb", BaseType.TYPE_MENULB) { } }
  public class Dish : BaseData { public Dish() : base("dish", BaseType.TYPE_MENU) { } }
  public class Area : BaseData { public Area() : base("area", BaseType.TYPE_AREA) { } }
  public class Kefang : BaseData { public Kefang() : base("kefang", BaseType.TYPE_KEFANG) { } }
  public class Card : BaseData { public Card() : base("card", BaseType.TYPE_CARD) { } }
  public class Note : BaseData { public Note() : base("note", BaseType.TYPE_NOTE) { } }
  public class DelReason : BaseData { public DelReason() : base("delreason", BaseType.TYPE_DELREASON) { } }
  public class Worker : BaseData { public Worker() : base("worker", BaseType.TYPE_WORKER) { } }
  public class MakeType : BaseData { public MakeType() : base("maketype", BaseType.TYPE_MAKETYPE) { } }
  public class Printer : BaseData { public Printer() : base("printer", BaseType.TYPE_PRINTER) { } }
  public class PayMode : BaseData { public PayMode() : base("paymode", BaseType.TYPE_PAYMODE) { } }
  public class Canduan : BaseData { public Canduan() : base("canduan", BaseType.TYPE_CANDUAN) { } }
}

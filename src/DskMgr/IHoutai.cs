using System;

namespace DskMgr
{
  /// <summary>
  /// The reports, in the order of the navigation; 0 is unused.
  /// </summary>
  public enum DskMainCon
  {
    TYPE_FTSK = 1, TYPE_SYQK, TYPE_YYTJ, TYPE_CXPM, TYPE_CPTJ, TYPE_CPLB_SY_TJ, TYPE_CPLB_XS_TJ,
    TYPE_FTTJ, TYPE_YGYJ, TYPE_EVERYDAY_MGR_BILLS, TYPE_CPCX, TYPE_YYQK, TYPE_ORDER_SEARCH
  }

  /// <summary>Creates a report of the given type; it returns an IHoutai, or null.</summary>
  public delegate Object OnCreateNewMgr(DskMainCon type);
  /// <summary>Shows a report made by OnCreateNewMgr in a tab.</summary>
  public delegate void ShowNewMgrWnd(Object obj, DskMainCon type);
  public delegate void ShowStatusText(String strText, int nParam);

  /// <summary>
  /// A report ("后台") as the main window drives it.
  /// </summary>
  public interface IHoutai
  {
    OnCreateNewMgr CreateNewMgr { get; set; }
    ShowNewMgrWnd ShowMgrWnd { get; set; }
    ShowStatusText ShowStatusText { get; set; }
    void GetWindowTitle(ref string strTitle);
    IntPtr GetHwnd();
    void LoadUIStatus();
    void SaveUIStatus();
    void SetInitFinish();
    void UpdateData();
    /// <summary>1 settled bills, 0 open bills.</summary>
    void SetDataStatus(int nStatus);
    void GetDataStatus(ref int nStatus);
    void SetDateTime(DateTime start, DateTime end);
    void GetDateTime(ref DateTime start, ref DateTime end);
    /// <summary>2 export, 4 print (0 page, 1 ticket), 16 print setup, 32 view (0 grid, 1 line, 2 pie, 3 bar).</summary>
    void Cmd(int nParam1, int nParam2);
    void Delete();
  }

  public interface IDskSubWnd
  {
    void LoadCfgData(string strAppPath);
    IHoutai NewFTSK();
    IHoutai NewSYQK();
    IHoutai NewYYTJ();
    IHoutai NewCXPM();
    IHoutai NewCPTJ();
    IHoutai NewCPLBSYTJ();
    IHoutai NewCPLBXSTJ();
    IHoutai NewFTTJ();
    IHoutai NewYGYJ();
    IHoutai NewDaySale();
    IHoutai NewCPCX();
    IHoutai NewYYQK();
    IHoutai NewOrderSearch();
  }
}

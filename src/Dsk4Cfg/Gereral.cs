/*
 * Holds the minimum window size, the minimum splitter size and the window background colour as
 * static fields with defaults. LoadCfg overwrites them from cfg.ini, and ExitCfg writes all four
 * back. Both calls build the file path from g_strAppPath, so it must be set before either is
 * called.
 */
using System;
using System.Drawing;
using System.IO;

namespace Dsk4Cfg
{
  /// <summary>
  /// The program's settings, kept as name=value lines in cfg.ini in the application folder.
  /// </summary>
  public static class Gereral
  {
    public static string g_strAppPath = "";
    public static Size szMinWin = new Size(800, 600);
    public static int nMinSplitter = 150;

    /// <summary>
    /// An empty g_strAppPath gives plain "cfg.ini", which resolves against the current directory.
    /// </summary>
    private static string CfgFile()
    {
      return Path.Combine(g_strAppPath, "cfg.ini");
    }

    /// <summary>
    /// Reads cfg.ini; a missing file or a bad value keeps the default.
    /// </summary>
    public static void LoadCfg()
    {
      if (!File.Exists(CfgFile()))
      {
        return;
      }
      foreach (string strLine in File.ReadAllLines(CfgFile()))
      {
        // The split stops at the first '=', so a value that itself contains '=' is kept whole.
        // Lines without any '=' are skipped.
        string[] strPair = strLine.Split(new char[] { '=' }, 2);
        if (strPair.Length != 2)
        {
          continue;
        }
        // Each line has its own try, so one bad number or colour is logged and leaves that field
        // as it was, while later lines are still read. Unknown names are ignored.
        try
        {
          string strValue = strPair[1].Trim();
          switch (strPair[0].Trim())
          {
            case "MinWinWidth": szMinWin.Width = Convert.ToInt32(strValue); break;
            case "MinWinHeight": szMinWin.Height = Convert.ToInt32(strValue); break;
            case "MinSplitter": nMinSplitter = Convert.ToInt32(strValue); break;
            case "WinBackground": CfgColor.WinBackgroud = ColorTranslator.FromHtml(strValue); break;
          }
        }
        catch (Exception e)
        {
          Dsk_Error.Error.DoError_Log(e);
        }
      }
    }

    public static void ExitCfg()
    {
      try
      {
        // Every key is rewritten in the form that LoadCfg parses, which replaces any other lines
        // the file held.
        File.WriteAllLines(CfgFile(), new string[] {
          "MinWinWidth=" + szMinWin.Width, "MinWinHeight=" + szMinWin.Height,
          "MinSplitter=" + nMinSplitter, "WinBackground=" + ColorTranslator.ToHtml(CfgColor.WinBackgroud) });
      }
      catch (Exception e)
      {
        Dsk_Error.Error.DoError_Log(e);
      }
    }
  }

  public static class CfgColor
  {
    public static Color WinBackgroud = Color.FromArgb(0xF0, 0xF4, 0xFA);
  }
}

using System;
using System.IO;

namespace DSK_CON
{
  public static class Module
  {
    /// <summary>
    /// The application folder, with a trailing separator.
    /// </summary>
    public static string GetAppPath()
    {
      string strPath = AppDomain.CurrentDomain.BaseDirectory;
      if (!strPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        strPath += Path.DirectorySeparatorChar;
      }
      return strPath;
    }
  }
}

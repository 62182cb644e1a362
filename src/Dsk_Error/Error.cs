/*
 * Appends an exception's time, message and stack trace to error.log in the application folder;
 * DoError_Show logs the error first, then shows the message in a box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Dsk_Error
{
  /// <summary>
  /// Errors are appended to error.log in the application folder.
  /// </summary>
  public static class Error
  {
    public static void DoError_Log(Exception e)
    {
      // Only an IOException from the write is swallowed, so a failed log write does not replace
      // the error being reported; other exceptions still propagate.
      try
      {
        File.AppendAllText(DSK_CON.Module.GetAppPath() + "error.log",
          DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + e.Message + Environment.NewLine + e.StackTrace + Environment.NewLine);
      }
      catch (IOException)
      {
      }
    }

    public static void DoError_Show(Exception e)
    {
      DoError_Log(e);
      MessageBox.Show(e.Message);
    }
  }
}

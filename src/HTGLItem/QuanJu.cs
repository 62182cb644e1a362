namespace HTGLItem
{
  /// <summary>
  /// The worker who logged in.
  /// </summary>
  public static class QuanJu
  {
    public static string g_strName = "";
    public static int YGID;
    public static int g_nUserCode;
  }
}

/*
 * Static fields shared by the forms and functions: Program sets cookies at startup, and
 * GetUsername sets bdstoken.
 */
namespace BaiduPanTransfer
{
    /// <summary>
    /// 全局变量：登录用户、Cookie、当前 UK、转存目录和 bdstoken。
    /// </summary>
    public static class public_variable
    {
        public static string username;
        public static string cookies;
        public static string uk;
        public static string savepath;
        public static string bdstoken;
    }
}

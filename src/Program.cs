/*
 * Starts the WinForms program. The first command-line argument becomes the shared login cookie, or
 * empty when none is given, and the main form then runs until it is closed.
 */
using System;
using System.Windows.Forms;

namespace BaiduPanTransfer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。第一个参数是从浏览器复制的登录 Cookie（BDUSS=...）。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            public_variable.cookies = args.Length > 0 ? args[0] : "";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new main());
        }
    }
}

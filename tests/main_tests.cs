using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaiduPanTransfer;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Drives the real main form against a fresh replacement server (stubs/server) on a free port, as
/// Program.Main starts it with the data's cookie. Every dialog that opens is closed as a user would, and
/// its type is recorded.
/// </summary>
public class main_tests : IDisposable
{
    readonly stubs.server pan = new stubs.server(JObject.Parse(File.ReadAllText(
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"))));
    readonly List<string> dialogs = new List<string>();

    public main_tests()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        pan.Start(port);
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        public_variable.cookies = "BDUSS=stub-session-0001";
    }

    public void Dispose()
    {
        pan.Stop();
    }

    JObject Account => (JObject)pan.data["accounts"]["stub-session-0001"];

    void Run(Action<main> body)
    {
        Exception error = null;
        Thread ui = new Thread(() =>
        {
            try
            {
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        dialogs.Add(dialog.GetType().Name);
                        dialog.Close();
                    }
                };
                closer.Start();
                using (main form = new main())
                {
                    form.Show();
                    body(form);
                }
                closer.Dispose();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        ui.Join();
        if (error != null)
        {
            throw new Exception("on the form's thread", error);
        }
    }

    static T Get<T>(main form, string name)
    {
        return (T)typeof(main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static string Log(main form)
    {
        return Get<TextBox>(form, "TransferLog_textbox").Text;
    }

    static void Until(Func<bool> done, int seconds = 60)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void Start_opens_help_then_logs_user_and_space()
    {
        Run(form =>
        {
            Assert.Contains("登陆成功，登入用户：测试用户\r\n****网盘空间使用情况: 0.50 / 10.00G.", Log(form));
            Assert.Equal("测试用户", Get<ToolStripStatusLabel>(form, "LoginStatus_statusStrip").Text);
            Assert.Equal("0.50 / 10.00G", Get<ToolStripStatusLabel>(form, "Diskusage_StripStatus").Text);
            Assert.Equal("已是最新版本", Get<ToolStripStatusLabel>(form, "Version_StripStatus").Text);
            Assert.Equal("5e1f0c2a9b7d4e36", public_variable.bdstoken);
        });
        Assert.Equal(new[] { "help" }, dialogs);
    }

    [Fact]
    public void Start_offers_a_newer_version()
    {
        pan.data["version"] = "1.0.1";
        Run(form => Until(() => Get<ToolStripStatusLabel>(form, "Version_StripStatus").Text == "有新版本更新"));
        Assert.Equal(2, dialogs.Count);
    }

    [Fact]
    public void Check_space_reads_the_drive_again()
    {
        Run(form =>
        {
            Account["files"]["/我的资源/新文件.iso"] = 1073741824L;
            Get<Button>(form, "CheckDisk_Btn").PerformClick();
            Assert.EndsWith("****网盘空间使用情况: 1.50 / 10.00G.\r\n", Log(form));
            Assert.Equal("1.50 / 10.00G", Get<ToolStripStatusLabel>(form, "Diskusage_StripStatus").Text);
        });
    }

    [Fact]
    public void Clicking_the_save_folder_label_creates_the_folder_once()
    {
        Run(form =>
        {
            Get<TextBox>(form, "SavePath_textBox").Text = "新资料";
            MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            click.Invoke(Get<Label>(form, "Savepath_Label"), new object[] { EventArgs.Empty });
            Assert.EndsWith("**目录 新资料建立成功\r\n", Log(form));
            Assert.Contains("/新资料", Account["folders"].Values<string>());
            click.Invoke(Get<Label>(form, "Savepath_Label"), new object[] { EventArgs.Empty });
            Assert.EndsWith("**目录 新资料建立失败\r\n", Log(form));
        });
    }

    [Fact]
    public void Clear_empties_the_log()
    {
        Run(form =>
        {
            Get<Button>(form, "Clear_btn").PerformClick();
            Assert.Equal("", Log(form));
        });
    }

    [Fact]
    public void Help_and_about_opens_the_help()
    {
        Run(form => Get<Button>(form, "HelpandAbout_btn").PerformClick());
        Assert.Equal(new[] { "help", "help" }, dialogs);
    }
}

/*
 * xUnit tests that run the real main form on one dedicated STA thread against an in-process
 * server, reached through the default web proxy on a free loopback port. The constructor of each
 * test starts a fresh server from data.json and sets the shared cookie. Run queues the form's
 * creation and the test body onto the UI thread and blocks until they finish, while a timer closes
 * every modal dialog and records its type. Helpers read private controls by reflection, pump
 * messages and wait for log markers, so assertions check log text, status labels, and the server's
 * in-memory account after a run.
 */
using System;
using System.Collections.Concurrent;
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
    /// <summary>
    /// xUnit builds one class instance per test, so each test gets its own server and data; changes
    /// to accounts or the version don't carry into other tests.
    /// </summary>
    readonly stubs.server pan = new stubs.server(JObject.Parse(File.ReadAllText(
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"))));
    readonly List<string> dialogs = new List<string>();

    public main_tests()
    {
        // Binding to port 0 lets the OS pick a free port, which is then released so the server can
        // bind it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        pan.Start(port);
        // HttpWebRequest uses this default proxy, so requests keep their absolute URLs and the
        // server sees the pan.baidu.com and tool-site.example hosts.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        // Its BDUSS value matches the key that Account reads in the server's accounts.
        public_variable.cookies = "BDUSS=stub-session-0001";
    }

    public void Dispose()
    {
        pan.Stop();
    }

    /// <summary>
    /// A live view into the server's data: edits change what the server answers next, and reads
    /// show its state after transfers.
    /// </summary>
    JObject Account => (JObject)pan.data["accounts"]["stub-session-0001"];

    /// <summary>
    /// Mono's WinForms marshals posted work to the first thread that made a control, so every form
    /// of the run lives on this one thread, as the program's own does.
    /// </summary>
    static readonly BlockingCollection<Action> ui = StartUi();

    /// <summary>
    /// Created once per process because ui is static, so every test shares this thread and its
    /// queued actions run one at a time in order.
    /// </summary>
    static BlockingCollection<Action> StartUi()
    {
        BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread thread = new Thread(() =>
        {
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                action();
            }
        }) { IsBackground = true };
        // WinForms expects its forms on a single-threaded apartment thread.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return queue;
    }

    void Run(Action<main> body)
    {
        Exception error = null;
        ManualResetEventSlim done = new ManualResetEventSlim();
        ui.Add(() =>
        {
            // This WinForms timer ticks on the same thread whenever the body pumps messages, as in
            // Until or a dialog's own loop. Each tick, every 200 ms, closes all modal forms open
            // at that moment.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            try
            {
                closer.Tick += (s, e) =>
                {
                    // ToList takes a copy first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        dialogs.Add(dialog.GetType().Name);
                        dialog.Close();
                    }
                };
                closer.Start();
                using (main form = new main())
                {
                    // Turned off by main's constructor; on here, a control touched from the worker throws.
                    Control.CheckForIllegalCrossThreadCalls = true;
                    // Show rather than ShowDialog, so the body runs at once; dialogs the form
                    // opens are left to the timer.
                    form.Show();
                    body(form);
                }
            }
            catch (Exception e)
            {
                // Caught here so the failure is rethrown on the test's thread, and done is still
                // set so the wait below ends.
                error = e;
            }
            closer.Dispose();
            done.Set();
        });
        // Two minutes bounds the whole body, including every wait inside it.
        Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "the form's thread hangs");
        if (error != null)
        {
            throw new Exception("on the form's thread", error);
        }
    }

    static T Get<T>(main form, string name)
    {
        // Reads a private instance field of main by name; a wrong name makes GetField return null
        // and GetValue throw.
        return (T)typeof(main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static string Log(main form)
    {
        return Get<TextBox>(form, "TransferLog_textbox").Text;
    }

    /// <summary>
    /// Pumps messages in 20 ms rounds for at least the given time; with 0, the do-while still pumps
    /// once.
    /// </summary>
    static void Pump(double seconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            Thread.Sleep(20);
        } while (watch.Elapsed.TotalSeconds < seconds);
    }

    /// <summary>
    /// Polls done between single pump rounds and fails the test after 60 seconds by default.
    /// </summary>
    static void Until(Func<bool> done, int seconds = 60)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
            Pump(0);
        }
    }

    static int Count(string text, string part)
    {
        // Counts non-overlapping occurrences: "a-a-a" split on "a" gives 4 pieces, so the result
        // is 3.
        return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
    }

    /// <summary>Clicks 转存 for the UK and waits until the run has ended.</summary>
    static void Transfer(main form, string uk = "2886139702")
    {
        // Counting end markers before the click lets one test call Transfer twice; it waits for
        // one more marker than before.
        int ended = Count(Log(form), "****所有操作已完成");
        Get<TextBox>(form, "Uk_textbox").Text = uk;
        Get<Button>(form, "Transfer_Btn").PerformClick();
        Until(() => Count(Log(form), "****所有操作已完成") > ended);
    }

    string[] Saved()
    {
        // Only files under /transfer/ count, so files stored elsewhere in the account are left
        // out.
        return ((JObject)Account["files"]).Properties().Select(p => p.Name).Where(n => n.StartsWith("/transfer/")).ToArray();
    }

    [Fact]
    public void Start_opens_help_then_logs_user_and_space()
    {
        Run(form =>
        {
            // 0.50 / 10.00 are data.json's used and total sizes divided by 1073741824.
            Assert.Contains("登陆成功，登入用户：测试用户\r\n****网盘空间使用情况: 0.50 / 10.00G.", Log(form));
            Assert.Equal("测试用户", Get<ToolStripStatusLabel>(form, "LoginStatus_statusStrip").Text);
            Assert.Equal("0.50 / 10.00G", Get<ToolStripStatusLabel>(form, "Diskusage_StripStatus").Text);
            Assert.Equal("已是最新版本", Get<ToolStripStatusLabel>(form, "Version_StripStatus").Text);
            Assert.Equal("5e1f0c2a9b7d4e36", public_variable.bdstoken);
        });
        // The help dialog opened at start is the only modal form.
        Assert.Equal(new[] { "help" }, dialogs);
    }

    [Fact]
    public void Start_offers_a_newer_version()
    {
        // With the published version set to 1.0.1, the status reads 有新版本更新 and one dialog besides
        // help opens.
        pan.data["version"] = "1.0.1";
        Run(form => Until(() => Get<ToolStripStatusLabel>(form, "Version_StripStatus").Text == "有新版本更新"));
        Assert.Equal(2, dialogs.Count);
    }

    [Fact]
    public void Check_space_reads_the_drive_again()
    {
        Run(form =>
        {
            // Adding exactly 1073741824 bytes raises used from 0.50 to 1.50 GiB, so the button
            // must query the server again.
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
            // Label has no PerformClick, so the protected OnClick is invoked by reflection to
            // raise Click.
            click.Invoke(Get<Label>(form, "Savepath_Label"), new object[] { EventArgs.Empty });
            Assert.EndsWith("**目录 新资料建立成功\r\n", Log(form));
            Assert.Contains("/新资料", Account["folders"].Values<string>());
            // The folder now exists, so the server answers errno -8, CreatDir returns false, and
            // the form logs 失败.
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

    [Fact]
    public void Auto_mode_transfers_every_share_of_two_pages_retrying_errno_3_by_the_wap_link()
    {
        Run(form =>
        {
            Transfer(form);
            string log = Log(form);
            Assert.Contains("****共 2 页.", log);
            // Two pages because the server hands out at most 20 shares per page and this uk owns
            // 23. One share first fails with errno -3 by path and then succeeds by its wap link
            // page.
            Assert.Contains("实际抓取 23 个文件", log);
            Assert.Contains("[转存文件不存在]>>>第09讲.mp4\r\n自动识别:[转存成功]>>>第09讲.mp4\r\n", log);
            Assert.Equal(23, Count(log, "[转存成功]>>>"));
            Assert.Contains("****转存已完成，用时 ", log);
            Assert.Equal("进度:22/23", Get<ToolStripStatusLabel>(form, "Filenum_StripStatus").Text);
            Assert.Equal("转存", Get<Button>(form, "Transfer_Btn").Text);
        });
        Assert.Equal(23, Saved().Length);
        Assert.Contains("/transfer/第09讲.mp4", Saved());
        Assert.Contains("/transfer/第23讲.mp4", Saved());
        Assert.Contains("/transfer/讲义.pdf", Saved());
    }

    [Fact]
    public void Routine_mode_transfers_each_share_whole_and_again_finds_the_files_there()
    {
        Run(form =>
        {
            // Routine mode transfers every file of each share from its page. The second run meets
            // the same files and gets errno -8 for all 23 shares.
            Get<RadioButton>(form, "rutine_Radio").Checked = true;
            Transfer(form);
            Assert.Equal(23, Count(Log(form), "[转存成功]>>>"));
            Transfer(form);
            Assert.Contains("[文件已存在]>>>第01讲.mp4\r\n", Log(form));
            Assert.Equal(23, Count(Log(form), "[文件已存在]>>>"));
        });
        // 25 files from 23 shares: whole-share transfers also save 习题.zip and 答案.txt, which auto
        // mode's one file per share would not.
        Assert.Equal(25, Saved().Length);
        Assert.Contains("/transfer/习题.zip", Saved());
        Assert.Contains("/transfer/答案.txt", Saved());
    }

    [Fact]
    public void Pause_holds_the_run_and_continue_finishes_it()
    {
        Run(form =>
        {
            Button pause = Get<Button>(form, "Pause_Btn");
            Get<TextBox>(form, "Uk_textbox").Text = "2886139702";
            Get<Button>(form, "Transfer_Btn").PerformClick();
            // Pauses once crawling has begun; the 2.5 seconds of pumping with an unchanged log
            // show the worker is held.
            Until(() => Log(form).Contains("正在抓取第 1 页"));
            pause.PerformClick();
            Assert.Equal("继续", pause.Text);
            string held = Log(form);
            Pump(2.5);
            Assert.Equal(held, Log(form));
            pause.PerformClick();
            Assert.Equal("暂停", pause.Text);
            Until(() => Log(form).Contains("****所有操作已完成"));
            Assert.Equal(23, Count(Log(form), "[转存成功]>>>"));
        });
    }

    [Fact]
    public void Stop_ends_a_running_or_paused_run()
    {
        Run(form =>
        {
            Button transfer = Get<Button>(form, "Transfer_Btn"), pause = Get<Button>(form, "Pause_Btn");
            Get<TextBox>(form, "Uk_textbox").Text = "2886139702";
            foreach (bool paused in new[] { false, true })
            {
                // The first pass stops a running run, the second a paused one; the count tells
                // each pass's start marker apart.
                int runs = Count(Log(form), "正在抓取第 1 页");
                transfer.PerformClick();
                Until(() => Count(Log(form), "正在抓取第 1 页") > runs);
                if (paused)
                {
                    pause.PerformClick();
                }
                // A second click on Transfer_Btn stops the run; the buttons must reset at once,
                // before the end marker appears.
                transfer.PerformClick();
                Assert.Equal("转存", transfer.Text);
                Assert.Equal("暂停", pause.Text);
                Assert.False(pause.Enabled);
                Until(() => Count(Log(form), "****所有操作已完成") > runs);
            }
            // No transfer result line at all, so both stops came before any share was transferred,
            // which leaves Saved empty.
            Assert.DoesNotContain("]>>>", Log(form));
        });
        Assert.Empty(Saved());
    }

    [Fact]
    public void An_unknown_uk_crawls_nothing()
    {
        Run(form =>
        {
            // The server has no owner with this uk, so getinfo gives errno -9 without user_info;
            // GetFileNum returns "0" and no page is crawled.
            Transfer(form, "1234567");
            Assert.Contains("****共 0 页.", Log(form));
            Assert.Equal("", Get<TextBox>(form, "Data_textbox").Text);
            Assert.DoesNotContain("]>>>", Log(form));
        });
    }
}

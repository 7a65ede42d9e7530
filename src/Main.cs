/*
 * Saves one user's public shares into the logged-in account in a batch. The transfer button starts
 * a BackgroundWorker whose DoWork runs GetData, which reads the form through OnForm and pages
 * through the user's share home 20 records at a time. It parses the embedded yunData JSON into
 * datas, lists each share id in Data_textbox, then calls do_Transfer to save each entry by the
 * route the radio buttons pick. The shared ManualResetEvent gates both loops: Pause resets it and
 * resume or stop sets it. Stop goes through CancelAsync, which each loop checks once per page or
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Text.RegularExpressions;

namespace BaiduPanTransfer
{
    public partial class main : Form
    {
        /// <summary>
        /// Filled by GetData on the worker and read by index in do_Transfer. Each entry lines up
        /// with one share-id line in Data_textbox, and the transfer loops are bounded by that box's
        /// line count, not by datas.Count.
        /// </summary>
        List<Data> datas= new List<Data>();
        /// <summary>
        /// Starts signalled, so the worker runs without waiting. After Reset, each WaitOne blocks
        /// until Set is called again.
        /// </summary>
        ManualResetEvent manualReset = new ManualResetEvent(true);

        public main()
        {
            InitializeComponent();
            // The background worker reaches the controls only on the form's thread, through
            // AppendText and OnForm.
            Control.CheckForIllegalCrossThreadCalls = false;
            backgroundWorker_Transfer.WorkerReportsProgress = true;
            // Needed so that CancelAsync in the stop paths sets CancellationPending instead of
            // throwing InvalidOperationException.
            backgroundWorker_Transfer.WorkerSupportsCancellation = true;
            // The help dialog is modal inside the constructor, so main_Load and its network calls
            // run only after it is closed.
            help help_ = new help();
            help_.ShowDialog();
        }
        private void main_Load(object sender, EventArgs e)
        {
            // Login state comes from the cookies already held in public_variable. The name is read
            // once and shown in both the log and the status bar.
            public_variable.username = functions.GetUsername(public_variable.cookies);
            TransferLog_textbox.AppendText("登陆成功，登入用户：" + public_variable.username + "\r\n");
            LoginStatus_statusStrip.Text =  public_variable.username;
            TransferLog_textbox.AppendText("****网盘空间使用情况: " + functions.CheckDiskUsage() + "G.\r\n");
            Diskusage_StripStatus.Text = functions.CheckDiskUsage() + "G";
            // An available update only changes the version label and offers to open the download
            // page; the form keeps running either way.
            if(functions.CheckUpdate())
            {
                if(MessageBox.Show("有新版本\r\n是否前往http://tool-site.example下载更新", "更新检查", MessageBoxButtons.OKCancel)==DialogResult.OK)
                {
                    System.Diagnostics.Process.Start("http://tool-site.example");
                }
                Version_StripStatus.Text = "有新版本更新";
            }
        }

        /// <summary>
        /// The button caption doubles as run state: "转存" means idle and starts a run, "停止" means
        /// running. Starting clears the previous list and the id box, so the index-based loops
        /// begin again at zero.
        /// </summary>
        private void Transfer_Btn_Click(object sender, EventArgs e)
        {
            if(Transfer_Btn.Text=="转存" && !backgroundWorker_Transfer.IsBusy)
            {
                Data_textbox.Text = "";
                datas.Clear();
                TransferProgressbar_StripStatus.Value = 0;
                backgroundWorker_Transfer.RunWorkerAsync();
                Pause_Btn.Enabled = true;
                Transfer_Btn.Text = "停止";
            }
            else if(Transfer_Btn.Text=="停止" && Pause_Btn.Text=="继续" && backgroundWorker_Transfer.IsBusy)
            {
                // When stopping while paused, the event must be set first; otherwise the worker
                // stays blocked in WaitOne and never reaches its CancellationPending check.
                Transfer_Btn.Text = "转存";
                manualReset.Set();
                backgroundWorker_Transfer.CancelAsync();
                backgroundWorker_Transfer.Dispose();
                Pause_Btn.Enabled = false;
                Pause_Btn.Text = "暂停";
            }
            else if(Transfer_Btn.Text=="停止" && Pause_Btn.Text=="暂停"&& backgroundWorker_Transfer.IsBusy)
            {
                // While running, CancelAsync alone is enough. The worker returns after the current
                // page or file, and that raises RunWorkerCompleted.
                Transfer_Btn.Text = "转存";
                backgroundWorker_Transfer.CancelAsync();
                backgroundWorker_Transfer.Dispose();
                Pause_Btn.Enabled = false;
                Pause_Btn.Text = "暂停";
            }
        }

        /// <summary>
        /// Appends text to a box on the form's thread: under Mono a worker's direct AppendText hangs
        /// once the box must scroll.
        /// </summary>
        private void AppendText(TextBox box, string text)
        {
            Invoke(new Action(() => box.AppendText(text)));
        }

        /// <summary>
        /// Runs get on the form's thread and returns its result, for the worker's other control use.
        /// </summary>
        private T OnForm<T>(Func<T> get)
        {
            return (T)Invoke(get);
        }

        /// <summary>
        /// Runs on the worker thread, so each control read goes through OnForm. A file count of 45
        /// gives Math.Ceiling(45 / 20.0) = 3 pages, fetched with start=0, 20 and 40.
        /// </summary>
        private void GetData()
        {
            string starttime = functions.GetTimeStamp();
            public_variable.uk = OnForm(() => Uk_textbox.Text.Trim());
            public_variable.savepath = OnForm(() => SavePath_textBox.Text.Trim());
            string file_num = functions.GetFileNum(public_variable.uk);
            string file_num_start = OnForm(() => FileNumStart_textbox.Text);
            string file_num_end = OnForm(() => FileNumEnd_textbox.Text);
            double page = Math.Ceiling(Convert.ToDouble(file_num) / 20);
            AppendText(TransferLog_textbox, "****共 " + page + " 页.\r\n");
            // The final "}" before "();" is matched outside the group, so one "}" is appended to
            // the capture before parsing.
            Regex re = new Regex(@"window.yunData = (.*)}\(\);");
            for (int i = 0; i < page; i++)
            {
                HttpHelper http = new HttpHelper();
                HttpItem item = new HttpItem()
                {
                    URL = "http://pan.baidu.com/wap/share/home?uk=" + public_variable.uk + "&start=" + i * 20,
                    Method = "get",
                    Timeout = 100000,
                    ReadWriteTimeout = 30000,
                    ContentType = "application/x-www-form-urlencoded",
                    IsToLower = false,
                    Referer = @"http://pan.baidu.com/s/1dD8WwDj",
                    ResultType = ResultType.String
                };
                string html = http.GetHtml(item).Html.Trim();
                String ss = re.Match(html).Groups[1].ToString();
                ss += "}";
                // A page that fails to match or parse is skipped without logging. Its records are
                // then absent from datas, and the fetched count logged after the last page comes
                // out lower than file_num.
                try
                {
                    JObject jsonObject = JObject.Parse(ss.Trim());
                    var com = (jsonObject["feedata"]["records"]).ToString();
                    var com1 = JArray.Parse(com);
                    AppendText(TransferLog_textbox, "正在抓取第 " + (i + 1) + " 页。\r\n");
                    for (int j = 0; j < com1.Count; j++)
                    {
                        // Only the first file of each record is used: its name for the log, and
                        // its path wrapped as a one-element JSON array string such as ["/a.txt"].
                        Data data = new Data(com1[j]["filelist"][0]["server_filename"].ToString(),
                            com1[j]["shareid"].ToString(), "[\"" + com1[j]["filelist"][0]["path"] + "\"]");
                        datas.Add(data);
                        AppendText(Data_textbox, com1[j]["shareid"].ToString() + "\r\n");
                    }

                }
                catch
                {

                }
                // Pause and cancel are honoured once per page, after a one-second wait. On the
                // last page the summary is logged before the cancel check.
                Thread.Sleep(1000);
                if ((i + 1) == page)
                {
                    // The fetched count is the id box's line count minus the empty line left after
                    // the final "\r\n". For example, 3 ids give 4 lines, so 3 is reported.
                    AppendText(TransferLog_textbox, "****抓取完毕，UK共 " + file_num + " 个文件，" +
                        "实际抓取 " + (OnForm(() => Data_textbox.Lines.Length) - 1) + " 个文件。\r\n" + "****现在开始转存。\r\n");
                }
                if (backgroundWorker_Transfer.CancellationPending == true)
                {
                    return;
                }
                manualReset.WaitOne();
            }
            
            // do_Transfer is reached only if no cancel arrived during fetching. The timestamp
            // difference is divided by 60 and rounded to two places, so 150 becomes 2.5.
            do_Transfer();
            string endtime = functions.GetTimeStamp();
            AppendText(TransferLog_textbox, "****转存已完成，用时 " + Math.Round(((double.Parse(endtime) - double.Parse(starttime)) / 60), 2) + " 分钟。\r\n");

        }
        /// <summary>
        /// Both branches walk datas by index up to the id box's line count minus one, so the list
        /// and the box must stay in step. Auto mode calls Transfer with the share id and path.
        /// Routine mode calls Transfer_stable with the share link page for every file.
        /// </summary>
        private void do_Transfer()
        {

            if (OnForm(() => auto_Radio.Checked))
            {
                for (int i = 0; i < OnForm(() => Data_textbox.Lines.Length) - 1; i++)
                {
                    string result = functions.Transfer(public_variable.uk, datas[i].shareid, datas[i].filepath, 
                        public_variable.savepath, public_variable.bdstoken, public_variable.cookies);
                    try
                    {
                        JObject jsonObject = JObject.Parse(result.Trim());
                        AppendText(TransferLog_textbox, "[" + functions.GeterrDetail(jsonObject["errno"].ToString()) + "]>>>" + datas[i].filename + "\r\n");
                        // errno -3 is the only code that triggers a second attempt, made once
                        // through Transfer_stable with the wap link page; other codes are only
                        // logged via GeterrDetail.
                        if (jsonObject["errno"].ToString() == "-3")
                        {
                            result = functions.Transfer_stable("http://pan.baidu.com/wap/link?uk=" + public_variable.uk + "&shareid=" + datas[i].shareid, public_variable.savepath, public_variable.bdstoken, public_variable.cookies);
                            JObject jsonObject2 = JObject.Parse(result.Trim());
                            AppendText(TransferLog_textbox, "自动识别:[" + functions.GeterrDetail(jsonObject2["errno"].ToString()) + "]>>>" + datas[i].filename + "\r\n");
                        }
                    }
                    catch
                    {
                        // Any parse failure or missing errno ends up here, including one from the
                        // -3 retry, and the file is logged as a bad return value.
                        AppendText(TransferLog_textbox, "[**返回值错误]>>>" + datas[i].filename + "\r\n");
                    }
                    Invoke(new Action(() =>
                    {
                        // The bar shows the zero-based index, so with 5 files the box has 6 lines,
                        // Maximum is 5, and the last file shows "进度:4/5".
                        TransferProgressbar_StripStatus.Maximum = Data_textbox.Lines.Length - 1;
                        TransferProgressbar_StripStatus.Value = i;
                        Filenum_StripStatus.Text = "进度:" + i.ToString() + "/" + (Data_textbox.Lines.Length - 1).ToString();
                    }));
                    if (backgroundWorker_Transfer.CancellationPending == true)
                    {
                        return;
                    }
                    manualReset.WaitOne();
                }
            }
            // Both radios sit on the form, so only one is checked and only one branch runs per
            // start; auto is checked by default.
            if (OnForm(() => rutine_Radio.Checked))
            {

                for (int i = 0; i < OnForm(() => Data_textbox.Lines.Length) - 1; i++)
                {
                    string result = functions.Transfer_stable("http://pan.baidu.com/share/link?uk=" + public_variable.uk + 
                        "&shareid=" + datas[i].shareid, public_variable.savepath, public_variable.bdstoken, public_variable.cookies);


                    try
                    {
                        JObject jsonObject = JObject.Parse(result.Trim());
                        AppendText(TransferLog_textbox, "[" + functions.GeterrDetail(jsonObject["errno"].ToString()) + "]>>>" + datas[i].filename + "\r\n");
                    }
                    catch
                    {
                        AppendText(TransferLog_textbox, "[**返回值错误]>>>" + datas[i].filename + "\r\n");

                    }
                    // Here cancel is checked before progress is drawn, so a stop in routine mode
                    // leaves the bar at the previous file.
                    if (backgroundWorker_Transfer.CancellationPending == true)
                    {
                        return;
                    }
                    manualReset.WaitOne();
                    Invoke(new Action(() =>
                    {
                        TransferProgressbar_StripStatus.Maximum = Data_textbox.Lines.Length - 1;
                        TransferProgressbar_StripStatus.Value = i;
                        Filenum_StripStatus.Text = "进度:" + i.ToString() + "/" + (Data_textbox.Lines.Length - 1).ToString();
                    }));

                }

            }
        }

        private void Pause_Btn_Click(object sender, EventArgs e)
        {
            // Acts only while running. Reset does not interrupt a request in flight; the worker
            // blocks at the next WaitOne, after the current page or file.
            if (Transfer_Btn.Text == "停止" && Pause_Btn.Text == "暂停")
            {
                manualReset.Reset();
                Pause_Btn.Text = "继续";
            }
            else if (Transfer_Btn.Text == "停止" && Pause_Btn.Text == "继续" )
            {
                manualReset.Set();
                Pause_Btn.Text = "暂停";
            }
        }

        private void backgroundWorker_Transfer_DoWork(object sender, DoWorkEventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Raised on the form's thread once GetData returns, whether it finished, was cancelled or
        /// threw. It puts both buttons back to idle so the next click starts a new run.
        /// </summary>
        private void backgroundWorker_Transfer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TransferLog_textbox.AppendText("****所有操作已完成。\r\n");
            backgroundWorker_Transfer.CancelAsync();
            backgroundWorker_Transfer.Dispose();
            Pause_Btn.Enabled = false;
            Pause_Btn.Text = "暂停";
            Transfer_Btn.Text = "转存";
        }

        private void CheckDisk_Btn_Click(object sender, EventArgs e)
        {
            // Runs on the form's thread, so the UI waits until the usage queries return.
            TransferLog_textbox.AppendText("****网盘空间使用情况: " + functions.CheckDiskUsage() + "G.\r\n");
            Diskusage_StripStatus.Text = functions.CheckDiskUsage() + "G";
        }

        private void Clear_Btn_Click(object sender, EventArgs e)
        {
            TransferLog_textbox.Text = "";
        }

        private void HelpandAbout_Btn_Click(object sender, EventArgs e)
        {
            help help_ = new help();
            help_.ShowDialog();
        }

        private void Savepath_Label_Click(object sender, EventArgs e)
        {
            // Uses the save-path text as typed, without the Trim that GetData applies, and logs
            // whether CreatDir reported success.
            if(functions.CreatDir(SavePath_textBox.Text))
            {
                TransferLog_textbox.AppendText("**目录 " + SavePath_textBox.Text + "建立成功\r\n");
            }
            else
            {
                TransferLog_textbox.AppendText("**目录 " + SavePath_textBox.Text + "建立失败\r\n");
            }
        }
    }
}

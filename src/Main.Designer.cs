namespace BaiduPanTransfer
{
    partial class main
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TransferLog_textbox = new System.Windows.Forms.TextBox();
            this.Data_textbox = new System.Windows.Forms.TextBox();
            this.Uk_textbox = new System.Windows.Forms.TextBox();
            this.SavePath_textBox = new System.Windows.Forms.TextBox();
            this.FileNumStart_textbox = new System.Windows.Forms.TextBox();
            this.Transfer_Btn = new System.Windows.Forms.Button();
            this.UK_Label = new System.Windows.Forms.Label();
            this.Savepath_Label = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.auto_Radio = new System.Windows.Forms.RadioButton();
            this.rutine_Radio = new System.Windows.Forms.RadioButton();
            this.FileNumEnd_textbox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Pause_Btn = new System.Windows.Forms.Button();
            this.backgroundWorker_Transfer = new System.ComponentModel.BackgroundWorker();
            this.CheckDisk_Btn = new System.Windows.Forms.Button();
            this.Clear_btn = new System.Windows.Forms.Button();
            this.HelpandAbout_btn = new System.Windows.Forms.Button();
            this.Transfer_statusStrip = new System.Windows.Forms.StatusStrip();
            this.TransferProgressbar_StripStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.Filenum_StripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.LoginStatus_statusStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.Diskusage_StripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.Version_StripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.Transfer_statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // TransferLog_textbox
            // 
            this.TransferLog_textbox.AcceptsReturn = true;
            this.TransferLog_textbox.Location = new System.Drawing.Point(0, 233);
            this.TransferLog_textbox.Multiline = true;
            this.TransferLog_textbox.Name = "TransferLog_textbox";
            this.TransferLog_textbox.ReadOnly = true;
            this.TransferLog_textbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TransferLog_textbox.Size = new System.Drawing.Size(807, 204);
            this.TransferLog_textbox.TabIndex = 0;
            this.TransferLog_textbox.Text = "******官方网站：http://tool-home.example\r\n******欢迎加入百度网盘批量转存官方QQ群：1234" +
    "56789\r\n**新功能：输入转存目录后点击“转存目录”标签可快速建立文件夹\r\n\r\n";
            // 
            // Data_textbox
            // 
            this.Data_textbox.Location = new System.Drawing.Point(15, 12);
            this.Data_textbox.Multiline = true;
            this.Data_textbox.Name = "Data_textbox";
            this.Data_textbox.ReadOnly = true;
            this.Data_textbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Data_textbox.Size = new System.Drawing.Size(418, 209);
            this.Data_textbox.TabIndex = 1;
            // 
            // Uk_textbox
            // 
            this.Uk_textbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Uk_textbox.Location = new System.Drawing.Point(576, 44);
            this.Uk_textbox.MaxLength = 13;
            this.Uk_textbox.Name = "Uk_textbox";
            this.Uk_textbox.Size = new System.Drawing.Size(219, 21);
            this.Uk_textbox.TabIndex = 2;
            // 
            // SavePath_textBox
            // 
            this.SavePath_textBox.Location = new System.Drawing.Point(576, 73);
            this.SavePath_textBox.Name = "SavePath_textBox";
            this.SavePath_textBox.Size = new System.Drawing.Size(219, 21);
            this.SavePath_textBox.TabIndex = 3;
            this.SavePath_textBox.Text = "transfer";
            // 
            // FileNumStart_textbox
            // 
            this.FileNumStart_textbox.Location = new System.Drawing.Point(576, 102);
            this.FileNumStart_textbox.Name = "FileNumStart_textbox";
            this.FileNumStart_textbox.Size = new System.Drawing.Size(99, 21);
            this.FileNumStart_textbox.TabIndex = 4;
            this.FileNumStart_textbox.Text = "0";
            // 
            // Transfer_Btn
            // 
            this.Transfer_Btn.Location = new System.Drawing.Point(677, 151);
            this.Transfer_Btn.Name = "Transfer_Btn";
            this.Transfer_Btn.Size = new System.Drawing.Size(118, 41);
            this.Transfer_Btn.TabIndex = 5;
            this.Transfer_Btn.Text = "转存";
            this.Transfer_Btn.UseVisualStyleBackColor = true;
            this.Transfer_Btn.Click += new System.EventHandler(this.Transfer_Btn_Click);
            // 
            // UK_Label
            // 
            this.UK_Label.AutoSize = true;
            this.UK_Label.Location = new System.Drawing.Point(547, 47);
            this.UK_Label.Name = "UK_Label";
            this.UK_Label.Size = new System.Drawing.Size(23, 12);
            this.UK_Label.TabIndex = 6;
            this.UK_Label.Text = "UK:";
            // 
            // Savepath_Label
            // 
            this.Savepath_Label.AutoSize = true;
            this.Savepath_Label.Location = new System.Drawing.Point(511, 76);
            this.Savepath_Label.Name = "Savepath_Label";
            this.Savepath_Label.Size = new System.Drawing.Size(59, 12);
            this.Savepath_Label.TabIndex = 7;
            this.Savepath_Label.Text = "转存目录:";
            this.Savepath_Label.Click += new System.EventHandler(this.Savepath_Label_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(523, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "文件数:";
            // 
            // auto_Radio
            // 
            this.auto_Radio.AutoSize = true;
            this.auto_Radio.Checked = true;
            this.auto_Radio.Location = new System.Drawing.Point(635, 129);
            this.auto_Radio.Name = "auto_Radio";
            this.auto_Radio.Size = new System.Drawing.Size(107, 16);
            this.auto_Radio.TabIndex = 9;
            this.auto_Radio.TabStop = true;
            this.auto_Radio.Text = "自动识别(较快)";
            this.auto_Radio.UseVisualStyleBackColor = true;
            // 
            // rutine_Radio
            // 
            this.rutine_Radio.AutoSize = true;
            this.rutine_Radio.Location = new System.Drawing.Point(748, 129);
            this.rutine_Radio.Name = "rutine_Radio";
            this.rutine_Radio.Size = new System.Drawing.Size(47, 16);
            this.rutine_Radio.TabIndex = 10;
            this.rutine_Radio.Text = "常规";
            this.rutine_Radio.UseVisualStyleBackColor = true;
            // 
            // FileNumEnd_textbox
            // 
            this.FileNumEnd_textbox.Location = new System.Drawing.Point(696, 102);
            this.FileNumEnd_textbox.Name = "FileNumEnd_textbox";
            this.FileNumEnd_textbox.Size = new System.Drawing.Size(99, 21);
            this.FileNumEnd_textbox.TabIndex = 11;
            this.FileNumEnd_textbox.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(680, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "-";
            // 
            // Pause_Btn
            // 
            this.Pause_Btn.Enabled = false;
            this.Pause_Btn.Location = new System.Drawing.Point(549, 151);
            this.Pause_Btn.Name = "Pause_Btn";
            this.Pause_Btn.Size = new System.Drawing.Size(118, 41);
            this.Pause_Btn.TabIndex = 13;
            this.Pause_Btn.Text = "暂停";
            this.Pause_Btn.UseVisualStyleBackColor = true;
            this.Pause_Btn.Click += new System.EventHandler(this.Pause_Btn_Click);
            // 
            // backgroundWorker_Transfer
            // 
            this.backgroundWorker_Transfer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Transfer_DoWork);
            this.backgroundWorker_Transfer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Transfer_RunWorkerCompleted);
            // 
            // CheckDisk_Btn
            // 
            this.CheckDisk_Btn.Location = new System.Drawing.Point(549, 198);
            this.CheckDisk_Btn.Name = "CheckDisk_Btn";
            this.CheckDisk_Btn.Size = new System.Drawing.Size(142, 23);
            this.CheckDisk_Btn.TabIndex = 14;
            this.CheckDisk_Btn.Text = "查询网盘空间";
            this.CheckDisk_Btn.UseVisualStyleBackColor = true;
            this.CheckDisk_Btn.Click += new System.EventHandler(this.CheckDisk_Btn_Click);
            // 
            // Clear_btn
            // 
            this.Clear_btn.Location = new System.Drawing.Point(706, 198);
            this.Clear_btn.Name = "Clear_btn";
            this.Clear_btn.Size = new System.Drawing.Size(89, 23);
            this.Clear_btn.TabIndex = 15;
            this.Clear_btn.Text = "清空日志";
            this.Clear_btn.UseVisualStyleBackColor = true;
            this.Clear_btn.Click += new System.EventHandler(this.Clear_Btn_Click);
            // 
            // HelpandAbout_btn
            // 
            this.HelpandAbout_btn.Location = new System.Drawing.Point(576, 12);
            this.HelpandAbout_btn.Name = "HelpandAbout_btn";
            this.HelpandAbout_btn.Size = new System.Drawing.Size(219, 26);
            this.HelpandAbout_btn.TabIndex = 16;
            this.HelpandAbout_btn.Text = "帮助和关于";
            this.HelpandAbout_btn.UseVisualStyleBackColor = true;
            this.HelpandAbout_btn.Click += new System.EventHandler(this.HelpandAbout_Btn_Click);
            // 
            // Transfer_statusStrip
            // 
            this.Transfer_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TransferProgressbar_StripStatus,
            this.Filenum_StripStatus,
            this.LoginStatus_statusStrip,
            this.Diskusage_StripStatus,
            this.Version_StripStatus});
            this.Transfer_statusStrip.Location = new System.Drawing.Point(0, 438);
            this.Transfer_statusStrip.Name = "Transfer_statusStrip";
            this.Transfer_statusStrip.Size = new System.Drawing.Size(807, 24);
            this.Transfer_statusStrip.TabIndex = 19;
            this.Transfer_statusStrip.Text = "statusStrip1";
            // 
            // TransferProgressbar_StripStatus
            // 
            this.TransferProgressbar_StripStatus.Name = "TransferProgressbar_StripStatus";
            this.TransferProgressbar_StripStatus.Size = new System.Drawing.Size(118, 18);
            // 
            // Filenum_StripStatus
            // 
            this.Filenum_StripStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.Filenum_StripStatus.Name = "Filenum_StripStatus";
            this.Filenum_StripStatus.Size = new System.Drawing.Size(66, 19);
            this.Filenum_StripStatus.Text = "进度: 0 / 0";
            // 
            // LoginStatus_statusStrip
            // 
            this.LoginStatus_statusStrip.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.LoginStatus_statusStrip.Name = "LoginStatus_statusStrip";
            this.LoginStatus_statusStrip.Size = new System.Drawing.Size(50, 19);
            this.LoginStatus_statusStrip.Text = "未登录";
            // 
            // Diskusage_StripStatus
            // 
            this.Diskusage_StripStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.Diskusage_StripStatus.Name = "Diskusage_StripStatus";
            this.Diskusage_StripStatus.Size = new System.Drawing.Size(45, 19);
            this.Diskusage_StripStatus.Text = "0 / 0 G";
            // 
            // Version_StripStatus
            // 
            this.Version_StripStatus.Name = "Version_StripStatus";
            this.Version_StripStatus.Size = new System.Drawing.Size(85, 19);
            this.Version_StripStatus.Text = "已是最新版本";
            // 
            // main
            // 
            this.AcceptButton = this.Transfer_Btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 462);
            this.Controls.Add(this.Transfer_statusStrip);
            this.Controls.Add(this.HelpandAbout_btn);
            this.Controls.Add(this.Clear_btn);
            this.Controls.Add(this.CheckDisk_Btn);
            this.Controls.Add(this.Pause_Btn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FileNumEnd_textbox);
            this.Controls.Add(this.rutine_Radio);
            this.Controls.Add(this.auto_Radio);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Savepath_Label);
            this.Controls.Add(this.UK_Label);
            this.Controls.Add(this.Transfer_Btn);
            this.Controls.Add(this.FileNumStart_textbox);
            this.Controls.Add(this.SavePath_textBox);
            this.Controls.Add(this.Uk_textbox);
            this.Controls.Add(this.Data_textbox);
            this.Controls.Add(this.TransferLog_textbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "百度网盘批量转存";
            this.Load += new System.EventHandler(this.main_Load);
            this.Transfer_statusStrip.ResumeLayout(false);
            this.Transfer_statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox TransferLog_textbox;
        private System.Windows.Forms.TextBox Data_textbox;
        private System.Windows.Forms.TextBox Uk_textbox;
        private System.Windows.Forms.TextBox SavePath_textBox;
        private System.Windows.Forms.TextBox FileNumStart_textbox;
        private System.Windows.Forms.Button Transfer_Btn;
        private System.Windows.Forms.Label UK_Label;
        private System.Windows.Forms.Label Savepath_Label;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton auto_Radio;
        private System.Windows.Forms.RadioButton rutine_Radio;
        private System.Windows.Forms.TextBox FileNumEnd_textbox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Pause_Btn;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Transfer;
        private System.Windows.Forms.Button CheckDisk_Btn;
        private System.Windows.Forms.Button Clear_btn;
        private System.Windows.Forms.Button HelpandAbout_btn;
        private System.Windows.Forms.StatusStrip Transfer_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel LoginStatus_statusStrip;
        private System.Windows.Forms.ToolStripProgressBar TransferProgressbar_StripStatus;
        private System.Windows.Forms.ToolStripStatusLabel Diskusage_StripStatus;
        private System.Windows.Forms.ToolStripStatusLabel Filenum_StripStatus;
        private System.Windows.Forms.ToolStripStatusLabel Version_StripStatus;
    }
}

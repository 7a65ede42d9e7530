namespace BaiduPanTransfer
{
    partial class help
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
            this.Help_textbox = new System.Windows.Forms.TextBox();
            this.Close_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Help_textbox
            // 
            this.Help_textbox.Location = new System.Drawing.Point(12, 12);
            this.Help_textbox.Multiline = true;
            this.Help_textbox.Name = "Help_textbox";
            this.Help_textbox.ReadOnly = true;
            this.Help_textbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Help_textbox.Size = new System.Drawing.Size(460, 250);
            this.Help_textbox.TabIndex = 0;
            this.Help_textbox.Text = "使用说明：\r\n" +
    "1. UK：填写分享者的 UK（用户号），程序会抓取他的全部公开分享，分享 id 列在左边。\r\n" +
    "2. 转存目录：填写保存到自己网盘的目录；填好后点击“转存目录”标签可快速建立该目录。\r\n" +
    "3. 自动识别(较快)：按路径转存每个分享的第一个文件，失败时自动改用分享页面转存。\r\n" +
    "   常规：逐个打开分享页面转存全部文件。\r\n" +
    "4. 转存：开始抓取并转存，运行中按钮变为“停止”，点击即停止。\r\n" +
    "5. 暂停/继续：运行中暂停转存，再点击继续。\r\n" +
    "6. 查询网盘空间：在日志和状态栏显示网盘空间使用情况。\r\n" +
    "7. 清空日志：清除下方的日志。\r\n";
            // 
            // Close_btn
            // 
            this.Close_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close_btn.Location = new System.Drawing.Point(372, 270);
            this.Close_btn.Name = "Close_btn";
            this.Close_btn.Size = new System.Drawing.Size(100, 26);
            this.Close_btn.TabIndex = 1;
            this.Close_btn.Text = "关闭";
            this.Close_btn.UseVisualStyleBackColor = true;
            // 
            // help
            // 
            this.AcceptButton = this.Close_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 306);
            this.Controls.Add(this.Close_btn);
            this.Controls.Add(this.Help_textbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "help";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "帮助和关于";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox Help_textbox;
        private System.Windows.Forms.Button Close_btn;
    }
}

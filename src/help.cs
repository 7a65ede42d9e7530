/*
 * A help dialog whose constructor appends an about line, carrying the running assembly's version,
 * to the designer's usage text.
 */
using System.Reflection;
using System.Windows.Forms;

namespace BaiduPanTransfer
{
    public partial class help : Form
    {
        public help()
        {
            InitializeComponent();
            Help_textbox.AppendText("\r\n关于：百度网盘批量转存 版本 " + Assembly.GetExecutingAssembly().GetName().Version + "\r\n");
        }
    }
}

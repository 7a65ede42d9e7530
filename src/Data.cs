/*
 * Holds one crawled share as a plain record: its file name, its share id, and its file paths as a
 * JSON array string, all set once by the constructor.
 */
namespace BaiduPanTransfer
{
    /// <summary>
    /// 抓取到的一个分享：文件名、分享 id 和文件路径（JSON 数组字符串）。
    /// </summary>
    public class Data
    {
        public string filename;
        public string shareid;
        public string filepath;

        public Data(string filename, string shareid, string filepath)
        {
            this.filename = filename;
            this.shareid = shareid;
            this.filepath = filepath;
        }
    }
}

/*
 * Wraps the drive's web endpoints as static calls that return answer text or values parsed from
 * it. Every call goes through Request, which sends a GET, or a POST when form data is given, with
 * a fixed form content type and referer. GetUsername, Transfer and Transfer_stable take the cookie
 * as an argument; the other calls read it from public_variable. GetUsername stores the bdstoken
 * that CreatDir later appends, so it must run first, while the transfer methods receive the token
 * as a parameter. Transfer_stable scrapes a share page and hands the paths it finds to Transfer.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BaiduPanTransfer
{
    /// <summary>
    /// 与网盘网页接口（http://pan.baidu.com）和更新网站的交互。每次请求都带上登录 Cookie。
    /// </summary>
    public static class functions
    {
        /// <summary>
        /// 发送请求并返回应答文本；postdata 不为 null 时用 POST。
        /// </summary>
        static string Request(string url, string cookies, string postdata = null)
        {
            HttpItem item = new HttpItem()
            {
                URL = url,
                Method = postdata == null ? "get" : "post",
                ContentType = "application/x-www-form-urlencoded",
                Referer = "http://pan.baidu.com/disk/home",
                Cookie = cookies,
                Postdata = postdata,
                ResultType = ResultType.String
            };
            return new HttpHelper().GetHtml(item).Html;
        }

        /// <summary>
        /// 读取网盘首页中的用户名，并记下 bdstoken（转存和建立目录都要用）。
        /// </summary>
        public static string GetUsername(string cookies)
        {
            string html = Request("http://pan.baidu.com/disk/home", cookies);
            // A failed Regex match yields an empty group value, not null, so a page without this
            // marker leaves bdstoken as an empty string.
            public_variable.bdstoken = Regex.Match(html, "yunData.MYBDSTOKEN = \"(.*?)\";").Groups[1].Value;
            // Returns an empty string when the page lacks the name marker, for example a page
            // asking the user to sign in.
            return Regex.Match(html, "yunData.MYNAME = \"(.*?)\";").Groups[1].Value;
        }

        /// <summary>
        /// 网盘空间使用情况："已用 / 总量"，单位 G，保留两位小数。
        /// </summary>
        public static string CheckDiskUsage()
        {
            // JObject.Parse throws when the answer is not JSON, for example an HTML error page.
            JObject quota = JObject.Parse(Request("http://pan.baidu.com/api/quota", public_variable.cookies));
            // Bytes per GiB, 1073741824. For example, used 536870912 and total 10737418240 give
            // "0.50 / 10.00", with no unit appended here.
            double gb = 1024 * 1024 * 1024;
            return ((double)quota["used"] / gb).ToString("0.00") + " / " + ((double)quota["total"] / gb).ToString("0.00");
        }

        /// <summary>
        /// 更新网站发布的版本比本程序新时返回 true。
        /// </summary>
        public static bool CheckUpdate()
        {
            Version latest;
            return Version.TryParse(Request("http://tool-site.example/version", null).Trim(), out latest)
                && latest > Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// 从 1970-01-01 (UTC) 起的秒数。
        /// </summary>
        public static string GetTimeStamp()
        {
            // The long cast truncates to whole seconds, so 90.7 seconds after the epoch gives
            // "90".
            return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

        /// <summary>
        /// 该 UK 公开分享的数量；未知的 UK 为 "0"。
        /// </summary>
        public static string GetFileNum(string uk)
        {
            // The uk is escaped into the query string; the answer must be JSON or Parse throws.
            JToken info = JObject.Parse(Request("http://pan.baidu.com/pcloud/user/getinfo?query_uk=" + Uri.EscapeDataString(uk),
                public_variable.cookies))["user_info"];
            // Gives "0" when the answer has no user_info object. Otherwise the count is returned
            // as its JSON text, so 23 gives "23".
            return info == null ? "0" : info["pubshare_count"].ToString();
        }

        /// <summary>
        /// 把分享中 filepath（JSON 数组）列出的文件转存到 savepath，返回应答文本。
        /// </summary>
        public static string Transfer(string uk, string shareid, string filepath, string savepath, string bdstoken, string cookies)
        {
            // shareid, uk and bdstoken go into the URL unescaped. filelist and path are escaped
            // form fields, so a path such as "/我的 资源" arrives intact. The answer text is returned
            // unparsed.
            return Request("http://pan.baidu.com/share/transfer?shareid=" + shareid + "&from=" + uk + "&bdstoken=" + bdstoken, cookies,
                "filelist=" + Uri.EscapeDataString(filepath) + "&path=" + Uri.EscapeDataString(savepath));
        }

        /// <summary>
        /// 打开分享页面 url，读出其中的分享 id、分享者 UK 和全部文件路径，再整个转存；返回应答文本。
        /// 页面中没有分享数据时返回页面本身。
        /// </summary>
        public static string Transfer_stable(string url, string savepath, string bdstoken, string cookies)
        {
            string html = Request(url, cookies);
            // The capture is greedy up to the last "();" on the page, so "window.yunData =
            // {...}();" yields the JSON between. The dots in the pattern match any character.
            Match match = Regex.Match(html, @"window.yunData = (.*)\(\);");
            if (!match.Success)
            {
                // No share data was found, for example on the page of a removed share, so the raw
                // page text is returned in place of a transfer answer.
                return html;
            }
            JObject share = JObject.Parse(match.Groups[1].Value);
            JArray paths = new JArray();
            // Keeps only each file's path, in page order. A missing file_list makes the foreach
            // throw.
            foreach (JToken file in share["file_list"])
            {
                paths.Add(file["path"]);
            }
            // Compact JSON such as ["/a/x.mp4","/a/y.pdf"] is the text that Transfer escapes into
            // filelist.
            return Transfer(share["uk"].ToString(), share["shareid"].ToString(), paths.ToString(Formatting.None), savepath, bdstoken, cookies);
        }

        /// <summary>
        /// 转存应答中 errno 的说明。
        /// </summary>
        public static string GeterrDetail(string errno)
        {
            // Only the listed codes get words; any other code, for example "12", gives "错误代码 12".
            switch (errno)
            {
                case "0": return "转存成功";
                case "-3": return "转存文件不存在";
                case "-6": return "未登录或登录已失效";
                case "-7": return "转存目录不存在";
                case "-8": return "文件已存在";
                case "-9": return "分享不存在";
                case "-10": return "网盘空间不足";
                case "2": return "参数错误";
                default: return "错误代码 " + errno;
            }
        }

        /// <summary>
        /// 在网盘中建立目录；目录已存在或出错时返回 false。
        /// </summary>
        public static bool CreatDir(string path)
        {
            // Sends whatever bdstoken GetUsername stored, even an empty one.
            JObject result = JObject.Parse(Request("http://pan.baidu.com/api/create?a=commit&bdstoken=" + public_variable.bdstoken,
                public_variable.cookies, "path=" + Uri.EscapeDataString(path) + "&isdir=1"));
            // Any errno other than "0" gives false; an answer without errno makes ToString throw.
            return result["errno"].ToString() == "0";
        }
    }
}

// Replacement for the HTTP helper library (HttpHelper, HttpItem, HttpResult, ResultType), outside code
// that no package registry serves. Only the members that the program calls, doing real requests with
// HttpWebRequest. It sets no proxy, so the default proxy (from http_proxy under Mono) applies.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace BaiduPanTransfer
{
    public enum ResultType
    {
        String
    }

    public class HttpItem
    {
        public string URL;
        public string Method = "GET";
        public int Timeout = 100000;
        public int ReadWriteTimeout = 30000;
        public string ContentType;
        public bool IsToLower;
        public string Referer;
        public string Cookie;
        public string Postdata;
        public ResultType ResultType = ResultType.String;
    }

    public class HttpResult
    {
        public string Html;
    }

    public class HttpHelper
    {
        /// <summary>
        /// Sends the request and returns the answer's text, also for an error status. When no answer
        /// comes, Html holds the error's message.
        /// </summary>
        public HttpResult GetHtml(HttpItem item)
        {
            HttpResult result = new HttpResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
                request.Method = item.Method.ToUpper();
                request.Timeout = item.Timeout;
                request.ReadWriteTimeout = item.ReadWriteTimeout;
                request.ContentType = item.ContentType;
                request.Referer = item.Referer;
                if (!string.IsNullOrEmpty(item.Cookie))
                {
                    request.Headers[HttpRequestHeader.Cookie] = item.Cookie;
                }
                if (item.Postdata != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(item.Postdata);
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                WebResponse response;
                try
                {
                    response = request.GetResponse();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    response = ex.Response;
                }
                using (response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    result.Html = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                result.Html = ex.Message;
            }
            if (item.IsToLower)
            {
                result.Html = result.Html.ToLower();
            }
            return result;
        }
    }
}

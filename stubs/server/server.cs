// Replacement server for the two hosts that the program calls and that can't be reached here: the cloud
// drive's web server (pan.baidu.com) and the update site (tool-site.example). Clients reach it as their
// HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the host is read from each request's URL.
// Its state (signed-in accounts by their BDUSS cookie, share owners by uk, the published version) comes
// from a data file and is held in memory while it runs. Run: mono server.exe PORT data.json
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace stubs
{
    public class server
    {
        public readonly JObject data;
        readonly HttpListener listener = new HttpListener();

        public server(JObject data)
        {
            this.data = data;
        }

        static void Main(string[] args)
        {
            new server(JObject.Parse(File.ReadAllText(args[1]))).Start(int.Parse(args[0]));
            Console.WriteLine("listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    int status = 200;
                    string body;
                    try
                    {
                        body = Answer(context.Request, ref status);
                    }
                    catch (Exception ex)
                    {
                        status = 500;
                        body = ex.Message;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/html; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        string Answer(HttpListenerRequest request, ref int status)
        {
            string host = request.Url.Host, path = request.Url.AbsolutePath;
            if (host == "tool-site.example" && path == "/version")
            {
                return (string)data["version"];
            }
            if (host != "pan.baidu.com")
            {
                status = 404;
                return "not found";
            }
            var query = request.QueryString;
            JObject account = Account(request.Headers["Cookie"]);
            switch (path)
            {
                case "/disk/home":
                    return account == null ? "<html><body>请先登录</body></html>"
                        : "<html><script>\nyunData.MYNAME = \"" + account["name"] + "\";\nyunData.MYBDSTOKEN = \""
                          + account["bdstoken"] + "\";\n</script></html>";
                case "/api/quota":
                    return account == null ? Errno(-6)
                        : Json(new JObject { ["errno"] = 0, ["total"] = account["total"], ["used"] = Used(account) });
                case "/pcloud/user/getinfo":
                    JArray shares = (JArray)data["owners"][query["query_uk"] ?? ""];
                    return shares == null ? Errno(-9)
                        : Json(new JObject { ["errno"] = 0, ["user_info"] = new JObject { ["uk"] = query["query_uk"], ["pubshare_count"] = shares.Count } });
                case "/wap/share/home":
                    JArray records = new JArray();
                    int start = int.Parse(query["start"] ?? "0");
                    foreach (JObject share in ((JArray)data["owners"][query["uk"] ?? ""] ?? new JArray()).Skip(start).Take(20))
                    {
                        JArray filelist = FileList(share);
                        if (share["listed"] != null)
                        {
                            filelist[0]["path"] = share["listed"];
                        }
                        records.Add(new JObject { ["shareid"] = share["shareid"], ["filelist"] = filelist });
                    }
                    return Page(new JObject { ["uk"] = query["uk"], ["feedata"] = new JObject { ["records"] = records } });
                case "/share/link":
                case "/wap/link":
                    JObject found = Share(query["uk"], query["shareid"]);
                    if (found == null)
                    {
                        status = 404;
                        return "<html><body>分享不存在</body></html>";
                    }
                    return Page(new JObject { ["shareid"] = found["shareid"], ["uk"] = query["uk"], ["file_list"] = FileList(found) });
            }
            if (request.HttpMethod != "POST" || (path != "/share/transfer" && path != "/api/create"))
            {
                status = 404;
                return "not found";
            }
            if (account == null)
            {
                return Errno(-6);
            }
            if (query["bdstoken"] != (string)account["bdstoken"])
            {
                return Errno(2);
            }
            var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
            JArray folders = (JArray)account["folders"];
            JObject files = (JObject)account["files"];
            string folder = Normalize(form["path"] ?? "");
            if (path == "/api/create")
            {
                if (folders.Any(f => (string)f == folder) || files[folder] != null)
                {
                    return Errno(-8);
                }
                folders.Add(folder);
                return Json(new JObject { ["errno"] = 0, ["path"] = folder, ["isdir"] = 1 });
            }
            JObject from = Share(query["from"], query["shareid"]);
            if (from == null)
            {
                return Errno(-9);
            }
            if (!folders.Any(f => (string)f == folder))
            {
                return Errno(-7);
            }
            JObject copies = new JObject();
            foreach (JToken wanted in JArray.Parse(form["filelist"] ?? "[]"))
            {
                JToken file = from["files"].FirstOrDefault(f => (string)f["path"] == (string)wanted);
                if (file == null)
                {
                    return Errno(-3);
                }
                string target = Normalize(folder + "/" + Path.GetFileName((string)file["path"]));
                if (files[target] != null)
                {
                    return Errno(-8);
                }
                copies[target] = file["size"];
            }
            if (Used(account) + Size(copies) > (long)account["total"])
            {
                return Errno(-10);
            }
            files.Merge(copies);
            return Json(new JObject { ["errno"] = 0, ["extra"] = new JObject { ["list"] = new JArray(copies.Properties().Select(p => p.Name)) } });
        }

        /// <summary>The account whose BDUSS value the cookie header carries, or null.</summary>
        JObject Account(string cookie)
        {
            string bduss = (cookie ?? "").Split(';').Select(c => c.Trim()).FirstOrDefault(c => c.StartsWith("BDUSS="));
            return bduss == null ? null : (JObject)data["accounts"][bduss.Substring(6)];
        }

        JObject Share(string uk, string shareid)
        {
            JArray shares = (JArray)data["owners"][uk ?? ""];
            return shares == null ? null : (JObject)shares.FirstOrDefault(s => (string)s["shareid"] == shareid);
        }

        static JArray FileList(JToken share)
        {
            return new JArray(share["files"].Select(f => new JObject { ["server_filename"] = Path.GetFileName((string)f["path"]), ["path"] = f["path"] }));
        }

        static long Used(JObject account)
        {
            return Size((JObject)account["files"]);
        }

        static long Size(JObject files)
        {
            return files.Properties().Sum(p => (long)p.Value);
        }

        static string Normalize(string path)
        {
            return "/" + path.Trim('/');
        }

        static string Errno(int errno)
        {
            return Json(new JObject { ["errno"] = errno });
        }

        static string Json(JObject json)
        {
            return json.ToString(Formatting.None);
        }

        static string Page(JObject yunData)
        {
            return "<html><script>\nwindow.yunData = " + Json(yunData) + "();\n</script></html>";
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

// Stand-in for the game's HTTP services, on 127.0.0.1 only: daily reward and activation code (8089, the
// codes issued in ActiveCodes.txt beside this program), downloadable content (8080, files from the Content folder beside this program), ads (8088, none
// served) and the receipt check (7671, always refused).
static class HttpServices
{
    class RewardRecord { public DateTime LastClaim = DateTime.MinValue; public int Day; }

    static readonly Dictionary<string, RewardRecord> sRewards = new Dictionary<string, RewardRecord>();
    static readonly string sContentDir = Path.Combine(AppContext.BaseDirectory, "Content");
    static readonly HashSet<string> sUsedCodes = new HashSet<string>();

    public static HttpListener Start()
    {
        HttpListener listener = new HttpListener();
        foreach (int port in new[] { 8089, 8080, 8088, 7671 })
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }
        listener.Start();
        Console.WriteLine("HTTP services on 127.0.0.1:8089, 8080, 8088, 7671");
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try { Answer(context); }
                catch (Exception e) { Console.WriteLine("HTTP " + context.Request.Url + ": " + e.Message); context.Response.StatusCode = 500; }
                context.Response.Close();
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath;
        Console.WriteLine("HTTP " + request.Url.Port + " " + request.Url.PathAndQuery);
        byte[] body;
        if (path == "/zombies/GetDialyReward")
            body = Text(DailyReward(request.QueryString["uuid"], request.QueryString["check"] == "retrive", request.QueryString["isnew"] == "1"));
        else if (path == "/zombies/RewardActiveCode")
            body = Text(ActiveCode(request.QueryString["uuid"], request.QueryString["code"]));
        else if (path.StartsWith("/zombies/v") && request.Url.Port == 8080)
            body = Content(path.Substring("/zombies/".Length));
        else if (path == "/AdvertServer/GetAppStatus")
            body = new byte[3]; // short 0 (no error), byte 0 (status)
        else if (path == "/AdvertServer/GetAdvertControl")
            body = new byte[6]; // short 0 (no error), int 0 (no ad served)
        else
            body = null;
        if (body == null)
        {
            context.Response.StatusCode = request.Url.Port == 7671 ? 403 : 404;
            return;
        }
        context.Response.OutputStream.Write(body, 0, body.Length);
    }

    static byte[] Text(string s) { return Encoding.UTF8.GetBytes(s); }

    // ok:<mithril>:<days claimed before today>[:star] while today's reward waits (or is claimed now);
    // none:<days claimed> once today's is claimed. Seven days make a round; a missed day starts again.
    static string DailyReward(string uuid, bool retrieve, bool isNew)
    {
        lock (sRewards)
        {
            RewardRecord record;
            if (isNew || !sRewards.TryGetValue(uuid ?? "", out record))
            {
                record = new RewardRecord();
                sRewards[uuid ?? ""] = record;
            }
            DateTime today = DateTime.Today;
            if (record.LastClaim == today)
            {
                return "none:" + record.Day;
            }
            int index = record.LastClaim == today.AddDays(-1) && record.Day < 7 ? record.Day : 0;
            if (retrieve)
            {
                record.LastClaim = today;
                record.Day = index + 1;
            }
            return "ok:" + ((index + 1) * 5) + ":" + index + (index == 6 ? ":star" : "");
        }
    }

    // ok:<kind>:<count>;... the first time a device sends a code issued in ActiveCodes.txt ("code = reward"
    // lines), none:4 (already used) after that, none:3 (no such code) for any other code.
    static string ActiveCode(string uuid, string code)
    {
        if (string.IsNullOrEmpty(uuid)) return "none:1";
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ActiveCodes.txt")))
        {
            string[] parts = line.Split('=', 2);
            if (parts.Length == 2 && !line.StartsWith("//") && parts[0].Trim() == code)
            {
                lock (sUsedCodes)
                {
                    return sUsedCodes.Add(uuid + " " + code) ? "ok:" + parts[1].Trim() : "none:4";
                }
            }
        }
        return "none:3";
    }

    // v<version>/<level>/res.desc lists the files in Content/v<version>/<level>; other names are those files.
    static byte[] Content(string relative)
    {
        string[] parts = relative.Split(new[] { '/' }, 3);
        if (parts.Length < 3 || relative.Contains("..")) return null;
        string dir = Path.Combine(sContentDir, parts[0], parts[1]);
        if (parts[2] != "res.desc")
        {
            string file = Path.Combine(dir, parts[2]);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
        StringBuilder xml = new StringBuilder("<root ver=\"" + parts[0].Substring(1) + "\" level=\"" + parts[1] + "\">");
        if (Directory.Exists(dir))
        {
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                byte[] bytes = File.ReadAllBytes(file);
                string md5 = BitConverter.ToString(MD5.HashData(bytes)).Replace("-", "");
                string name = Path.GetRelativePath(dir, file).Replace('\\', '/');
                xml.Append("<res path=\"" + SecurityElement(name) + "\" md5=\"" + md5 + "\" size=\"" + bytes.Length + "\"/>");
            }
        }
        return Text(xml.Append("</root>").ToString());
    }

    static string SecurityElement(string s) { return System.Security.SecurityElement.Escape(s); }
}

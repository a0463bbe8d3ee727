// Stand-in for the game's server (the real one can't be had here). It listens only on 127.0.0.1, at the
// address in src/StreamingAssets/ServerAddress.txt (linked beside the program), and answers exactly the
// requests that JinRongServiceManager makes, each a form POST to the address plus the route:
//   login (account, password): checked against users.txt beside the program ("account,password,name,major,
//     student number", one user a line); a right pair answers {"result":1,"name","major","studentid"},
//     a wrong one {"result":0,"error":reason}.
//   gamespeed (mode, plan), viewdata (data), ftpdata (short, middle, long), deposit (deposit, sources, records),
//   loan (loan, uses, records), fluiditycycle (gap), summarize (title1, title2, title3), score (mode, score);
//     each also carries account and id, and is accepted with {"result":1}.
// Every request is kept (Received) and printed as one line: route and fields. It computes nothing for the game.
// Run: dotnet run --project stubs/Server. Tests: Server.StartForGame(streamingAssets) or Server.Start(prefix).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public class Server
{
    static readonly string[] Posts = { "gamespeed", "viewdata", "ftpdata", "deposit", "loan", "fluiditycycle", "summarize", "score" };

    public class Record
    {
        public string Route;
        public Dictionary<string, string> Fields;
    }

    public string Prefix;               // the address listened on, e.g. http://127.0.0.1:5080/
    public string StreamingAssetsPath;  // StartForGame only: a copy of StreamingAssets whose setting names this server
    public string UsersFile = Path.Combine(AppContext.BaseDirectory, "users.txt");
    readonly HttpListener listener = new HttpListener();
    readonly List<Record> received = new List<Record>();

    /// <summary>The requests received so far, oldest first.</summary>
    public List<Record> Received { get { lock (received) return new List<Record>(received); } }

    public static void Main()
    {
        Server server = Start(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerAddress.txt")).Trim());
        Console.WriteLine("Server stand-in listening on " + server.Prefix + ", users from " + server.UsersFile + " (Ctrl+C ends it)");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts listening on prefix (http://127.0.0.1:PORT/) on a background thread.</summary>
    public static Server Start(string prefix)
    {
        if (new Uri(prefix).Host != "127.0.0.1") throw new ArgumentException("The server stand-in listens only on 127.0.0.1: " + prefix);
        Server server = new Server { Prefix = prefix.EndsWith("/") ? prefix : prefix + "/" };
        server.listener.Prefixes.Add(server.Prefix);
        server.listener.Start();
        new Thread(server.Loop) { IsBackground = true }.Start();
        return server;
    }

    /// <summary>
    /// For tests: starts on a free 127.0.0.1 port and copies the game's StreamingAssets folder to a temporary
    /// folder whose ServerAddress.txt names this server; point UnityEngine.Engine.StreamingAssetsPath at StreamingAssetsPath.
    /// </summary>
    public static Server StartForGame(string streamingAssets)
    {
        int port = FreePort();
        Server server = Start("http://127.0.0.1:" + port + "/");
        server.StreamingAssetsPath = Path.Combine(Path.GetTempPath(), "JinRongStreamingAssets-" + port);
        foreach (string file in Directory.GetFiles(streamingAssets, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(server.StreamingAssetsPath, Path.GetRelativePath(streamingAssets, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy, true);
        }
        File.WriteAllText(Path.Combine(server.StreamingAssetsPath, "ServerAddress.txt"), server.Prefix);
        return server;
    }

    /// <summary>A 127.0.0.1 port that nothing listens on now.</summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; } // stopped
            try { Answer(context); }
            catch (Exception e) { Console.WriteLine("server stand-in: " + e.Message); }
        }
    }

    void Answer(HttpListenerContext context)
    {
        string route = context.Request.Url.AbsolutePath.Substring(new Uri(Prefix).AbsolutePath.Length);
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
        var fields = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
        string line = route + string.Concat(fields.Where(f => f.Key != "password").Select(f => " " + f.Key + "=" + f.Value));
        Dictionary<string, object> reply;
        if (context.Request.HttpMethod == "POST" && (route == "login" || Posts.Contains(route)))
        {
            lock (received) received.Add(new Record { Route = route, Fields = fields });
            reply = route == "login" ? Login(fields) : new Dictionary<string, object> { ["result"] = 1 };
            if (route == "login") line += " -> " + (reply.ContainsKey("name") ? reply["name"] : reply["error"]);
        }
        else
        {
            context.Response.StatusCode = 404;
            reply = new Dictionary<string, object> { ["result"] = 0, ["error"] = "no such request" };
            line = context.Request.HttpMethod + " " + line + " -> 404";
        }
        // JSON fields carry \uXXXX escapes; print them as the characters, one request a line
        Console.WriteLine(Regex.Replace(line, @"\\u([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString()).Replace("\n", "\\n"));
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    Dictionary<string, object> Login(Dictionary<string, string> fields)
    {
        string account, password;
        fields.TryGetValue("account", out account);
        fields.TryGetValue("password", out password);
        foreach (string line in File.ReadAllLines(UsersFile))
        {
            string[] user = line.Split(',').Select(s => s.Trim()).ToArray();
            if (line.StartsWith("#") || user.Length < 5 || user[0] != account) continue;
            if (user[1] != password) return new Dictionary<string, object> { ["result"] = 0, ["error"] = "密码错误" };
            return new Dictionary<string, object> { ["result"] = 1, ["name"] = user[2], ["major"] = user[3], ["studentid"] = user[4] };
        }
        return new Dictionary<string, object> { ["result"] = 0, ["error"] = "账号不存在" };
    }
}

// Starts the stand-in of the cloud-disk service (stubs/CloudServer) once per test process on a
// free loopback port with a fresh state dir, and points BusinessDataWork at it. Reflection only:
// not every test project references BusinessDataWork.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class CloudServerFixture
{
    /// <summary>The test account of the shipped users.json.</summary>
    public const string UserId = "1", UserName = "tester", Password = "tester123", RealName = "Test User";

    static readonly object gate = new object();
    static Process server;
    static string usersFile;
    static int port;
    static StringBuilder log = new StringBuilder();

    /// <summary>The server's state dir (state.json, blocks/, avatars/, mails.log).</summary>
    public static string StateDir { get; private set; }

    /// <summary>http://127.0.0.1:port of the server, started with the shipped users.json if it is not running.</summary>
    public static string BaseUrl
    {
        get
        {
            lock (gate)
                return server == null ? Start() : Url;
        }
    }

    static string Url { get { return "http://127.0.0.1:" + port; } }

    /// <summary>The shipped users.json (to build another users file from).</summary>
    public static string ShippedUsers { get { return Path.Combine(Path.GetDirectoryName(ServerExe()), "users.json"); } }

    /// <summary>
    /// Starts the server (users: the given file, null = the shipped users.json) and points
    /// Domain_Produce at it. Given another users file than the running server's, restarts it on
    /// the same port and state dir, which every test of the process then sees.
    /// </summary>
    public static string Start(string users = null)
    {
        lock (gate)
        {
            if (server != null && !server.HasExited && users == usersFile)
                return Url;
            Stop();
            if (StateDir == null)
            {
                StateDir = Path.Combine(Path.GetTempPath(), "cloudserver-" + Guid.NewGuid().ToString("N"));
                port = FreePort();
                // xunit runs the tests in their own AppDomain, which is unloaded at the end.
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Cleanup();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Cleanup();
            }
            usersFile = users;
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + ServerExe() + "\" " + port + " \"" + StateDir + "\""
                + (users == null ? "" : " \"" + Path.GetFullPath(users) + "\""))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The server stops when our end of its standard input closes, even if we are killed.
            info.EnvironmentVariables["CLOUDSERVER_WATCH_STDIN"] = "1";
            server = Process.Start(info);
            server.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            server.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            WaitListening();
            PointClient();
            return Url;
        }
    }

    /// <summary>A fresh access token of the test account (password grant).</summary>
    public static string Token()
    {
        using (WebClient web = new WebClient())
        {
            string json = web.DownloadString(BaseUrl + "/api/oauth2/token?grant_type=password&username=" + UserName + "&password=" + Password);
            return Regex.Match(json, "\"access_token\":\"([^\"]+)\"").Groups[1].Value;
        }
    }

    static void Cleanup()
    {
        lock (gate)
            Stop();
        try { Directory.Delete(StateDir, true); } catch (Exception) { }
    }

    static void Stop()
    {
        if (server == null)
            return;
        try
        {
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit(5000);
            }
        }
        catch (Exception) { }
        server = null;
    }

    static void WaitListening()
    {
        DateTime until = DateTime.Now.AddSeconds(30);
        while (true)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return;
                }
            }
            catch (SocketException)
            {
                if (server.HasExited || DateTime.Now > until)
                    throw new InvalidOperationException("CloudServer did not start on port " + port + ":\n" + log);
                Thread.Sleep(100);
            }
        }
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int free = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    /// <summary>CloudServer.exe copied beside the tests (ProjectReference), or the built one found from ElveRen.sln.</summary>
    static string ServerExe()
    {
        // CodeBase: the test output folder even when the runner shadow-copies the assembly.
        string here = Path.GetDirectoryName(new Uri(typeof(CloudServerFixture).Assembly.CodeBase).LocalPath);
        if (File.Exists(Path.Combine(here, "CloudServer.exe")))
            return Path.Combine(here, "CloudServer.exe");
        for (DirectoryInfo dir = new DirectoryInfo(here); dir != null; dir = dir.Parent)
        {
            string bin = Path.Combine(dir.FullName, "stubs", "CloudServer", "bin");
            if (File.Exists(Path.Combine(dir.FullName, "ElveRen.sln")) && Directory.Exists(bin))
            {
                string exe = Directory.GetFiles(bin, "CloudServer.exe", SearchOption.AllDirectories)
                    .OrderByDescending(File.GetLastWriteTime).FirstOrDefault();
                if (exe != null)
                    return exe;
            }
        }
        throw new FileNotFoundException("CloudServer.exe is not built (dotnet build stubs/CloudServer/CloudServer.csproj)");
    }

    /// <summary>Settings.Default["Domain_Produce"] and Server.domain of BusinessDataWork, when it is there.</summary>
    static void PointClient()
    {
        Type settings = Type.GetType("BusinessDataWork.Properties.Settings, BusinessDataWork");
        if (settings == null)
            return;
        object instance = settings.GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
        settings.GetProperty("Item", typeof(object), new[] { typeof(string) }).SetValue(instance, Url, new object[] { "Domain_Produce" });
        FieldInfo domain = Type.GetType("BusinessDataWork.Server, BusinessDataWork").GetField("domain", BindingFlags.NonPublic | BindingFlags.Static);
        domain.SetValue(null, Url);
    }
}

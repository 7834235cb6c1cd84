/*
 * Starts the whole site once for the test collection and offers tests three ways in: Browser
 * sessions over HTTP, Exec and Scalar straight on the SQLite file, and AddUser to seed employees.
 * Boot copies web/ into a temp folder, loads db/schema.sql through SqlServer.dll, then starts that
 * database server, fastcgi-mono-server4 and nginx on free loopback ports, rewriting web.config to
 * the chosen database port, and waits until Login.aspx answers 200. Browser keeps cookies and
 * follows redirects; Page parses the returned markup into text, alerts and the form fields a
 * browser would post back.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// ICollectionFixture makes xUnit build one Site for all classes marked [Collection("site")] and
/// dispose it after the last of them.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>
/// The site as the start script runs it, on free loopback ports: the SQL Server stand-in on a fresh
/// database from db/, fastcgi-mono-server4 over a copy of web/, and nginx in front.
/// </summary>
public sealed class Site : IDisposable
{
    /// <summary>
    /// Root is the repository folder, Dir the temp folder holding logs, the database and nginx
    /// files, Web the copied site, BaseUrl the nginx address.
    /// </summary>
    public string Root, Dir, Web, DbFile, BaseUrl;
    /// <summary>
    /// Every started process, so Dispose can kill them.
    /// </summary>
    readonly List<Process> procs = new();

    public Site()
    {
        // An object whose constructor throws is never disposed, so the processes already started
        // are killed here before the exception goes on.
        try { Boot(); }
        catch { Dispose(); throw; }
    }

    void Boot()
    {
        // Two GetDirectoryName calls climb from tests/Site.cs, as recorded at compile time, to the
        // repository root.
        Root = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
        Dir = Directory.CreateTempSubdirectory("oa-site-").FullName;
        Web = Path.Combine(Dir, "web");
        Copy(Path.Combine(Root, "web"), Web);
        // The query tests write into slrQuery and othQuery directly, so these folders must exist
        // up front.
        foreach (var f in new[] { "slrQuery", "othQuery", "diaryFiles", "mailFiles", "ntsFiles", "flowFiles" })
            Directory.CreateDirectory(Path.Combine(Web, "upfiles", f));
        DbFile = Path.Combine(Dir, "oa.db");
        string standin = Path.Combine(AppContext.BaseDirectory, "SqlServer.dll");
        // With no ready line, Start returns at once and WaitForExit lets the load finish; a
        // non-zero exit aborts boot with its log.
        var load = Start("load", "dotnet", $"\"{standin}\" --db \"{DbFile}\" --load \"{Root}/db/schema.sql\"", null);
        load.WaitForExit();
        if (load.ExitCode != 0) throw new Exception("schema load failed: " + File.ReadAllText(Path.Combine(Dir, "load.log")));
        // Each port is free when picked and only held again once its server binds it.
        int dbPort = FreePort(), fcgiPort = FreePort(), port = FreePort();
        // The database server counts as started only once its output prints listening, so the site
        // cannot connect before then.
        Start("sqlserver", "dotnet", $"\"{standin}\" --db \"{DbFile}\" --port {dbPort}", "listening");
        string config = Path.Combine(Web, "web.config");
        // Only the copied web.config is rewritten, pointing the fixed database address at the
        // chosen port; web/ itself stays untouched.
        File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", "127.0.0.1," + dbPort));
        Start("fastcgi", "fastcgi-mono-server4", $"--applications=/:{Web} --socket=tcp:127.0.0.1:{fcgiPort}", null);
        // The user line is added only when running as root; pid, error log and temp paths live in
        // Dir, and every request goes to the FastCGI port with the script resolved under Web and
        // Default.aspx as index.
        File.WriteAllText(Path.Combine(Dir, "nginx.conf"), $@"worker_processes 1;
{(Environment.UserName == "root" ? "user root;" : "")}
pid {Dir}/nginx.pid;
error_log {Dir}/nginx-error.log;
events {{ worker_connections 256; }}
http {{
    access_log off;
    charset utf-8;
    client_max_body_size 20m;
    client_body_temp_path {Dir};
    fastcgi_temp_path {Dir};
    server {{
        listen 127.0.0.1:{port};
        root {Web};
        location / {{
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO """";
            fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name;
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:{fcgiPort};
        }}
    }}
}}");
        // -p and daemon off keep nginx in the foreground under the temp prefix, so the tracked
        // process is nginx itself.
        Start("nginx", "nginx", $"-p {Dir} -c {Dir}/nginx.conf -g \"daemon off;\"", null);
        BaseUrl = $"http://127.0.0.1:{port}/";
        // Polls Login.aspx every 500 ms for up to three minutes, keeping the last body or
        // connection error for the failure message.
        var until = DateTime.Now.AddMinutes(3);
        string last = "";
        while (true)
        {
            try { var page = new Browser(this).Get("Login.aspx"); if (page.Status == 200) break; last = page.Text; }
            catch (HttpRequestException e) { last = e.Message; }
            if (DateTime.Now > until) throw new Exception("the site did not start; logs in " + Dir + ": " + last);
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time.
    /// </summary>
    static string SourceFile([CallerFilePath] string path = "") => path;

    static void Copy(string from, string to)
    {
        // Paths map by replacing the source prefix: with from ending in /web, from + /Info becomes
        // to + /Info.
        foreach (var d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(d.Replace(from, to));
        // Makes sure the target exists even when from has no subfolders.
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(f, f.Replace(from, to));
    }

    static int FreePort()
    {
        // Binding port 0 lets the OS choose a free port, which is read and released at once.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    Process Start(string name, string file, string args, string readyLine)
    {
        var psi = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["MONO_IOMAP"] = "all";
        var p = Process.Start(psi);
        procs.Add(p);
        // One log per process in Dir, named after name.
        var log = new StreamWriter(Path.Combine(Dir, name + ".log")) { AutoFlush = true };
        // Created already set when no ready line is awaited, so the Wait below returns at once.
        var ready = new ManualResetEventSlim(readyLine == null);
        // Output and error lines arrive on different threads; the lock keeps them from
        // interleaving in the one writer.
        p.OutputDataReceived += (s, e) => { if (e.Data == null) return; lock (log) log.WriteLine(e.Data); if (readyLine != null && e.Data.Contains(readyLine)) ready.Set(); };
        p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (log) log.WriteLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        // A process that never prints its ready line within 60 s fails the boot.
        if (!ready.Wait(TimeSpan.FromSeconds(60))) throw new Exception(name + " did not start; logs in " + Dir);
        return p;
    }

    public Browser Browser() => new Browser(this);

    /// <summary>Runs SQL straight on the database file (datetimes as 'yyyy-MM-dd HH:mm:ss.fff').</summary>
    public int Exec(string sql, params object[] args)
    {
        using var c = Command(sql, args);
        return c.ExecuteNonQuery();
    }

    public object Scalar(string sql, params object[] args)
    {
        using var c = Command(sql, args);
        return c.ExecuteScalar();
    }

    SqliteCommand Command(string sql, object[] args)
    {
        // A new unpooled connection per command, so no handle stays open between calls; 30 s is
        // the default command timeout.
        var conn = new SqliteConnection("Data Source=" + DbFile + ";Default Timeout=30;Pooling=False");
        conn.Open();
        // The stand-in's triggers and defaults call these; values written here are already stored forms.
        conn.CreateFunction("tds_dtstore", (object v) => v);
        conn.CreateFunction("tds_num", (object v) => v);
        conn.CreateFunction("tds_dt", (object v) => v);
        // getdate returns local time in the same text format the Exec summary gives.
        conn.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
        var c = conn.CreateCommand();
        c.CommandText = sql;
        // Arguments bind to @p0, @p1, … by position; null becomes DBNull.
        for (int i = 0; i < args.Length; i++) c.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
        // Disposing the command, as the using in Exec and Scalar does, also closes its connection.
        c.Disposed += (s, e) => conn.Dispose();
        return c;
    }

    /// <summary>Adds an active employee (password 123) whose one role holds the given rights.</summary>
    public void AddUser(string username, params string[] rights)
    {
        string cols = string.Concat(rights.Select(r => "," + r));
        // Example: rights {"manager"} gives insert into power (role, scope,manager) values (@p0,
        // '1','1') with role_ plus username; no rights leaves only role and scope.
        Exec($"insert into power (role, scope{cols}) values (@p0, '1'{string.Concat(rights.Select(r => ",'1'"))})", "role_" + username);
        // max(id) is the role row just inserted.
        long role = (long)Scalar("select max(id) from power");
        // roleBound is that id followed by ';', the name 姓名 plus username and cardid 1101 plus
        // username, in branch 技术部 with code 03.
        Exec("insert into Employee (username, password, name, branch, BranchCodeid, sex, Marry, cardtype, cardid, status, ReviseFlag, roleBound) " +
             "values (@p0, '123', @p1, '技术部', '03', '男', '未婚', '身份证', @p2, 1, 1, @p3)", username, "姓名" + username, "1101" + username, role + ";");
    }

    public void Dispose()
    {
        // Kill(true) ends each whole process tree; errors from processes already gone are ignored
        // and each wait is capped at 5 s.
        foreach (var p in procs)
            try { if (!p.HasExited) { p.Kill(true); p.WaitForExit(5000); } } catch { }
    }
}

/// <summary>A browser session: cookies, GET, and POST of a page's form back with its hidden fields.</summary>
public sealed class Browser
{
    /// <summary>
    /// Each Browser owns its cookie container, so two Browsers are two separate sessions.
    /// </summary>
    readonly HttpClient http;
    readonly Uri baseUri;

    public Browser(Site site)
    {
        baseUri = new Uri(site.BaseUrl);
        // Redirects are followed, so a Page's Url is where the chain ended.
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    public Page Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(baseUri, path)));

    /// <summary>
    /// Fetches Login.aspx for its hidden fields, then posts the credentials with btnLogin.
    /// </summary>
    public Page Login(string user, string password) =>
        Post(Get("Login.aspx"), new() { ["txtUserName"] = user, ["txtPassword"] = password }, button: "btnLogin");

    /// <summary>Posts the page's form: its own fields, then <paramref name="fields"/>, the clicked
    /// button (name=value), or __EVENTTARGET/__EVENTARGUMENT for a link or auto-postback.</summary>
    public Page Post(Page page, Dictionary<string, string> fields = null, string button = null, string target = null,
        string argument = "", Dictionary<string, (string name, byte[] data)> files = null)
    {
        // Order matters: page fields, then overrides, then button and event fields, so a later
        // entry replaces an earlier one of the same name.
        var form = page.Form();
        foreach (var kv in fields ?? new()) form[kv.Key] = kv.Value;
        // The button goes with its own value attribute, or empty when it has none.
        if (button != null) form[button] = page.ButtonValue(button);
        if (target != null) { form["__EVENTTARGET"] = target; form["__EVENTARGUMENT"] = argument; }
        HttpContent content;
        // Without files the form is URL-encoded; with files every field goes multipart, a null
        // value as an empty string.
        if (files == null) content = new FormUrlEncodedContent(form);
        else
        {
            var m = new MultipartFormDataContent();
            foreach (var kv in form) m.Add(new StringContent(kv.Value ?? ""), kv.Key);
            foreach (var kv in files) m.Add(new ByteArrayContent(kv.Value.data), kv.Key, kv.Value.name);
            content = m;
        }
        // The form action is resolved against the page's own URL, so a relative action posts into
        // the right folder.
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(page.Url), page.Action)) { Content = content });
    }

    Page Send(HttpRequestMessage request)
    {
        // Blocks until the whole body is read; it is decoded as UTF-8 whatever the header says,
        // and the raw bytes are kept too.
        using var response = http.Send(request);
        var bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
        // RequestMessage.RequestUri is the final URL after redirects.
        return new Page(response.RequestMessage.RequestUri.ToString(), (int)response.StatusCode,
            Encoding.UTF8.GetString(bytes), bytes, response.Content.Headers.ContentType?.MediaType, response.Content.Headers.ContentType?.CharSet);
    }
}

/// <summary>
/// One response: final URL, status, body as text and bytes, and the content type and charset
/// headers.
/// </summary>
public sealed class Page
{
    public readonly string Url, Html, ContentType, Charset;
    public readonly int Status;
    public readonly byte[] Bytes;

    public Page(string url, int status, string html, byte[] bytes, string contentType, string charset = null)
    {
        Url = url; Status = status; Html = html; Bytes = bytes; ContentType = contentType; Charset = charset;
    }

    /// <summary>The page's text without tags, entities decoded.</summary>
    public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, "<script.*?</script>", " ", RegexOptions.Singleline), "<[^>]*>", " "));

    /// <summary>The messages of the page's alert('...') scripts.</summary>
    public List<string> Alerts => Regex.Matches(Html, @"alert\(\s*['""](.*?)['""]\s*\)").Select(m => m.Groups[1].Value).ToList();

    /// <summary>
    /// Action of the first form tag, decoded; falls back to the page URL when the tag or attribute
    /// is missing.
    /// </summary>
    public string Action => WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? Url);

    static string Attr(string tag, string name)
    {
        // The leading \s stops a search for name from matching the tail of a longer attribute;
        // only quoted values are found, returned decoded, else null.
        var m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
    }

    public string ButtonValue(string name)
    {
        // First input whose name matches; empty string when there is none or it has no value.
        var tag = Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase).Select(m => m.Value).FirstOrDefault(t => Attr(t, "name") == name);
        return tag == null ? "" : Attr(tag, "value") ?? "";
    }

    /// <summary>The fields a browser would send: text and hidden inputs, checked boxes, selected options, text areas.</summary>
    public Dictionary<string, string> Form()
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
            // A browser sends only the clicked button, and files go through Post's files argument,
            // so these types are left out.
            if (name == null || type is "submit" or "button" or "image" or "file" or "reset") continue;
            // Unchecked boxes and radios send nothing; a checked one without value sends on.
            if ((type is "checkbox" or "radio") && !Regex.IsMatch(m.Value, "\\schecked", RegexOptions.IgnoreCase)) continue;
            form[name] = Attr(m.Value, "value") ?? (type is "checkbox" or "radio" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            string name = Attr(m.Groups[1].Value, "name");
            var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The first option marked selected wins, else the first option, as a browser submits:
            // options a and b with b selected give b.
            var chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, "selected", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
            // Value attribute, or the option's decoded text when it has none.
            if (name != null && chosen != null) form[name] = Attr(chosen.Groups[1].Value, "value") ?? WebUtility.HtmlDecode(chosen.Groups[2].Value);
        }
        foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            string name = Attr(m.Groups[1].Value, "name");
            // Textarea content is sent decoded.
            if (name != null) form[name] = WebUtility.HtmlDecode(m.Groups[2].Value);
        }
        return form;
    }
}

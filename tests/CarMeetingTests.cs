/*
 * Drives the car and meeting-room booking pages through a real browser session against the shared
 * site, with each test run once per folder name. K maps the folder name to the page control names,
 * table names and chart query key. Any name other than "car", including "meetingRoom", gets the
 * meeting-room tuple. Tests seed rows straight into the database with Add and Book, act through
 * pages and postbacks found by Link, then check alert text, page text or row counts read back with
 * Scalar.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class CarMeetingTests
{
    readonly Site site;
    public CarMeetingTests(Site s) { site = s; }

    // folder -> list, name box, table, booking table, its car/room column, chart query
    static (string list, string box, string table, string use, string which, string q) K(string k) => k == "car"
        ? ("listCar", "txtCarName", "car", "caruse", "whichcar", "whichCar")
        : ("listMeetingroom", "txtMeetingroomname", "meetingroom", "meetingroomuse", "whichroom", "whichMeetingroom");

    /// <summary>
    /// Returns the new row's id as the largest id in the table. This holds because tests in one
    /// xUnit collection never run in parallel.
    /// </summary>
    long Add(string k, string name)
    {
        site.Exec($"insert into {K(k).table} ({K(k).table}name) values (@p0)", name);
        return (long)site.Scalar($"select max(id) from {K(k).table}");
    }

    /// <summary>
    /// Seeds a booking of type 'bor' lasting exactly two hours, so a start of today+2 days at 14:00
    /// ends at 16:00. In these tests status "0" is pending and "1" approved, and the filtered-grant
    /// test expects "2" after a refusal.
    /// </summary>
    void Book(string k, string user, long id, DateTime start, string reason, string status) =>
        site.Exec($"insert into {K(k).use} (username, {K(k).which}, type, starttime, endtime, reason, status) values (@p0, @p1, 'bor', @p2, @p3, @p4, @p5)",
            user, id, start.ToString("yyyy-MM-dd HH:mm:ss.fff"), start.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss.fff"), reason, status);

    /// <summary>
    /// "admin" uses its own fixed password. Any other name is created first and then logs in with
    /// "123".
    /// </summary>
    Browser As(string user)
    {
        var b = site.Browser();
        if (user == "admin") b.Login("admin", "admin");
        else { site.AddUser(user); b.Login(user, "123"); }
        return b;
    }

    /// <summary>
    /// Dates are chosen by position in the listSdate drop-down, not by value. Index 1 is the second
    /// option, and start 1 with end 2 picks two neighbouring days.
    /// </summary>
    static Page Apply(Browser b, string k, long id, int sday, string stime, int eday, string etime, string reason)
    {
        var p = b.Get(k + "/apply.aspx");
        // Collects the text of every option inside the listSdate select; the same list feeds the
        // end date.
        var days = Regex.Matches(Regex.Match(p.Html, "name=\"listSdate\".*?</select>", RegexOptions.Singleline).Value, "<option[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToList();
        return b.Post(p, new() { [K(k).list] = id.ToString(), ["listSdate"] = days[sday], ["listStime"] = stime,
            ["listEdate"] = days[eday], ["listEtime"] = etime, ["txtReason"] = reason }, button: "btnSubmit");
    }

    // the __EVENTTARGET of link `id` in the grid row that shows `text`
    static string Link(Page p, string text, string id) =>
        Regex.Match(p.Html.Substring(p.Html.IndexOf(text)), @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;

    /// <summary>
    /// Covers the whole round trip: apply, see it pending, admin approves through the row's
    /// LinkButton2, then export and chart. FF D8 is the JPEG start-of-image marker.
    /// </summary>
    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void ApplyThenGrantShowsApprovedChartIsJpegAndListExports(string k)
    {
        long id = Add(k, k + "甲");
        var u = As(k + "u1");
        Assert.Contains("申请提交成功！", Apply(u, k, id, 1, "9:00", 1, "10:00", k + "事由1").Alerts);
        Assert.Contains("未审批", u.Get(k + "/allapply.aspx").Text);
        var a = As("admin");
        var g = a.Get(k + "/grant.aspx");
        Assert.Contains("批准成功！", a.Post(g, target: Link(g, k + "事由1", "LinkButton2")).Alerts);
        Assert.Contains("审批通过", u.Get(k + "/allapply.aspx").Text);
        Assert.Contains(k + "事由1", a.Post(a.Get(k + "/grant.aspx"), button: "btnExcel").Text);
        var pic = u.Get($"{k}/pic.aspx?{K(k).q}={id}");
        Assert.Equal("image/jpeg", pic.ContentType);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, pic.Bytes[..2]);
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void ApplyRefusesReversedSpanSpanAcrossDaysAndClash(string k)
    {
        long id = Add(k, k + "乙");
        // An approved booking from 14:00 to 16:00 on today+2. The two clash cases assume option
        // index 2 is that same day: 15:00–17:00 overlaps its end and 13:00–17:00 covers it.
        Book(k, "admin", id, DateTime.Today.AddDays(2).AddHours(14), k + "已批", "1");
        var u = As(k + "u2");
        Assert.Contains("对不起，开始时间必须小于结束时间，请修改时间！", Apply(u, k, id, 1, "10:00", 1, "9:00", "r").Alerts);
        Assert.Contains("对不起，申请时间限制为一天，如果申请两天以上，请分多次申请！", Apply(u, k, id, 1, "9:00", 2, "9:00", "r").Alerts);
        Assert.Contains("对不起，您申请的时间段内车辆已经借出，请修改时间！", Apply(u, k, id, 2, "15:00", 2, "17:00", "r").Alerts);
        Assert.Contains("对不起，您申请的时间段内车辆已经借出，请修改时间！", Apply(u, k, id, 2, "13:00", 2, "17:00", "r").Alerts);
        // None of the four refused applications may leave a row for this user.
        Assert.Equal(0L, site.Scalar($"select count(*) from {K(k).use} where username=@p0", k + "u2"));
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void GrantRefusesToApproveAStartedBooking(string k)
    {
        // Starts an hour ago and is still pending, so approval must be refused and status stays
        // "0".
        Book(k, "admin", Add(k, k + "丙"), DateTime.Now.AddHours(-1), k + "已开始", "0");
        var a = As("admin");
        var g = a.Get(k + "/grant.aspx");
        Assert.Contains("当前时间已超过借用开始时间，无法审批！", a.Post(g, target: Link(g, k + "已开始", "LinkButton2")).Alerts);
        Assert.Equal("0", site.Scalar($"select status from {K(k).use} where reason=@p0", k + "已开始"));
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void AllapplyCancelsMyPendingBooking(string k)
    {
        long id = Add(k, k + "丁");
        var u = As(k + "u3");
        // One pending and one approved booking on separate days for the same user. Only the
        // pending one may be cancelled.
        Book(k, k + "u3", id, DateTime.Today.AddDays(3), k + "待批", "0");
        Book(k, k + "u3", id, DateTime.Today.AddDays(4), k + "已批准", "1");
        var p = u.Get(k + "/allapply.aspx");
        p = u.Post(p, target: Link(p, k + "待批", "LinkButton1"));
        Assert.Contains("删除成功！", p.Alerts);
        Assert.DoesNotContain(k + "待批", p.Text);
        // The refusal message for an approved booking is checked only for cars.
        if (k == "car")
            Assert.Contains("对不起，已经批准的申请无法删除！如若取消申请，请联系车辆管理员。", u.Post(p, target: Link(p, k + "已批准", "LinkButton1")).Alerts);
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void ManageAddsAndDeletes(string k)
    {
        var a = As("admin");
        // Adds an item through the name box, then deletes it through LinkButton1 in its own row.
        var p = a.Post(a.Get(k + "/manage.aspx"), new() { [K(k).box] = k + "新增" }, button: "btnSubmit");
        Assert.Contains("增加成功！", p.Alerts);
        Assert.Contains(k + "新增", p.Text);
        p = a.Post(p, target: Link(p, k + "新增", "LinkButton1"));
        Assert.Contains("删除成功！", p.Alerts);
        Assert.DoesNotContain(k + "新增", p.Text);
    }

    [Fact]
    public void ManageNeedsTheRight()
    {
        // A user with no rights is redirected to the remind page.
        Assert.EndsWith("/Info/remind.aspx?action=1", As("cmnoright").Get("car/grant.aspx").Url);
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void GrantActsOnTheRowOfTheFilteredList(string k)
    {
        long id = Add(k, k + "戊");
        // Three bookings on one day, with only the middle one pending.
        foreach (var (r, s) in new[] { ("前已批", "1"), ("待拒绝", "0"), ("后已批", "1") })
            Book(k, "admin", id, DateTime.Today.AddDays(5), k + r, s);
        var a = As("admin");
        // Filtering to status 0 leaves only the pending row. LinkButton3 must refuse that row, not
        // the row at the same position in the unfiltered list.
        var g = a.Post(a.Get(k + "/grant.aspx"), new() { ["listStatus"] = "0" }, target: "listStatus");
        Assert.Contains("拒绝成功！", a.Post(g, target: Link(g, k + "待拒绝", "LinkButton3")).Alerts);
        // Ordered by id, only the middle booking changes, so "1 2 1".
        Assert.Equal("1 2 1", site.Scalar($"select group_concat(status, ' ') from (select status from {K(k).use} where {K(k).which}=@p0 order by id)", id));
    }

    [Theory, InlineData("car"), InlineData("meetingRoom")]
    public void PostbacksWithoutASessionChangeNothing(string k)
    {
        long id = Add(k, k + "己");
        var u = As(k + "u4");
        Book(k, k + "u4", id, DateTime.Today.AddDays(6), k + "无会话", "0");
        var a = As("admin");
        // Takes the first LinkButton1 on the page, whichever row it is in.
        static string First(Page p) => Regex.Match(p.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$LinkButton1)").Groups[1].Value;
        // Snapshot of booking and item counts, compared after the anonymous posts.
        string counts = $"{site.Scalar($"select count(*) from {K(k).use}")} {site.Scalar($"select count(*) from {K(k).table}")}";
        foreach (var p in new[] { a.Get(k + "/grant.aspx"), a.Get(k + "/manage.aspx"), u.Get(k + "/allapply.aspx") })
        {
            // A fresh browser with no session replays a logged-in user's page. The server must
            // answer 200 with a script that sends the top window to Login.
            var r = site.Browser().Post(p, target: First(p));
            Assert.Equal(200, r.Status);
            Assert.Contains("top.location.href='../Login.aspx'", r.Html);
        }
        Assert.Equal(200, site.Browser().Post(u.Get(k + "/apply.aspx"), new() { ["txtReason"] = "r" }, button: "btnSubmit").Status);
        Assert.Equal(counts, $"{site.Scalar($"select count(*) from {K(k).use}")} {site.Scalar($"select count(*) from {K(k).table}")}");
    }
}

/*
 * Checks the system-management pages: the menu trimmed to a user's rights, login and operation
 * logs with delete and export, the online list, title and switch settings, database upgrade,
 * password change and the version page. Users are created with specific rights through As, so each
 * test can compare what a right grants against what its absence refuses. Tests that change shared
 * para values restore them afterwards, and the last test replays postbacks from a browser with no
 * session to show they change nothing.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class SysManageTests
{
    readonly Site site;
    public SysManageTests(Site s) { site = s; }

    /// <summary>
    /// Non-admin users are created with the given rights; none means a plain user.
    /// </summary>
    Browser As(string user, params string[] rights)
    {
        var b = site.Browser();
        if (user == "admin") b.Login("admin", "admin");
        else { site.AddUser(user, rights); b.Login(user, "123"); }
        return b;
    }

    [Fact]
    public void MenuKeepsOnlyTheNodesOfTheUsersRights()
    {
        // Links that only admin, or rights the test user lacks, should reveal.
        var links = new[] { "sysTitleChange.aspx", "dbversion.aspx", "checkonline.aspx", "power/role.aspx", "New/NewManage.aspx",
            "supplies/ofibrotake.aspx", "car/manage.aspx", "Flow/moflow.aspx" };
        var admin = As("admin").Get("sysManage/sysMenu.aspx").Html;
        foreach (var l in links.Append("LoginLog.aspx")) Assert.Contains(l, admin);
        // With the rights login, ofiUseTake and newsadd, only the matching nodes survive, plus the
        // password page every user gets.
        var user = As("sm_menu", "login", "ofiUseTake", "newsadd").Get("sysManage/sysMenu.aspx").Html;
        foreach (var l in new[] { "UpdatePwd.aspx", "LoginLog.aspx", "supplies/ofiusetake.aspx", "New/News.aspx" }) Assert.Contains(l, user);
        foreach (var l in links) Assert.DoesNotContain(l, user);
    }

    [Fact]
    public void LoginLogListsDeletesAndExports()
    {
        // A login row for a user who never logs in, to be deleted below.
        site.Exec("insert into LoginInfo (UserName, LoginTime, IP, State) values ('sm_gone', '2026-01-01 08:00:00.000', '1.2.3.4', 'x')");
        var b = As("smlog", "login");
        var p = b.Get("sysManage/LoginLog.aspx");
        Assert.Contains("smlog", p.Text);
        Assert.Contains("smlog", b.Post(p, button: "btnExcel").Html);
        // Finds the name of the chkDo checkbox in the same table row as sm_gone. The tempered
        // group stops at </tr>, and Singleline lets the row span lines.
        string box = Regex.Match(p.Html, "name=\"([^\"]*chkDo)\"(?:(?!</tr>).)*sm_gone", RegexOptions.Singleline).Groups[1].Value;
        p = b.Post(p, new() { [box] = "on" }, button: "btnDel");
        Assert.DoesNotContain("sm_gone", p.Text);
        Assert.Equal(0L, site.Scalar("select count(*) from LoginInfo where UserName='sm_gone'"));
    }

    [Fact]
    public void OperationLogShowsToItsPowerRowAndExports()
    {
        site.Exec("insert into WorkLog (UserName, WorkTime, WorkInfo) values ('sm_op', '2026-01-01 08:00:00.000', 'smwork1')");
        var b = As("admin");
        var p = b.Get("sysManage/OperationLog.aspx");
        Assert.Contains("smwork1", p.Text);
        Assert.Contains("smwork1", b.Post(p, button: "btnExcel").Html);
        // The login right alone does not open the operation log, so the user is sent to the remind
        // page.
        Assert.EndsWith("/Info/remind.aspx?action=1", As("sm_op", "login").Get("sysManage/OperationLog.aspx").Url);
    }

    [Fact]
    public void CheckOnlineDropsStaleRowsAndRefreshes()
    {
        site.AddUser("sm_stale");
        // An online row with an old updatetime, which opening the page must purge.
        site.Exec("insert into online (username, updatetime) values ('sm_stale', '2020-01-01 08:00:00.000')");
        var b = As("sm_on", "online");
        var p = b.Get("sysManage/checkonline.aspx");
        Assert.Contains("用户名:sm_on", p.Text);
        Assert.DoesNotContain("sm_stale", p.Text);
        Assert.Equal(0L, site.Scalar("select count(*) from online where username='sm_stale'"));
        Assert.Contains("人在线", b.Post(p, button: "btnFresh").Text);
        // Without the online right the page redirects to the remind page.
        Assert.EndsWith("/Info/remind.aspx?action=1", As("sm_on2").Get("sysManage/checkonline.aspx").Url);
    }

    [Fact]
    public void TitleAndSwitchesAreSaved()
    {
        var b = As("admin");
        var p = b.Get("sysManage/sysTitleChange.aspx");
        // Kept so that the title and all three switches can be restored after the save.
        string title = (string)site.Scalar("select sysTitle from para");
        p = b.Post(p, new() { ["TextBox1"] = "sm新标题", ["newsR"] = "0", ["lstOfiuse"] = "1", ["lstOfiunrec"] = "0" }, button: "btnSave");
        Assert.Contains("更新成功，请重新登录！", p.Alerts);
        // Title, news switch and the two approval switches joined by "|" must match the posted
        // values.
        Assert.Equal("sm新标题|0|1|0", site.Scalar("select sysTitle||'|'||newsRo||'|'||ofiUseAut||'|'||ofiUnrecAut from para"));
        site.Exec("update para set sysTitle=@p0, newsRo=1, ofiUseAut=1, ofiUnrecAut=1", title);
    }

    [Fact]
    public void OldDatabaseIsUpgraded()
    {
        // An older version forces the page to offer the upgrade.
        site.Exec("update para set version='3.0'");
        var b = As("admin");
        var p = b.Get("sysManage/dbversion.aspx");
        Assert.Contains("需执行升级", p.Text);
        p = b.Post(p, button: "btnUpgrade");
        Assert.Contains("升级成功！", p.Alerts);
        Assert.Equal("4.1", site.Scalar("select version from para"));
    }

    [Fact]
    public void AdminPagesRefuseOthersAndLoginLogNeedsItsRight()
    {
        var b = As("sm_plain");
        foreach (var page in new[] { "sysTitleChange.aspx", "dbversion.aspx", "LoginLog.aspx" })
            Assert.EndsWith("/Info/remind.aspx?action=1", b.Get("sysManage/" + page).Url);
    }

    [Fact]
    public void VersionPageShowsVersionLicenceAndCompany()
    {
        var t = site.Browser().Get("sysManage/SysVersion.aspx").Text;
        foreach (var s in new[] { "4.1beta1", "免费客户", "示例公司" }) Assert.Contains(s, t);
    }

    [Fact]
    public void PasswordIsChangedOnlyWithTheOldOneAndAMatchingConfirmation()
    {
        var b = As("sm_pwd");
        var p = b.Get("sysManage/UpdatePwd.aspx");
        // A wrong old password and a mismatched confirmation are both refused.
        Assert.Contains("请填写正确资料", b.Post(p, new() { ["txtOldPwd"] = "bad", ["txtNewPwd"] = "456", ["txtAffirm"] = "456" }, button: "Button1").Alerts);
        Assert.Contains("请填写正确资料", b.Post(p, new() { ["txtOldPwd"] = "123", ["txtNewPwd"] = "456", ["txtAffirm"] = "789" }, button: "Button1").Alerts);
        // Button2 posts the valid form but must leave the password unchanged.
        b.Post(p, new() { ["txtOldPwd"] = "123", ["txtNewPwd"] = "456", ["txtAffirm"] = "456" }, button: "Button2");
        Assert.Equal("123", site.Scalar("select password from Employee where username='sm_pwd'"));
        Assert.Contains("修改成功！", b.Post(p, new() { ["txtOldPwd"] = "123", ["txtNewPwd"] = "456", ["txtAffirm"] = "456" }, button: "Button1").Alerts);
        Assert.Equal("456", site.Scalar("select password from Employee where username='sm_pwd'"));
    }

    [Fact]
    public void LogExportsHoldEveryRowInGb2312()
    {
        // 25 rows each, with zero-padded names, so the list pages cannot show them all.
        for (int i = 1; i <= 25; i++)
        {
            site.Exec("insert into LoginInfo (UserName, LoginTime, IP, State) values (@p0, '2020-01-01 08:00:00.000', '1.2.3.4', '登录成功')", $"smx{i:00}");
            site.Exec("insert into WorkLog (UserName, WorkTime, WorkInfo) values ('sm_x', '2020-01-01 08:00:00.000', @p0)", $"导出操作{i:00}");
        }
        var gb = CodePagesEncodingProvider.Instance.GetEncoding("gb2312");
        var b = As("admin");
        foreach (var (page, row) in new[] { ("LoginLog", "smx{0:00}"), ("OperationLog", "导出操作{0:00}") })
        {
            var p = b.Get($"sysManage/{page}.aspx");
            // The list page leaves out smx01 in the login log and 导出操作25 in the operation log, so
            // it is paged while the export is not.
            Assert.DoesNotContain(string.Format(row, page == "LoginLog" ? 1 : 25), p.Text);
            // The export is decoded as gb2312, and tags are swapped for spaces before searching.
            string t = Regex.Replace(gb.GetString(b.Post(p, button: "btnExcel").Bytes), "<[^>]*>", " ");
            Assert.Contains("用户名", t);
            for (int i = 1; i <= 25; i++) Assert.Contains(string.Format(row, i), t);
        }
    }

    [Fact]
    public void PostbacksWithoutASessionChangeNothing()
    {
        // An old version makes an unwanted upgrade visible in the before/after snapshot.
        site.Exec("update para set version='3.0'");
        site.Exec("insert into WorkLog (UserName, WorkTime, WorkInfo) values ('sm_keep', '2026-01-02 08:00:00.000', 'smkeep')");
        var a = As("admin");
        // Picks the first chkDo checkbox on the page.
        static Dictionary<string, string> Box(Page p) => new() { [Regex.Match(p.Html, "name=\"([^\"]*chkDo)\"").Groups[1].Value] = "on" };
        var log = a.Get("sysManage/LoginLog.aspx");
        var op = a.Get("sysManage/OperationLog.aspx");
        // Snapshot of both log counts, the title and the version, compared after the replays.
        string before = (string)site.Scalar("select (select count(*) from LoginInfo)||' '||(select count(*) from WorkLog)||' '||sysTitle||' '||version from para");
        // Each postback comes from a fresh browser with no session, replaying view state that
        // admin's pages produced.
        foreach (var r in new[] { site.Browser().Post(log, Box(log), button: "btnDel"), site.Browser().Post(op, Box(op), button: "btnDel"),
            site.Browser().Post(a.Get("sysManage/sysTitleChange.aspx"), new() { ["TextBox1"] = "sm无会话" }, button: "btnSave"),
            site.Browser().Post(a.Get("sysManage/dbversion.aspx"), button: "btnUpgrade"), site.Browser().Post(a.Get("sysManage/checkonline.aspx"), button: "btnFresh"),
            site.Browser().Post(a.Get("sysManage/UpdatePwd.aspx"), new() { ["txtOldPwd"] = "bad", ["txtNewPwd"] = "x", ["txtAffirm"] = "x" }, button: "Button1") })
        {
            Assert.Equal(200, r.Status);
            // "人在线" would mean the online page rendered for an anonymous request.
            Assert.DoesNotContain("人在线", r.Text);
        }
        string after = (string)site.Scalar("select (select count(*) from LoginInfo)||' '||(select count(*) from WorkLog)||' '||sysTitle||' '||version from para");
        // The version is restored before the assert, so a failure still leaves the shared database
        // current.
        site.Exec("update para set version='4.1'");
        Assert.Equal(before, after);
    }
}

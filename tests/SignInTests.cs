/*
 * Covers signing in and out, the frame set and its top, left and main frames, the presence table
 * and the login log. Users come from Site.AddUser with password 123, and each test checks both the
 * pages a Browser receives and the rows written to online and LoginInfo.
 */
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class SignInTests
{
    readonly Site site;
    public SignInTests(Site s) { site = s; }

    [Fact]
    public void RightPasswordOpensTheFramesAndRecordsTheSignIn()
    {
        site.AddUser("sign1");
        var b = site.Browser();
        // The username is typed in upper case and sign-in must still succeed for sign1.
        var page = b.Login("SIGN1", "123");
        Assert.EndsWith("/Default.aspx", page.Url);
        // Charset is taken from the Content-Type header.
        Assert.Equal("utf-8", page.Charset);
        Assert.Contains("Main/top.aspx", page.Html);
        Assert.Contains("Main/left.aspx", page.Html);
        Assert.Contains("Main/main.aspx", page.Html);
        // The top frame shows the signed-in name as AddUser wrote it.
        Assert.Contains("姓名sign1", b.Get("Main/top.aspx").Text);
        // One presence row and one successful login record for this user.
        Assert.Equal(1L, site.Scalar("select count(*) from online where username='sign1'"));
        Assert.Equal(1L, site.Scalar("select count(*) from LoginInfo where UserName='sign1' and State='登录成功'"));
    }

    [Fact]
    public void WrongPasswordIsRefusedAndLogged()
    {
        var page = site.Browser().Login("admin", "wrong");
        Assert.EndsWith("/Login.aspx", page.Url);
        Assert.Contains("用户名或密码错误", page.Text);
        // The failure is logged under the typed username.
        Assert.Equal(1L, site.Scalar("select count(*) from LoginInfo where UserName='admin' and State='登录失败'"));
    }

    [Fact]
    public void EmptyFieldGetsAnAlert()
    {
        // An empty password is answered with an alert.
        var page = site.Browser().Login("admin", "");
        Assert.Contains("用户名和密码不能为空！", page.Alerts);
    }

    [Fact]
    public void PageWithoutSessionSendsToLogin()
    {
        Assert.EndsWith("/Login.aspx", site.Browser().Get("Default.aspx").Url);
        // Default.aspx redirects, while main.aspx answers with a script that moves the whole frame
        // set to the login page.
        Assert.Contains("top.location.href='../Login.aspx'", site.Browser().Get("Main/main.aspx").Html);
    }

    [Fact]
    public void HomePageListsTheUsersNoticeMailNewsPlanAndPendingFlow()
    {
        site.AddUser("home1");
        site.Exec("insert into notice (username, addtime, title, content, att) values ('admin', '2026-01-02 10:00:00.000', '放假通知', '', '')");
        site.Exec("insert into Email (title, type, content, sendname, meetname, pubdate, status, appurtenance) values ('周会邮件', '普通', '', 'admin', 'home1', '2026-01-02 10:00:00.000', '未读', '')");
        site.Exec("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (1, '公司新闻标题', '', 1, 1, '2026-01-02 10:00:00.000')");
        site.Exec("insert into [Plan] (addtime, content, topic, username, progress) values ('2026-01-02 10:00:00.000', '', '年度计划', 'home1', '0')");
        site.Exec("insert into FlowDoc (TypeID, username, Title, isend) values (1, 'admin', '请假单', '0')");
        // FlowID is max(FlowID), the FlowDoc inserted just before, and the step is addressed to
        // home1.
        site.Exec("insert into FlowStep (FlowID, FlowTitle, username, status) values ((select max(FlowID) from FlowDoc), '请假单待批', 'home1', '0')");
        var b = site.Browser();
        b.Login("home1", "123");
        var text = b.Get("Main/main.aspx").Text;
        // Each title must appear in the main frame's text.
        foreach (var s in new[] { "放假通知", "周会邮件", "公司新闻标题", "年度计划", "请假单待批" })
            Assert.Contains(s, text);
    }

    [Fact]
    public void MenuShowsTheManagerSectionOnlyWithTheManagerRight()
    {
        site.AddUser("menu1");
        // menu2's role holds the manager right, menu1's holds none.
        site.AddUser("menu2", "manager");
        var plain = site.Browser();
        plain.Login("menu1", "123");
        var boss = site.Browser();
        boss.Login("menu2", "123");
        // The manager link must be missing for menu1 and present for menu2; menu1 still sees the
        // personal settings section.
        Assert.DoesNotContain("manager/alldiary.aspx", plain.Get("Main/left.aspx").Html);
        Assert.Contains("个人设置", plain.Get("Main/left.aspx").Text);
        Assert.Contains("manager/alldiary.aspx", boss.Get("Main/left.aspx").Html);
    }

    [Fact]
    public void PresenceTimerDropsStaleUsersAndRefreshesMine()
    {
        site.AddUser("tick1");
        site.AddUser("ghost1");
        var b = site.Browser();
        b.Login("tick1", "123");
        site.Exec("update online set updatetime='2026-01-01 08:00:00.000' where username='tick1'");
        // tick1's presence row is aged, and ghost1 gets an equally old row with no session behind
        // it.
        site.Exec("insert into online (username, loginTime, updatetime) values ('ghost1', '2026-01-01 08:00:00.000', '2026-01-01 08:00:00.000')");
        // Naming Timer1 as event target mimics the timer's postback from the top frame.
        b.Post(b.Get("Main/top.aspx"), target: "Timer1");
        Assert.Equal(0L, site.Scalar("select count(*) from online where username='ghost1'"));
        // ghost1 is dropped and tick1's updatetime now starts with today's date.
        Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), (string)site.Scalar("select updatetime from online where username='tick1'"));
    }

    [Fact]
    public void SignOutEndsTheSession()
    {
        var b = site.Browser();
        b.Login("admin", "admin");
        Assert.EndsWith("/Login.aspx", b.Get("Main/logout.aspx?Action=2").Url);
        // The old cookie no longer opens Default.aspx after logout.
        Assert.EndsWith("/Login.aspx", b.Get("Default.aspx").Url);
    }

    [Fact]
    public void MenuFramesWithoutSessionSendToLogin()
    {
        foreach (var frame in new[] { "Main/left.aspx", "Main/top.aspx" })
        {
            var page = site.Browser().Get(frame);
            // These frames answer 200 with a script, not an HTTP redirect.
            Assert.Equal(200, page.Status);
            Assert.Contains("top.location.href='../Login.aspx'", page.Html);
        }
    }
}

/*
 * Exercises notices and news through the site's pages, seeding rows and attachment folders
 * directly and then checking the database and the file system. Notice attachments live under
 * upfiles/ntsFiles, then the lower-cased user name, then the notice's att value. Download links
 * are read from the HTML, turned into slash-separated relative paths and fetched through the same
 * browser. Grid buttons and check boxes are addressed by the UniqueID that InRow finds in the row
 * showing a given text. Several tests post a form the admin fetched from an anonymous or
 * unprivileged browser, showing that the server refuses the handler itself and not just the page.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class NoticeNewsTests
{
    readonly Site site;
    public NoticeNewsTests(Site s) { site = s; }

    Browser Admin()
    {
        var b = site.Browser();
        // Signs in with the admin account's fixed password.
        b.Login("admin", "admin");
        return b;
    }

    /// <summary>The UniqueID of a control in the grid row that shows the given text.</summary>
    static string InRow(Page p, string text, string control) =>
        Regex.Match(p.Html.Split("<tr").First(r => r.Contains(text)), @"GridView\d\$ctl\d+\$" + control).Value;

    /// <summary>
    /// Inserts a news item and returns its id through last_insert_rowid in the same command. By
    /// default the item has type 1, comments allowed and userid 1.
    /// </summary>
    long NewsItem(string title, string pubdate, int allowRemark = 1, int type = 1) =>
        (long)site.Scalar("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (@p0, @p1, '正文', @p2, 1, @p3); select last_insert_rowid()",
            type, title, allowRemark, pubdate);

    [Fact]
    public void AddNoteUploadsDropsAndPublishesWithAttachmentsThatAReaderDownloads()
    {
        // The second AddUser argument gives the user the right that the notice-adding page checks.
        site.AddUser("NtPub", "noticeadd");
        var b = site.Browser();
        b.Login("NtPub", "123");
        var p = b.Get("note/addnote.aspx");
        // Each upload posts through btnUpLoad with the file in FileUpload1, and the page keeps
        // pending attachments across postbacks.
        p = b.Post(p, button: "btnUpLoad", files: new() { ["FileUpload1"] = ("keep.txt", Encoding.UTF8.GetBytes("附件内容")) });
        p = b.Post(p, button: "btnUpLoad", files: new() { ["FileUpload1"] = ("drop.txt", new byte[] { 1 }) });
        // Selecting drop.txt in lstAtt and pressing btnDel removes only that attachment.
        p = b.Post(p, new() { ["lstAtt"] = "drop.txt" }, button: "btnDel");
        Assert.Contains("keep.txt", p.Text);
        Assert.DoesNotContain("drop.txt", p.Text);
        p = b.Post(p, new() { ["txtTitle"] = "通知甲001", ["WebEditor1"] = "<p>请按时参加</p>" }, button: "btnSubmit");
        Assert.Contains("提交成功！", p.Alerts);
        // The att column names the folder that holds this notice's attachments.
        var att = (string)site.Scalar("select att from notice where title='通知甲001' and username='NtPub' and content='<p>请按时参加</p>'");
        // The folder sits under the lower-cased user name, ntpub for NtPub.
        var dir = Path.Combine(site.Web, "upfiles", "ntsFiles", "ntpub", att);
        Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName));
        site.AddUser("nt_reader1");
        var r = site.Browser();
        r.Login("nt_reader1", "123");
        p = r.Get("notice/viewnotice.aspx?noticeID=" + site.Scalar("select id from notice where title='通知甲001'"));
        // The link may use backslashes. They become slashes and the leading slash is trimmed so
        // the path is requested relative to the site.
        var href = Regex.Match(p.Html, @"href=""(\S*keep\.txt)"" >下载").Groups[1].Value.Replace('\\', '/');
        Assert.Equal("附件内容", Encoding.UTF8.GetString(r.Get(href.TrimStart('/')).Bytes));
    }

    [Fact]
    public void AllNoticesOpenOneWithItsAttachmentAndCountTheReader()
    {
        site.AddUser("nt_reader");
        site.Exec("insert into notice (username, addtime, title, content, att) values ('admin', '2026-02-01 09:00:00.000', '通知乙002', '<b>内容乙</b>', 'n002')");
        // The attachment folder is made by hand under admin to match the row's username and att.
        var dir = Directory.CreateDirectory(Path.Combine(site.Web, "upfiles", "ntsFiles", "admin", "n002")).FullName;
        File.WriteAllText(Path.Combine(dir, "plan.txt"), "附件乙");
        var b = site.Browser();
        b.Login("nt_reader", "123");
        var list = b.Get("notice/allnotice.aspx");
        // LinkButton1 in the notice's row opens the notice and ends on viewnotice.aspx.
        var p = b.Post(list, target: InRow(list, "通知乙002", "LinkButton1"));
        Assert.Contains("viewnotice.aspx?noticeID=", p.Url);
        Assert.Contains("内容乙", p.Text);
        Assert.Contains("plan.txt", p.Text);
        var href = Regex.Match(p.Html, @"href=""(\S*plan\.txt)""").Groups[1].Value.Replace('\\', '/');
        Assert.Equal("附件乙", Encoding.UTF8.GetString(b.Get(href.TrimStart('/')).Bytes));
        // Opens the same notice again by its URL. Together with the visit above this makes
        // readCount 2, so every view counts, not just the first.
        b.Get(new Uri(p.Url).PathAndQuery.TrimStart('/'));
        Assert.Equal(2L, site.Scalar("select readCount from noticeRead where userName='nt_reader'"));
    }

    [Fact]
    public void NoticeManageShowsReadersAndDeletesWithAttachments()
    {
        site.AddUser("nt_seen");
        // The folder name ntmgr follows the row's username NtMgr, lower-cased.
        site.Exec("insert into notice (username, addtime, title, content, att) values ('NtMgr', '2026-02-02 09:00:00.000', '通知丙003', '', 'n003')");
        var id = site.Scalar("select id from notice where title='通知丙003'");
        // A read record for nt_seen gives the readers page someone to show.
        site.Exec("insert into noticeRead (noticeID, userName, readCount, lastReadTime) values (@p0, 'nt_seen', 3, '2026-02-03 08:00:00.000')", id);
        var file = Path.Combine(Directory.CreateDirectory(Path.Combine(site.Web, "upfiles", "ntsFiles", "ntmgr", "n003")).FullName, "x.txt");
        File.WriteAllText(file, "x");
        var b = Admin();
        var list = b.Get("notice/noticemanage.aspx");
        // btnRead is a regular button in the row, so its UniqueID goes in the button argument.
        var readers = b.Post(list, button: InRow(list, "通知丙003", "btnRead"));
        Assert.Contains("姓名nt_seen", readers.Text);
        Assert.Contains("技术部", readers.Text);
        Assert.EndsWith("noticemanage.aspx", b.Post(readers, button: "btnBack").Url);
        // The delete is posted from the list fetched earlier, not from the readers page.
        var p = b.Post(list, target: InRow(list, "通知丙003", "LinkButton2"));
        Assert.Contains("删除成功！", p.Alerts);
        Assert.DoesNotContain("通知丙003", p.Text);
        Assert.Equal(0L, site.Scalar("select count(*) from notice where title='通知丙003'"));
        // Deleting the notice also removed its attachment file.
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void AdminPagesRefuseAUserWithoutTheRightAndSendVisitorsToLogin()
    {
        site.AddUser("nt_plain");
        var b = site.Browser();
        b.Login("nt_plain", "123");
        // A signed-in user without the rights is redirected to remind.aspx with action=1 on every
        // admin page listed.
        foreach (var page in new[] { "note/addnote.aspx", "notice/noticemanage.aspx", "New/News.aspx", "New/NewManage.aspx", "sysManage/NewsInfo.aspx" })
            Assert.Contains("Info/remind.aspx?action=1", b.Get(page).Url);
        // A browser with no session gets a page whose script sends the top window to Login.aspx,
        // rather than an HTTP redirect.
        foreach (var page in new[] { "note/addnote.aspx", "notice/noticemanage.aspx" })
            Assert.Contains("top.location.href='../Login.aspx'", site.Browser().Get(page).Html);
    }

    [Fact]
    public void PublishNewsStoresTypeTitleBodyAndRemarkChoice()
    {
        var b = Admin();
        var p = b.Get("New/News.aspx");
        // Type 2 and remark choice 0 are picked in their drop-downs, and Submit1 saves.
        p = b.Post(p, new() { ["drpType"] = "2", ["txtTitle"] = "新闻丁004", ["WebEditor1"] = "<p>丁</p>", ["drpRemark"] = "0" }, button: "Submit1");
        Assert.Contains("保存成功！", p.Alerts);
        // The row records the admin's Employeeid as author and a publish time.
        Assert.Equal(1L, site.Scalar("select count(*) from News where Title='新闻丁004' and TypeId=2 and Content='<p>丁</p>' and AllowRemark=0 " +
            "and userid=(select Employeeid from Employee where username='admin') and pubdate is not null"));
    }

    /// <summary>
    /// Without a drpType choice the save is refused with an alert and no row is written.
    /// </summary>
    [Fact]
    public void PublishNewsWithoutTypeIsRefused()
    {
        var b = Admin();
        var p = b.Post(b.Get("New/News.aspx"), new() { ["txtTitle"] = "新闻戊005" }, button: "Submit1");
        Assert.Contains("请选择新闻分类！", p.Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from News where Title='新闻戊005'"));
    }

    [Fact]
    public void NewManagePagesAndSelectsAll()
    {
        // Eleven items dated far in the past, numbered 01 to 11 by day, so they fall at the end of
        // the list.
        for (int i = 1; i <= 11; i++) NewsItem($"新闻己{i:00}", $"1999-01-{i:00} 00:00:00.000");
        // Page count at 10 rows a page, rounded up. With 23 rows, (23 + 9) / 10 = 3, and that last
        // page holds the 3 oldest items, 01 to 03, so 01 is there and 11 never is.
        long last = ((long)site.Scalar("select count(*) from News") + 9) / 10;
        var b = Admin();
        var p = b.Get("New/NewManage.aspx");
        Assert.DoesNotContain("新闻己01", p.Text);
        // AspNetPager1 takes the page number as its event argument.
        p = b.Post(p, target: "AspNetPager1", argument: last.ToString());
        Assert.Contains("新闻己01", p.Text);
        Assert.DoesNotContain("新闻己11", p.Text);
        // Ticking chkAll posts back and checks every row's chkDo while staying on the same page.
        p = b.Post(p, new() { ["chkAll"] = "on" }, target: "chkAll");
        Assert.Contains("新闻己01", p.Text);
        Assert.All(Regex.Matches(p.Html, "<input[^>]*chkDo[^>]*>"), m => Assert.Contains("checked", m.Value));
    }

    [Fact]
    public void NewManageDeletesTheCheckedAndEditsOne()
    {
        // Both items are dated far ahead so they sit on the first page; kept starts with comments
        // not allowed.
        long gone = NewsItem("新闻庚006", "2100-01-01 00:00:00.000");
        long kept = NewsItem("新闻辛007", "2100-01-02 00:00:00.000", allowRemark: 0);
        var b = Admin();
        var p = b.Get("New/NewManage.aspx");
        // Only the chkDo of 新闻庚006 is sent as on, so btnDel deletes just that row.
        p = b.Post(p, new() { [InRow(p, "新闻庚006", "chkDo")] = "on" }, button: "btnDel");
        Assert.Equal(0L, site.Scalar("select count(*) from News where NewsID=@p0", gone));
        Assert.DoesNotContain("新闻庚006", p.Text);
        p = b.Post(p, target: InRow(p, "新闻辛007", "btnNewsEdit"));
        Assert.EndsWith("NewsEdit.aspx?NewsID=" + kept, p.Url);
        // The remark drop-down shows the stored 0 as selected, whichever order the attributes come
        // in.
        Assert.Matches("<option[^>]*selected[^>]*value=\"0\"|<option[^>]*value=\"0\"[^>]*selected", p.Html);
        Assert.Contains("可以评论", p.Text);
        // btnSave updates the title, body and remark choice together.
        p = b.Post(p, new() { ["txtTitle"] = "新闻辛007改", ["txtNewsContent"] = "新正文", ["drpRemark"] = "1" }, button: "btnSave");
        Assert.Contains("保存成功！", p.Alerts);
        Assert.Equal(1L, site.Scalar("select count(*) from News where NewsID=@p0 and Title='新闻辛007改' and Content='新正文' and AllowRemark=1", kept));
    }

    [Fact]
    public void NewsInfoSearchesByTypeTitleAndDatesAndLeadsToAdd()
    {
        NewsItem("新闻壬008甲", "2001-03-05 10:00:00.000", type: 2);
        NewsItem("新闻壬008乙", "2001-03-20 10:00:00.000", type: 2);
        NewsItem("新闻壬008丙", "2001-03-06 10:00:00.000", type: 1);
        var b = Admin();
        var p = b.Get("sysManage/NewsInfo.aspx");
        // The filters combine. Only 甲 matches type 2, a title containing 壬008 and the date range,
        // since 乙 falls outside the range and 丙 has type 1.
        p = b.Post(p, new() { ["drpNewType"] = "2", ["txtTitle"] = "壬008", ["TextBox1"] = "2001-03-01", ["TextBox2"] = "2001-03-10" }, button: "btnSel");
        Assert.Contains("新闻壬008甲", p.Text);
        Assert.DoesNotContain("新闻壬008乙", p.Text);
        Assert.DoesNotContain("新闻壬008丙", p.Text);
        // Spaces are removed before matching the total, so 共 1 条 also matches.
        Assert.Contains("共1条", p.Text.Replace(" ", ""));
        Assert.EndsWith("New/News.aspx", b.Post(p, button: "btnAdd").Url);
    }

    /// <summary>
    /// Signs in by hand with HttpClient and its own cookie container, so the agent header goes out
    /// on every request instead of through Browser.
    /// </summary>
    [Fact]
    public async Task NewsInfoSearchNeedsBothDatesInTheBrowser()
    {
        // The dates are checked by validators in the browser; Mono writes them for a browser it knows.
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = new System.Net.CookieContainer() });
        http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 Chrome/120.0");
        // Page is built only to reuse its form parsing, so bytes and content type are left null.
        var login = new Page(site.BaseUrl + "Login.aspx", 200, await http.GetStringAsync(site.BaseUrl + "Login.aspx"), null, null);
        var form = login.Form();
        // Both the user name and the password are admin. The login button's own value is sent, as
        // Web Forms needs it to raise the click.
        form["txtUserName"] = form["txtPassword"] = "admin";
        form["btnLogin"] = login.ButtonValue("btnLogin");
        // The form action is resolved against the login page's URL before posting.
        await http.PostAsync(new Uri(new Uri(login.Url), login.Action), new FormUrlEncodedContent(form));
        var html = await http.GetStringAsync(site.BaseUrl + "sysManage/NewsInfo.aspx");
        // Both date boxes carry required-field validators in the page script, and btnSel's
        // postback call asks for client validation.
        Assert.Contains("RequiredFieldValidator1.controltovalidate = \"TextBox1\"", html);
        Assert.Contains("RequiredFieldValidator2.controltovalidate = \"TextBox2\"", html);
        Assert.Matches("name=\"btnSel\"[^>]*WebForm_DoPostback\\(&quot;btnSel&quot;,&quot;&quot;,null,false,true", html);
    }

    [Fact]
    public void RemarkInfoNamesTheAuthorsOfAnItemsComments()
    {
        site.AddUser("nt_critic");
        long id = NewsItem("新闻癸009", "2001-02-04 00:00:00.000");
        // userID holds a user name. 匿名 is not a user and is shown as written, while nt_critic
        // shows under its display name.
        site.Exec("insert into NewsRemark (NewID, userID, content, pubdate) values (@p0, 'nt_critic', '说得好', '2026-02-05 00:00:00.000'), (@p0, '匿名', '同意', '2026-02-05 01:00:00.000')", id);
        var text = Admin().Get("New/RemarkInfo.aspx?id=" + id).Text;
        Assert.Contains("姓名nt_critic", text);
        Assert.Contains("匿名", text);
        Assert.Contains("共2条记录", text);
    }

    [Fact]
    public void NoticePagesShowAndRunNothingWithoutASession()
    {
        site.Exec("insert into notice (username, addtime, title, content, att) values ('admin', '2100-03-01 09:00:00.000', '通知子010', '内容子', 'n010')");
        var id = site.Scalar("select id from notice where title='通知子010'");
        // An anonymous browser sees neither the notice in the list nor its content on the view
        // page.
        Assert.DoesNotContain("通知子010", site.Browser().Get("notice/allnotice.aspx").Text);
        Assert.DoesNotContain("内容子", site.Browser().Get("notice/viewnotice.aspx?noticeID=" + id).Text);
        var b = Admin();
        var list = b.Get("notice/noticemanage.aspx");
        // An anonymous post of the admin's delete link gets the login script, and the row stays.
        var p = site.Browser().Post(list, target: InRow(list, "通知子010", "LinkButton2"));
        Assert.Contains("top.location.href='../Login.aspx'", p.Html);
        Assert.Equal(1L, site.Scalar("select count(*) from notice where title='通知子010'"));
        // An anonymous submit from the add form also answers 200 with the login script and saves
        // nothing.
        p = site.Browser().Post(b.Get("note/addnote.aspx"), new() { ["txtTitle"] = "通知丑011" }, button: "btnSubmit");
        Assert.Equal(200, p.Status);
        Assert.Contains("top.location.href='../Login.aspx'", p.Html);
        Assert.Equal(0L, site.Scalar("select count(*) from notice where title='通知丑011'"));
    }

    [Fact]
    public void ViewNoticeShowsAnAttachmentNameAsTextAndLinksItWhole()
    {
        site.Exec("insert into notice (username, addtime, title, content, att) values ('admin', '2026-03-02 09:00:00.000', '通知寅012', '', 'n012')");
        var dir = Directory.CreateDirectory(Path.Combine(site.Web, "upfiles", "ntsFiles", "admin", "n012")).FullName;
        // The file name holds a space and markup.
        File.WriteAllText(Path.Combine(dir, "计划 <b>x.txt"), "附件寅");
        var b = Admin();
        var p = b.Get("notice/viewnotice.aspx?noticeID=" + site.Scalar("select id from notice where title='通知寅012'"));
        // The name is encoded in the HTML yet reads whole in the text, and the link fetches the
        // file by its full name.
        Assert.DoesNotContain("<b>x", p.Html);
        Assert.Contains("计划 <b>x.txt", p.Text);
        var href = Regex.Match(p.Html, "href=\"([^\"]*)\" >下载").Groups[1].Value.Replace('\\', '/');
        Assert.Equal("附件寅", Encoding.UTF8.GetString(b.Get(href.TrimStart('/')).Bytes));
    }

    [Fact]
    public void AddNoteDeleteWithNoAttachmentChosenKeepsThePage()
    {
        var b = Admin();
        // Pressing btnDel with no attachment selected answers 200 and renders the form again
        // instead of failing.
        var p = b.Post(b.Get("note/addnote.aspx"), button: "btnDel");
        Assert.Equal(200, p.Status);
        Assert.Contains("btnDel", p.Html);
    }

    [Fact]
    public void NewsPagesRunNoHandlerWithoutASessionOrTheRight()
    {
        long id = NewsItem("新闻子013", "2200-01-01 00:00:00.000");
        var b = Admin();
        var list = b.Get("New/NewManage.aspx");
        // An anonymous browser posts the admin's list with the item checked, and the item
        // survives.
        site.Browser().Post(list, new() { [InRow(list, "新闻子013", "chkDo")] = "on" }, button: "btnDel");
        Assert.Equal(1L, site.Scalar("select count(*) from News where NewsID=@p0", id));
        var edit = b.Get("New/NewsEdit.aspx?NewsID=" + id);
        site.AddUser("nw_plain");
        var plain = site.Browser();
        plain.Login("nw_plain", "123");
        // A user without the right is sent to remind.aspx from the edit page.
        Assert.Contains("Info/remind.aspx?action=1", plain.Get("New/NewsEdit.aspx?NewsID=" + id).Url);
        // Both the anonymous and the unprivileged browser post the admin's edit form, and neither
        // renames the item.
        foreach (var other in new[] { site.Browser(), plain })
            other.Post(edit, new() { ["txtTitle"] = "新闻子013改" }, button: "btnSave");
        Assert.Equal(0L, site.Scalar("select count(*) from News where Title='新闻子013改'"));
        // An anonymous publish from the admin's form is refused as well.
        site.Browser().Post(b.Get("New/News.aspx"), new() { ["drpType"] = "1", ["txtTitle"] = "新闻丑014" }, button: "Submit1");
        Assert.Equal(0L, site.Scalar("select count(*) from News where Title='新闻丑014'"));
    }

    [Fact]
    public void NewManageListsAnItemWhoseAuthorIsGone()
    {
        site.AddUser("nw_gone");
        site.Exec("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (1, '新闻寅015', '正文', 1, " +
            "(select Employeeid from Employee where username='nw_gone'), '2200-01-02 00:00:00.000')");
        // The author is deleted after the item is written, so the list meets a userid that matches
        // no Employee.
        site.Exec("delete from Employee where username='nw_gone'");
        var p = Admin().Get("New/NewManage.aspx");
        Assert.Equal(200, p.Status);
        Assert.Contains("新闻寅015", p.Text);
    }

    [Fact]
    public void NewsInfoRefusesAWrongDateAndPagesItsSearchResults()
    {
        for (int i = 1; i <= 11; i++) NewsItem($"新闻卯{i:00}", $"2002-04-{i:00} 10:00:00.000");
        var b = Admin();
        var p = b.Get("sysManage/NewsInfo.aspx");
        // A date box holding text that is not a date is refused with an alert.
        Assert.Contains("请输入正确的日期！", b.Post(p, new() { ["TextBox1"] = "明天", ["TextBox2"] = "2002-04-30" }, button: "btnSel").Alerts);
        // Eleven items fall in range, so at 10 a page the search spans two pages.
        p = b.Post(p, new() { ["txtTitle"] = "新闻卯", ["TextBox1"] = "2002-04-01", ["TextBox2"] = "2002-04-30" }, button: "btnSel");
        Assert.Contains("共11条", p.Text.Replace(" ", ""));
        Assert.DoesNotContain("新闻卯11", p.Text);
        // Page 2 holds 新闻卯11 as its only row, with one RemarkInfo link.
        p = b.Post(p, target: "AspNetPager1", argument: "2");
        Assert.Contains("新闻卯11", p.Text);
        Assert.Single(Regex.Matches(p.Html, "RemarkInfo.aspx\\?id="));
        // The total stays 11 after paging, so the pager keeps the search filters.
        Assert.Contains("共11条", p.Text.Replace(" ", ""));
    }
}

/*
 * Runs the UserWork pages of the live site end to end: mail, drafts, contacts, plans, attendance,
 * news, profile and password. Each test registers its own users through the shared Site, drives
 * one or more logged-in Browser sessions by posting forms with a button, an event target or an
 * event argument, and then checks the returned Page's alerts and text. It also checks the rows
 * left in the database, read back through Scalar and written directly through Exec. Because every
 * test works on the same database, queries are narrowed by the test's own user names, titles or
 * ids.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// In xUnit, tests in the "site" collection run one after another rather than in parallel, and the
/// Site given to the constructor comes from that collection.
/// </summary>
[Collection("site")]
public class UserWorkTests
{
    readonly Site site;
    public UserWorkTests(Site s) { site = s; }

    /// <summary>
    /// Both are computed once, when the class is first used, in the yyyy-MM-dd form the date boxes
    /// take. Together they form a query range that holds rows created during the test run.
    /// </summary>
    static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd"), Tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

    /// <summary>
    /// Each call opens a new Browser and logs in with the same fixed password, so two calls give
    /// two independent sessions, such as a sender and a receiver.
    /// </summary>
    Browser As(string user, params string[] rights)
    {
        site.AddUser(user, rights);
        var b = site.Browser();
        b.Login(user, "123");
        return b;
    }

    // the __EVENTTARGET of link `id` in the grid row that shows `text`
    static string Link(Page p, string text, string id) =>
        Regex.Match(Regex.Matches(p.Html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(text)).Value,
            @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;

    /// <summary>
    /// Fills the compose form and posts it with bnSend, returning the page that answers the send.
    /// Recipients go in as a semicolon-terminated list of user names (UserNames) alongside matching
    /// display names (txtOtherMan), and the body is wrapped in &lt;b&gt; so tests can find it as
    /// text.
    /// </summary>
    Page Send(Browser b, string to, string title, string file = null)
    {
        var p = b.Get("UserWork/SendPost.aspx");
        // The upload is its own postback. The send is then posted from the page it returns, so the
        // attachment chosen there travels with the send.
        if (file != null) p = b.Post(p, files: new() { ["FileUpload1"] = (file, "附件内容"u8.ToArray()) }, button: "bnUpload");
        return b.Post(p, new() { ["UserNames"] = to + ";", ["txtOtherMan"] = "姓名" + to + ";", ["txTitle"] = title, ["txContent"] = "<b>正文" + title + "</b>" }, button: "bnSend");
    }

    [Fact]
    public void MailReachesTheInboxIsReadAnsweredAndDeleted()
    {
        var a = As("uwma1");
        var b = As("uwMB1");
        Assert.Contains("发送成功！", Send(a, "uwMB1", "周会通知", "agenda.txt").Alerts);
        // appurtenance holds the folder name under which the attachment copy was stored; the path
        // checked next joins it with the lower-cased recipient name.
        string ts = (string)site.Scalar("select appurtenance from Email where meetname='uwMB1'");
        string copy = Path.Combine(site.Web, "upfiles", "mailFiles", "uwmb1", ts, "agenda.txt");
        Assert.True(File.Exists(copy));
        var inbox = b.Get("UserWork/Bottom.aspx");
        // A freshly delivered mail is listed as unread before anyone opens it.
        Assert.Contains("未读", inbox.Text);
        Assert.Contains("周会通知", b.Post(inbox, new() { ["txtSdate"] = Today, ["txtEdate"] = Tomorrow }, button: "btnQuery").Text);
        // LinkButton1 in the mail's own row opens it. Link finds the row by title, so the row's
        // position in the grid doesn't matter.
        var read = b.Post(inbox, target: Link(inbox, "周会通知", "LinkButton1"));
        Assert.Contains("UserWork/MailRead.aspx?sid=", read.Url);
        Assert.Contains("正文周会通知", read.Text);
        Assert.Contains("mailFiles/uwmb1/" + ts, read.Html);
        // Opening the mail changes its stored status.
        Assert.Equal("已查看", site.Scalar("select status from Email where meetname='uwMB1'"));
        var reply = b.Post(read, button: "btnReply");
        // The reply form is prefilled with "Re:" before the title and with the original sender as
        // recipient, ending in a semicolon.
        Assert.Equal("Re:周会通知", reply.Form()["txTitle"]);
        Assert.Equal("uwma1;", reply.Form()["UserNames"]);
        Assert.Contains("发送成功！", b.Post(reply, button: "bnSend").Alerts);
        // The reply lands in the original sender's inbox, which shows both directions work.
        Assert.Contains("Re:周会通知", a.Get("UserWork/Bottom.aspx").Text);
        inbox = b.Get("UserWork/Bottom.aspx");
        // LinkButton2 deletes. The checks that follow expect both the Email row and the attachment
        // copy on disk to be gone.
        Assert.Contains("删除成功！", b.Post(inbox, target: Link(inbox, "周会通知", "LinkButton2")).Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from Email where meetname='uwMB1'"));
        Assert.False(File.Exists(copy));
    }

    [Fact]
    public void SentBoxShowsTheMailAndForwardCarriesItsAttachment()
    {
        var a = As("uwma2");
        var b = As("uwmb2");
        Send(a, "uwmb2", "月报", "report.txt");
        var sent = a.Get("UserWork/MailListF.aspx");
        Assert.Contains("月报", sent.Text);
        // Edit$0 is the first grid row's Edit command, which opens the sent mail for viewing. This
        // user has sent only one mail.
        var view = a.Post(sent, target: "GridView1", argument: "Edit$0");
        Assert.Contains("姓名uwmb2", view.Text);
        Assert.Contains("report.txt", view.Text);
        // The receiver opens the mail directly by its sid rather than through the inbox grid.
        var read = b.Get("UserWork/MailRead.aspx?sid=" + site.Scalar("select sid from Email where meetname='uwmb2'"));
        var fw = b.Post(read, button: "btnToOther");
        // Forwarding puts "Fw: " (with a space) before the title, while a reply uses "Re:" without
        // one.
        Assert.Equal("Fw: 月报", fw.Form()["txTitle"]);
        Assert.Contains(">report.txt<", fw.Html);
        // The sent box's success alert ends in a half-width exclamation mark, unlike the
        // full-width one on the inbox.
        Assert.Contains("删除成功!", a.Post(a.Get("UserWork/MailListF.aspx"), target: "GridView1", argument: "Delete$0").Alerts);
        // Deleting from the sent box removes the SendMail row.
        Assert.Equal(0L, site.Scalar("select count(*) from SendMail where sendname='uwma2'"));
    }

    [Fact]
    public void DraftIsSavedReopenedAndSent()
    {
        var a = As("uwma3");
        var b = As("uwmb3");
        var p = a.Get("UserWork/SendPost.aspx");
        // bnSave stores the form as a draft instead of sending it. DropDownList1 carries the
        // priority, which must survive the round trip.
        Assert.Contains("保存成功！", a.Post(p, new() { ["UserNames"] = "uwmb3;", ["txtOtherMan"] = "姓名uwmb3;", ["txTitle"] = "草稿甲",
            ["DropDownList1"] = "紧急", ["txContent"] = "草稿正文" }, button: "bnSave").Alerts);
        var list = a.Get("UserWork/MailListC.aspx");
        Assert.Contains("草稿甲", list.Text);
        // Edit$0 on the drafts grid opens the read-only draft view, MailReadC.
        var draft = a.Post(list, target: "GridView1", argument: "Edit$0");
        Assert.Contains("UserWork/MailReadC.aspx?sid=", draft.Url);
        Assert.Contains("姓名uwmb3", draft.Text);
        // btnSend on the draft view opens the compose form prefilled from the draft, not a direct
        // send.
        var edit = a.Post(draft, button: "btnSend");
        // Title, priority and recipient display names are all restored from the draft.
        Assert.Equal(("草稿甲", "紧急", "姓名uwmb3;"), (edit.Form()["txTitle"], edit.Form()["DropDownList1"], edit.Form()["txtOtherMan"]));
        // The priority list still offers the other choice, so the saved value was selected rather
        // than replacing the options.
        Assert.Contains(">普通</option>", edit.Html);
        Assert.Contains("发送成功！", a.Post(edit, button: "bnSend").Alerts);
        Assert.Contains("草稿甲", b.Get("UserWork/Bottom.aspx").Text);
        // Deleting the draft removes its Draft row.
        Assert.Contains("删除成功！", a.Post(a.Get("UserWork/MailListC.aspx"), target: "GridView1", argument: "Delete$0").Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from Draft where username='uwma3'"));
    }

    [Fact]
    public void PickerFillsTheRecipientsOfTheMailForm()
    {
        // Added without logging in, only so the picker has a second user to list.
        site.AddUser("uwpk1");
        var a = As("uwpk2");
        // Posting with target DropDownList1 acts as the list's auto-postback. It loads the users
        // under the value "03", and uwpk1 must be among them.
        var p = a.Post(a.Get("UserWork/MailSend.aspx"), new() { ["DropDownList1"] = "03" }, target: "DropDownList1");
        Assert.Contains("姓名uwpk1", p.Text);
        // An image button is posted as its click coordinates (name.x and name.y), the way browsers
        // submit image inputs.
        p = a.Post(p, new() { ["ListBox1"] = "uwpk1", ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        // The page answers with script that writes the picked user name and display name, each
        // followed by a semicolon, into the compose fields.
        Assert.Contains("getElementById('UserNames').value='uwpk1;'", p.Html);
        Assert.Contains("getElementById('txtOtherMan').value='姓名uwpk1;'", p.Html);
    }

    [Fact]
    public void MailFormsRefuseMissingRecipientTitleOrDates()
    {
        var a = As("uwma4");
        var p = a.Get("UserWork/SendPost.aspx");
        // A title alone and recipients alone are each refused with the same alert.
        Assert.Contains("接收邮件人和邮件标题必须填写！", a.Post(p, new() { ["txTitle"] = "无人" }, button: "bnSend").Alerts);
        Assert.Contains("接收邮件人和邮件标题必须填写！", a.Post(p, new() { ["UserNames"] = "admin;", ["txtOtherMan"] = "管理员;" }, button: "bnSend").Alerts);
        // Neither refused send stored an Email row.
        Assert.Equal(0L, site.Scalar("select count(*) from Email where sendname='uwma4'"));
        // Each list page refuses a query with empty dates. The sent box uses its own wording.
        Assert.Contains("请输入日期！", a.Post(a.Get("UserWork/Bottom.aspx"), button: "btnQuery").Alerts);
        Assert.Contains("请选择时间！", a.Post(a.Get("UserWork/MailListF.aspx"), button: "bnQuery").Alerts);
        Assert.Contains("请输入日期！", a.Post(a.Get("UserWork/MailListC.aspx"), button: "bnQuery").Alerts);
    }

    [Fact]
    public void ContactsAreGroupedAddedSearchedViewedEditedAndDeleted()
    {
        var u = As("uwk1");
        // Button1 on the group list leads to the group editing page.
        var g = u.Post(u.Get("UserWork/MyGrouping.aspx"), button: "Button1");
        Assert.EndsWith("UserWork/GroupPub.aspx", g.Url);
        // An empty group name is refused before anything is stored.
        Assert.Contains("请输入分组名称", u.Post(g, button: "bnSave").Alerts);
        Assert.Contains("添加成功！！", u.Post(g, new() { ["txName"] = "同学" }, button: "bnSave").Alerts);
        // A second group is added so that, after the first is deleted at the end, exactly one
        // group must remain.
        u.Post(g, new() { ["txName"] = "客户" }, button: "bnSave");
        long gid = (long)site.Scalar("select groupingid from Grouping where username='uwk1' and Type='同学'");
        var add = u.Get("UserWork/InfoPub.aspx");
        Assert.Contains("请添加联系人姓名！", u.Post(add, button: "Submit1").Alerts);
        // Consort takes the group id, which the page stores as the contact's group.
        Assert.Contains("添加成功！！", u.Post(add, new() { ["Name"] = "张三", ["Consort"] = gid.ToString(), ["Sex"] = "女", ["Mobile"] = "13800000001" }, button: "Submit1").Alerts);
        var v = u.Get("UserWork/Vindicate.aspx");
        Assert.Contains("张三", v.Text);
        // A search with no condition at all is refused.
        Assert.Contains("对不起,请输入查询条件!", u.Post(v, button: "Button1").Alerts);
        // The name matches, but the group id is a different one, so no contact is found.
        Assert.Contains("对不起,没有你查询的人！", u.Post(v, new() { ["DropDownList1"] = (gid + 1).ToString(), ["txName"] = "张" }, button: "Button1").Alerts);
        Assert.Contains("张三", u.Post(v, new() { ["DropDownList1"] = gid.ToString(), ["txName"] = "张" }, button: "Button1").Text);
        // Select$0 on the first row shows the contact's details, including the mobile number.
        Assert.Contains("13800000001", u.Post(v, target: "GridView1", argument: "Select$0").Text);
        var edit = u.Post(v, target: "GridView1", argument: "Edit$0");
        Assert.Equal(("张三", "女"), (edit.Form()["Name"], edit.Form()["Sex"]));
        // Only the mobile number is posted as changed, and the stored row must then hold the new
        // number.
        Assert.Contains("修改成功!", u.Post(edit, new() { ["Mobile"] = "13900000002" }, button: "Button1").Alerts);
        Assert.Equal("13900000002", site.Scalar("select Mobile from AddressList where UserName='uwk1'"));
        Assert.Contains("删除成功!!", u.Post(u.Get("UserWork/Vindicate.aspx"), target: "GridView1", argument: "Delete$0").Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from AddressList where UserName='uwk1'"));
        Assert.Contains("删除成功!", u.Post(u.Get("UserWork/MyGrouping.aspx"), target: "GridView1", argument: "Delete$0").Alerts);
        // Deleting the first grid row removes one group, leaving the other.
        Assert.Equal(1L, site.Scalar("select count(*) from Grouping where username='uwk1'"));
    }

    [Fact]
    public void StaffDirectorySearchesAndOpensTheStaffRecordAndForm()
    {
        // The "employee" right is passed to AddUser for the directory page.
        var u = As("uwd1", "employee");
        var p = u.Get("UserWork/Address.aspx");
        // An empty search box is refused.
        Assert.Contains("请输入查询条件！", u.Post(p, button: "Button1").Alerts);
        var found = u.Post(p, new() { ["TextBox1"] = "姓名uwd1" }, button: "Button1");
        // The display name of the test user is unique, so the search finds exactly one record.
        Assert.Contains("共1条信息", found.Text);
        long id = (long)site.Scalar("select Employeeid from Employee where username='uwd1'");
        // Select$0 and Edit$0 on the result lead to the employee's record page and form page, both
        // keyed by the employee id.
        Assert.Contains("Info/AllInfo.aspx?Employeeid=" + id, u.Post(found, target: "GridView1", argument: "Select$0").Url);
        Assert.Contains("Info/AddRest.aspx?Employeeid=" + id, u.Post(found, target: "GridView1", argument: "Edit$0").Url);
    }

    [Fact]
    public void PlanIsWrittenListedEditedProgressedSearchedAndDeleted()
    {
        var u = As("uwl1");
        var p = u.Get("UserWork/MyPlan.aspx");
        // A title without body text is refused.
        Assert.Contains("请填写完整信息！", u.Post(p, new() { ["txTitle"] = "季度计划" }, button: "Submit1").Alerts);
        // WebEditor1 is the rich-text body, and markup in it is accepted.
        Assert.Contains("保存成功！！", u.Post(p, new() { ["txTitle"] = "季度计划", ["WebEditor1"] = "完成<b>项目</b>" }, button: "Submit1").Alerts);
        var edit = u.Post(u.Get("UserWork/PlanManage.aspx"), target: "GridView1", argument: "Edit$0");
        Assert.Equal("季度计划", edit.Form()["txTitle"]);
        Assert.Contains("修改成功！", u.Post(edit, new() { ["txTitle"] = "季度计划二" }, button: "Button1").Alerts);
        var info = u.Post(u.Get("UserWork/PlanManage.aspx"), target: "GridView1", argument: "Select$0");
        Assert.Contains("季度计划二", info.Text);
        // DropDownList1 sets the progress and TextBox1 the remark. btnSubmit saves both from the
        // plan's detail page.
        Assert.Contains("提交成功！", u.Post(info, new() { ["DropDownList1"] = "50", ["TextBox1"] = "过半" }, button: "btnSubmit").Alerts);
        // Progress is stored as text, so the expected value is the string "50".
        Assert.Equal("50", site.Scalar("select progress from [Plan] where username='uwl1'"));
        var m = u.Get("UserWork/PlanManage.aspx");
        // The plan was saved during this run, so the range from today to tomorrow includes it,
        // while the fixed past range that follows excludes it.
        Assert.Contains("季度计划二", u.Post(m, new() { ["TextBox1"] = Today, ["TextBox2"] = Tomorrow }, button: "bnQuery").Text);
        Assert.DoesNotContain("季度计划二", u.Post(m, new() { ["TextBox1"] = "2020-01-01", ["TextBox2"] = "2020-01-02" }, button: "bnQuery").Text);
        // The delete is posted from the list page fetched before the two queries.
        Assert.Contains("删除成功！", u.Post(m, target: "GridView1", argument: "Delete$0").Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from [Plan] where username='uwl1'"));
    }

    [Fact]
    public void ClockInAndOutOncePerDayAndExport()
    {
        var u = As("uwc1");
        var p = u.Get("UserWork/Check.aspx");
        // Clocking out before clocking in is refused.
        Assert.Contains("对不起,你上班还未考勤！", u.Post(p, button: "Button3").Alerts);
        // Clocking is two steps: btnCheckAttendance opens the entry form and Button1 confirms it.
        // Without a check time assigned to the user, the confirmation is refused.
        Assert.Contains("尚未设置考勤时间，无法考勤，请联系考勤负责人！", u.Post(u.Post(p, button: "btnCheckAttendance"), button: "Button1").Alerts);
        // A named check time is created, then tied to the user through checkTimeRelation.
        // max(chktimeid) picks the row just inserted.
        site.Exec("insert into Checktime (chkTimeName, shangTime, xiaTime) values ('uwc1', '1900-01-01 23:59:59.000', '1900-01-01 00:00:01.000')");
        site.Exec("insert into checkTimeRelation (username, chktimeid) values ('uwc1', (select max(chktimeid) from Checktime))");
        p = u.Post(u.Post(p, button: "btnCheckAttendance"), new() { ["TextBox1"] = "准时到岗" }, button: "Button1");
        Assert.Contains("考勤成功", p.Text);
        // A second clock-in on the same day is refused.
        Assert.Contains("你已完成上班考勤！", u.Post(p, button: "btnCheckAttendance").Alerts);
        // Button3 opens the clock-out form and Button4 confirms it with the remark in TextBox2.
        p = u.Post(u.Post(p, button: "Button3"), new() { ["TextBox2"] = "按时离开" }, button: "Button4");
        Assert.Contains("成功考勤", p.Text);
        Assert.Contains("你已完成下班考勤！", u.Post(p, button: "Button3").Alerts);
        // Clocking in and clocking out for the day share one Check row.
        Assert.Equal(1L, site.Scalar("select count(*) from [Check] where username='uwc1'"));
        // The export is served as an Excel content type, and its body holds the clock-in remark.
        var xls = u.Post(p, button: "btnExcel");
        Assert.Equal("application/ms-excel", xls.ContentType);
        Assert.Contains("准时到岗", xls.Text);
    }

    [Fact]
    public void LeaveTripAndOutingAreRegisteredInTheAttendanceList()
    {
        var u = As("uwr1");
        var p = u.Get("UserWork/LeaveRegister.aspx");
        // Leave without start and end times is refused.
        Assert.Contains("请选择时间！", u.Post(p, new() { ["TextBox5"] = "探亲" }, button: "bnSave").Alerts);
        Assert.Contains("登记成功！！", u.Post(p, new() { ["txtStarttime"] = Today + " 09:00", ["txtEndtime"] = Tomorrow + " 18:00", ["TextBox5"] = "探亲" }, button: "bnSave").Alerts);
        p = u.Get("UserWork/EvectionRegister.aspx");
        // A trip without all its details is refused.
        Assert.Contains("请输入详细信息！", u.Post(p, new() { ["txArea"] = "上海" }, button: "bnSave").Alerts);
        Assert.Contains("登记成功！！", u.Post(p, new() { ["txArea"] = "上海", ["txtStarttime"] = Today, ["txtEndtime"] = Tomorrow, ["txContent"] = "开会" }, button: "bnSave").Alerts);
        p = u.Get("UserWork/OutgoRegister.aspx");
        // An outing takes only hours and a reason.
        Assert.Contains("保存成功!!", u.Post(p, new() { ["dlFHour"] = "14", ["dlTHour"] = "16", ["txContent"] = "拜访客户" }, button: "bnSave").Alerts);
        var list = u.Get("UserWork/Check.aspx").Text;
        // Each registration, with its kind and its text, shows up in the attendance list on
        // Check.aspx.
        foreach (var s in new[] { "请假", "探亲", "出差", "上海", "外出", "拜访客户" })
            Assert.Contains(s, list);
    }

    [Fact]
    public void NewsIsListedFilteredViewedAndCommented()
    {
        // Two news items of type 2 are inserted directly. The first allows remarks and the second
        // doesn't.
        site.Exec("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (2, 'uw行业新闻', 'uw新闻正文', 1, 1, '2026-01-03 10:00:00.000')");
        site.Exec("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (2, 'uw禁评新闻', '', 0, 1, '2026-01-03 10:00:00.000')");
        long id = (long)site.Scalar("select NewsID from News where Title='uw行业新闻'");
        var u = As("uwn1");
        var list = u.Get("UserWork/News.aspx");
        // Posting with target DropDownList1 refilters the list. Type 1 doesn't include the
        // inserted item.
        Assert.DoesNotContain("uw行业新闻", u.Post(list, new() { ["DropDownList1"] = "1" }, target: "DropDownList1").Text);
        list = u.Post(list, new() { ["DropDownList1"] = "2" }, target: "DropDownList1");
        // Other tests also insert news, so the item's row, and from it its Edit$n argument, is
        // found by title instead of by a fixed index.
        var row = Regex.Matches(list.Html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains("uw行业新闻")).Value;
        var view = u.Post(list, target: "GridView1", argument: Regex.Match(row, @"Edit\$\d+").Value);
        Assert.EndsWith("UserWork/NewsView.aspx?id=" + id, view.Url);
        Assert.Contains("uw新闻正文", view.Text);
        // The inserted rows use userid 1, and the view shows that user's name.
        Assert.Contains("管理员", view.Text);
        // A remark of 250 characters is refused.
        Assert.Contains("评论字数过多，请勿超过250字符！", u.Post(view, new() { ["txContent"] = new string('长', 250) }, button: "bnSave").Alerts);
        // With CheckBox1 on, the remark is signed with the user's name. Without it, the remark is
        // shown as anonymous.
        Assert.Contains("发布成功！！", u.Post(view, new() { ["txContent"] = "署名评论", ["CheckBox1"] = "on" }, button: "bnSave").Alerts);
        u.Post(view, new() { ["txContent"] = "无名评论" }, button: "bnSave");
        // LinkButton1 on the news view opens its remarks.
        var remarks = u.Post(view, target: "LinkButton1");
        Assert.Contains("共2条评论", remarks.Text);
        // The anonymous remark, posted later, is listed before the signed one. Newlines are
        // replaced so the pattern's dots can span lines.
        Assert.Matches("匿名.*无名评论.*姓名uwn1.*署名评论", remarks.Text.Replace("\n", " "));
        // On the remarks page, LinkButton1 leads back to the news list.
        Assert.EndsWith("UserWork/News.aspx", u.Post(remarks, target: "LinkButton1").Url);
        var closed = u.Get("UserWork/NewsView.aspx?id=" + site.Scalar("select NewsID from News where Title='uw禁评新闻'"));
        // The disabled attribute and the notice text may come in either order inside the tag, so
        // both orders are accepted.
        Assert.Matches("disabled[^>]*不可评论|不可评论[^>]*disabled", closed.Html);
    }

    [Fact]
    public void ProfileIsSavedOnlyWhenRevisionIsAllowed()
    {
        var u = As("uwp1");
        var p = u.Get("UserWork/NewUserInfo.aspx");
        // The form opens with the employee's stored name.
        Assert.Equal("姓名uwp1", p.Form()["name"]);
        Assert.Contains("修改成功!", u.Post(p, new() { ["name"] = "新名字", ["sex"] = "女", ["Branch"] = "行政部", ["movePhone"] = "13700000003" }, button: "Button3").Alerts);
        // The four saved fields are joined with the SQL || operator into one string to compare at
        // once.
        Assert.Equal("新名字|女|行政部|13700000003", site.Scalar("select name||'|'||sex||'|'||branch||'|'||movePhone from Employee where username='uwp1'"));
        // With ReviseFlag set to 0, the page no longer renders its save button.
        site.Exec("update Employee set ReviseFlag=0 where username='uwp1'");
        Assert.DoesNotContain("Button3", u.Get("UserWork/NewUserInfo.aspx").Html);
    }

    [Fact]
    public void PasswordChangesOnlyWithTheOldPasswordAndAMatchingConfirmation()
    {
        var u = As("uwpw1");
        var p = u.Get("UserWork/NewPassword.aspx");
        // A wrong old password and a mismatched confirmation are refused with the same alert.
        Assert.Contains("请填写正确资料", u.Post(p, new() { ["TextBox1"] = "bad", ["TextBox2"] = "n1", ["TextBox3"] = "n1" }, button: "Button1").Alerts);
        Assert.Contains("请填写正确资料", u.Post(p, new() { ["TextBox1"] = "123", ["TextBox2"] = "n1", ["TextBox3"] = "n2" }, button: "Button1").Alerts);
        Assert.Contains("修改成功！", u.Post(p, new() { ["TextBox1"] = "123", ["TextBox2"] = "n1", ["TextBox3"] = "n1" }, button: "Button1").Alerts);
        // A fresh browser logging in with the new password lands on the default page.
        Assert.EndsWith("/Default.aspx", site.Browser().Login("uwpw1", "n1").Url);
    }

    [Fact]
    public void PagesWithoutSessionSendToLogin()
    {
        // A browser without a login gets only the script that sends the top window to the login
        // page.
        foreach (var page in new[] { "Bottom.aspx", "SendPost.aspx", "MailRead.aspx?sid=1", "MyGrouping.aspx", "Check.aspx", "PlanManage.aspx" })
            Assert.Contains("top.location.href='../Login.aspx'", site.Browser().Get("UserWork/" + page).Html);
    }

    // the sid of a contact of `user` in a new group `group`, added through the form
    long Contact(Browser b, string user, string group, string name)
    {
        // The group is inserted directly, with @p0 and @p1 bound in order to group and user.
        site.Exec("insert into Grouping (Type, username) values (@p0, @p1)", group, user);
        // The highest group id of the user is the group just inserted.
        long gid = (long)site.Scalar("select max(groupingid) from Grouping where username=@p0", user);
        // The contact itself is added through the form, with a fixed mobile number that later
        // tests compare against.
        b.Post(b.Get("UserWork/InfoPub.aspx"), new() { ["Name"] = name, ["Consort"] = gid.ToString(), ["Sex"] = "男", ["Mobile"] = "13800000009" }, button: "Submit1");
        // The highest sid of the user is the contact just added.
        return (long)site.Scalar("select max(sid) from AddressList where UserName=@p0", user);
    }

    long Plan(string user, string topic)
    {
        // @p1 fills both content and topic. Later checks read the topic back.
        site.Exec("insert into [Plan] (addtime, content, topic, username) values ('2026-01-01 00:00:00.000', @p1, @p1, @p0)", user, topic);
        // The highest PlanId of the user is the plan just inserted.
        return (long)site.Scalar("select max(PlanId) from [Plan] where username=@p0", user);
    }

    // the page with its form posted to `to` in place of `from`
    static Page Retarget(Page p, string from, string to) => new(p.Url, p.Status, p.Html.Replace(from + "\"", to + "\""), p.Bytes, p.ContentType);

    [Fact]
    public void ContactPlanNewsMailAndGroupPagesShowAndChangeNothingWithoutASession()
    {
        var u = As("uwy1");
        var r = As("uwy2");
        long sid = Contact(u, "uwy1", "uwy组", "uwy联系人");
        long plan = Plan("uwy1", "uwy计划");
        site.Exec("insert into News (TypeId, Title, Content, AllowRemark, userid, pubdate) values (2, 'uwy新闻', 'uwy新闻正文', 1, 1, '2026-01-04 10:00:00.000')");
        long news = (long)site.Scalar("select NewsID from News where Title='uwy新闻'");
        // Each page, opened without a session, must redirect to login and must not show the
        // owner's data named beside it.
        foreach (var (page, shown) in new[] { ("Address.aspx", "姓名uwy1"), ("InfoView.aspx?sid=" + sid, "uwy联系人"), ("MyPlan.aspx?PlanId=" + plan, "uwy计划"),
            ("News.aspx", "uwy新闻"), ("NewsView.aspx?id=" + news, "uwy新闻正文") })
        {
            var p = site.Browser().Get("UserWork/" + page);
            Assert.Contains("top.location.href='../Login.aspx'", p.Html);
            Assert.DoesNotContain(shown, p.Html);
        }
        var anon = site.Browser();
        // The anonymous browser posts a form rendered for the logged-in user. The postback then
        // carries valid page state but no session.
        var check = anon.Post(u.Get("UserWork/Check.aspx"), button: "btnCheckAttendance");
        // The page answers normally, with the redirect script, rather than failing.
        Assert.Equal(200, check.Status);
        Assert.Contains("top.location.href='../Login.aspx'", check.Html);
        // An anonymous delete leaves the user's only group in place.
        anon.Post(u.Get("UserWork/MyGrouping.aspx"), target: "GridView1", argument: "Delete$0");
        Assert.Equal(1L, site.Scalar("select count(*) from Grouping where username='uwy1'"));
        // An anonymous save leaves the plan's topic unchanged.
        anon.Post(u.Get("UserWork/MyPlan.aspx?PlanId=" + plan), new() { ["txTitle"] = "改过" }, button: "Button1");
        Assert.Equal("uwy计划", site.Scalar("select topic from [Plan] where PlanId=@p0", plan));
        // An anonymous remark still returns 200, but no remark row is written.
        Assert.Equal(200, anon.Post(u.Get("UserWork/NewsView.aspx?id=" + news), new() { ["txContent"] = "无会话评论", ["CheckBox1"] = "on" }, button: "bnSave").Status);
        Assert.Equal(0L, site.Scalar("select count(*) from NewsRemark where NewID=@p0", news));
        Send(u, "uwy2", "uwy邮件");
        var read = r.Get("UserWork/MailRead.aspx?sid=" + site.Scalar("select sid from Email where meetname='uwy2'"));
        // An anonymous reply stays on the mail view instead of opening the compose form.
        Assert.Contains("UserWork/MailRead.aspx", anon.Post(read, button: "btnReply").Url);
    }

    [Fact]
    public void ContactsPlansAndMailsOfOthersAreNeitherShownNorOverwritten()
    {
        var a = As("uwo1");
        var b = As("uwo2");
        var c = As("uwo3");
        long sa = Contact(a, "uwo1", "uwo组甲", "uwo联系人甲");
        long sb = Contact(b, "uwo2", "uwo组乙", "uwo联系人乙");
        // Another user opening a contact by its sid, in either the view page or the edit page,
        // must not see it.
        Assert.DoesNotContain("uwo联系人甲", b.Get("UserWork/InfoView.aspx?sid=" + sa).Html);
        Assert.DoesNotContain("uwo联系人甲", b.Get("UserWork/InfoPub.aspx?Sid=" + sa).Html);
        // b loads its own contact's edit page, then Retarget points the form at a's sid. The post
        // thus hits a's record, whose mobile number must stay the value Contact set.
        b.Post(Retarget(b.Get("UserWork/InfoPub.aspx?Sid=" + sb), "Sid=" + sb, "Sid=" + sa), new() { ["Mobile"] = "13000000000" }, button: "Button1");
        Assert.Equal("13800000009", site.Scalar("select Mobile from AddressList where sid=@p0", sa));
        long pa = Plan("uwo1", "uwo计划甲"), pb = Plan("uwo2", "uwo计划乙");
        // The same two checks for plans: no display by id, and no overwrite through a retargeted
        // form.
        Assert.DoesNotContain("uwo计划甲", b.Get("UserWork/MyPlan.aspx?PlanId=" + pa).Html);
        b.Post(Retarget(b.Get("UserWork/MyPlan.aspx?PlanId=" + pb), "PlanId=" + pb, "PlanId=" + pa), new() { ["txTitle"] = "改过" }, button: "Button1");
        Assert.Equal("uwo计划甲", site.Scalar("select topic from [Plan] where PlanId=@p0", pa));
        Send(a, "uwo2", "uwo信件");
        // A third user can't read the mail by id, either in the sent-box view or in the inbox
        // view.
        Assert.DoesNotContain("uwo信件", c.Get("UserWork/MailReadF.aspx?sid=" + site.Scalar("select sid from SendMail where sendname='uwo1'")).Html);
        Assert.DoesNotContain("uwo信件", c.Get("UserWork/MailRead.aspx?sid=" + site.Scalar("select sid from Email where sendname='uwo1'")).Html);
    }

    [Fact]
    public void ContactEditSavesSexAndGroupAndOpensAfterItsGroupIsDeleted()
    {
        var u = As("uwe1");
        long sid = Contact(u, "uwe1", "uwe组甲", "uwe联系人");
        // The contact's group is deleted under it, and another group is added for the same user.
        site.Exec("delete from Grouping where Type='uwe组甲'");
        site.Exec("insert into Grouping (Type, username) values ('uwe组乙', 'uwe1')");
        long g2 = (long)site.Scalar("select groupingid from Grouping where Type='uwe组乙'");
        var edit = u.Get("UserWork/InfoPub.aspx?Sid=" + sid);
        // The edit page still opens. The group list shows the remaining group, selected by
        // default.
        Assert.Equal(("uwe联系人", g2.ToString()), (edit.Form()["Name"], edit.Form()["Consort"]));
        Assert.Contains("修改成功!", u.Post(edit, new() { ["Sex"] = "女" }, button: "Button1").Alerts);
        // Saving writes the new sex, the group's name and the group's id together.
        Assert.Equal("女|uwe组乙|" + g2, site.Scalar("select Sex||'|'||Consort||'|'||Groupingid from AddressList where sid=@p0", sid));
    }

    [Fact]
    public void ClockOutAfterTheCheckTimeIsUnassignedAlertsInsteadOfFailing()
    {
        var u = As("uwc2");
        // A check time is assigned as in the clock-in test, so that clocking in succeeds.
        site.Exec("insert into Checktime (chkTimeName, shangTime, xiaTime) values ('uwc2', '1900-01-01 23:59:59.000', '1900-01-01 00:00:01.000')");
        site.Exec("insert into checkTimeRelation (username, chktimeid) values ('uwc2', (select max(chktimeid) from Checktime))");
        var p = u.Get("UserWork/Check.aspx");
        p = u.Post(u.Post(p, button: "btnCheckAttendance"), button: "Button1");
        // The assignment is removed between clocking in and clocking out.
        site.Exec("delete from checkTimeRelation where username='uwc2'");
        var done = u.Post(u.Post(p, button: "Button3"), button: "Button4");
        Assert.Contains("尚未设置考勤时间，无法考勤，请联系考勤负责人！", done.Alerts);
        // The clock-out state stays null, so nothing was recorded.
        Assert.Equal(DBNull.Value, site.Scalar("select offdutystate from [Check] where username='uwc2'"));
    }

    // Mail, plan and attendance pages: a missing session ends the page, drafts and mail open only for
    // their owner, a draft without recipients opens, and a failed save is not reported as done.

    [Fact]
    public void PostbacksWithoutSessionRunNoHandler()
    {
        var u = As("uws1");
        // The plan starts at progress "0", so any anonymous progress post would show.
        site.Exec("insert into [Plan] (addtime, content, topic, username, progress) values ('2026-01-02 10:00:00.000', '内容', 'uws计划', 'uws1', '0')");
        long plan = (long)site.Scalar("select PlanId from [Plan] where username='uws1'");
        // An anonymous browser opening the plan's detail page doesn't see its topic.
        Assert.DoesNotContain("uws计划", site.Browser().Get("UserWork/PlanInFo.aspx?planid=" + plan).Text);
        u.Post(u.Get("UserWork/GroupPub.aspx"), new() { ["txName"] = "uws组" }, button: "bnSave");
        string gid = site.Scalar("select groupingid from Grouping where username='uws1'").ToString();
        u.Post(u.Get("UserWork/InfoPub.aspx"), new() { ["Name"] = "uws联系人", ["Consort"] = gid }, button: "Submit1");
        // Each entry names a page, the fields to post and the button. The forms are loaded by the
        // logged-in user and posted by browsers without a session.
        var posts = new (string page, Dictionary<string, string> fields, string button)[] {
            ("PlanInFo.aspx?planid=" + plan, new() { ["DropDownList1"] = "50" }, "btnSubmit"),
            ("PlanManage.aspx", new() { ["TextBox1"] = Today, ["TextBox2"] = Tomorrow }, "bnQuery"),
            ("OutgoRegister.aspx", new() { ["txContent"] = "外出办事" }, "bnSave"),
            ("EvectionRegister.aspx", new() { ["txArea"] = "上海", ["txtStarttime"] = Today, ["txtEndtime"] = Tomorrow, ["txContent"] = "开会" }, "bnSave"),
            ("Vindicate.aspx", new() { ["DropDownList1"] = gid, ["txName"] = "uws" }, "Button1"),
        };
        foreach (var (page, fields, button) in posts)
        {
            var p = site.Browser().Post(u.Get("UserWork/" + page), fields, button: button);
            // The page is paired with the status so a failing assertion names the page.
            Assert.Equal((page, 200), (page, p.Status));
            Assert.Contains("top.location.href='../Login.aspx'", p.Html);
            // The contact search among these must not return the contact.
            Assert.DoesNotContain("uws联系人", p.Text);
        }
        // The anonymous progress post changed nothing.
        Assert.Equal("0", site.Scalar("select progress from [Plan] where PlanId=@p0", plan));
        // No attendance row was stored without a user name.
        Assert.Equal(0L, site.Scalar("select count(*) from [Check] where username is null or username=''"));
    }

    [Fact]
    public void DraftsAndMailOpenOnlyForTheirOwner()
    {
        var a = As("uwo1");
        var b = As("uwo2");
        // An attachment is uploaded first. The draft is then saved with no recipients at all.
        var p = a.Post(a.Get("UserWork/SendPost.aspx"), files: new() { ["FileUpload1"] = ("plan.txt", "内容"u8.ToArray()) }, button: "bnUpload");
        Assert.Contains("保存成功！", a.Post(p, new() { ["txTitle"] = "无人草稿", ["txContent"] = "草稿正文" }, button: "bnSave").Alerts);
        long draft = (long)site.Scalar("select DraftId from Draft where username='uwo1'");
        var read = a.Get("UserWork/MailReadC.aspx?sid=" + draft);
        Assert.Equal(200, read.Status);
        Assert.Contains("无人草稿", read.Text);
        // mt=21 reopens a draft in the compose form, with its title and attachment list.
        var edit = a.Get("UserWork/SendPost.aspx?sid=" + draft + "&mt=21");
        Assert.Equal("无人草稿", edit.Form()["txTitle"]);
        Assert.Contains(">plan.txt<", edit.Html);
        var other = b.Get("UserWork/MailReadC.aspx?sid=" + draft);
        // Another user opening the draft is sent to the remind page with action=1 and sees none of
        // it.
        Assert.Contains("Info/remind.aspx?action=1", other.Url);
        Assert.DoesNotContain("无人草稿", other.Text);
        // In the compose form, another user's draft id yields an empty title.
        Assert.Equal("", b.Get("UserWork/SendPost.aspx?sid=" + draft + "&mt=21").Form()["txTitle"]);
        // An id with no draft also leads to the remind page, even for a logged-in user.
        Assert.Contains("Info/remind.aspx?action=1", a.Get("UserWork/MailReadC.aspx?sid=" + (draft + 1000)).Url);
        // A mail addressed to uwo1 is inserted directly, from admin.
        site.Exec("insert into Email (title, type, content, sendname, meetname, pubdate, status, appurtenance) values ('uwo私信', '普通', '私信正文', 'admin', 'uwo1', '2026-01-02 10:00:00.000', '未读', '')");
        long mail = (long)site.Scalar("select sid from Email where meetname='uwo1'");
        // mt=31 opens a mail as a forward for its receiver.
        Assert.Equal("Fw: uwo私信", a.Get("UserWork/SendPost.aspx?sid=" + mail + "&mt=31").Form()["txTitle"]);
        // For a user who didn't receive the mail, neither the plain forward query nor one with
        // added recipient parameters reveals its title or body.
        foreach (var query in new[] { "sid=" + mail + "&mt=31", "un=admin;&n=管理员&sid=" + mail + "&mt=31" })
        {
            var form = b.Get("UserWork/SendPost.aspx?" + query);
            Assert.Equal("", form.Form()["txTitle"]);
            Assert.DoesNotContain("私信正文", form.Html);
        }
    }

    [Fact]
    public void FailedSavesAreNotReportedAsDone()
    {
        var u = As("uwf1");
        // Start and end values that aren't dates make the save fail. Exactly one alert, the error
        // one, must be shown.
        var p = u.Post(u.Get("UserWork/EvectionRegister.aspx"), new() { ["txArea"] = "上海", ["txtStarttime"] = "下周一", ["txtEndtime"] = "下周三", ["txContent"] = "开会" }, button: "bnSave");
        Assert.Equal(new[] { "出错啦！重试一下或联系管理员吧！" }, p.Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from [Check] where username='uwf1'"));
        // The trigger aborts only this user's group inserts, forcing the save to fail. It is
        // dropped in finally so later tests can insert groups.
        site.Exec("create trigger uwf1_grouping before insert on Grouping when new.username='uwf1' begin select raise(abort, 'disk full'); end");
        try
        {
            p = u.Post(u.Get("UserWork/GroupPub.aspx"), new() { ["txName"] = "同事" }, button: "bnSave");
            Assert.Equal(new[] { "出错啦！重试一下或联系管理员吧！" }, p.Alerts);
        }
        finally { site.Exec("drop trigger uwf1_grouping"); }
        // The failed save left no group row.
        Assert.Equal(0L, site.Scalar("select count(*) from Grouping where username='uwf1'"));
    }
}

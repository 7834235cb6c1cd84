/*
 * Drives the calendar, diary, report, contact and manager pages through a Site fixture shared by
 * every test. Each test creates users with names no other test uses and seeds rows with site.Exec.
 * It then opens pages with a Browser: Get, then Post with form fields, a button, uploaded files or
 * a postback target and argument. It checks alerts, page text, URLs and database rows read back
 * with site.Scalar. Helpers read the id of a row just inserted as the table's max(id), which only
 * holds while no other insert runs between the two statements.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// xUnit hands the same Site instance to every test class in the "site" collection and runs those
/// tests one after another, so the max(id) reads in the helpers see their own insert.
/// </summary>
[Collection("site")]
public class CalendarManagerTests
{
    readonly Site site;
    public CalendarManagerTests(Site s) { site = s; }

    /// <summary>
    /// Computed once, when the class is first used. The attendance test inserts check-ins for this
    /// date and expects the page to treat them as today's, so a run that crosses midnight would
    /// disagree.
    /// </summary>
    static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

    Browser As(string user, params string[] rights)
    {
        // Rights are passed straight to AddUser. The login uses "123", the password these tests
        // give every user.
        site.AddUser(user, rights);
        var b = site.Browser();
        b.Login(user, "123");
        return b;
    }

    // a manager whose scope is a branch of its own, holding the given staff
    Browser Boss(string boss, params string[] staff)
    {
        // The manager gets the manager, noteReply and noteCheck rights. noteReply and noteCheck
        // are the rights the Reply page checks before enabling its submit button.
        var b = As(boss, "manager", "noteReply", "noteCheck");
        // The power row of the manager's role gets the scope "09" + boss, and each staff user's
        // BranchCodeid is set to that same code. For example, Boss("calm2", "cals2") gives scope
        // "09calm2" and puts cals2 in branch "09calm2", so the manager's pages see exactly that
        // staff.
        site.Exec("update power set scope=@p1 where role=@p0", "role_" + boss, "09" + boss);
        foreach (var s in staff)
        {
            site.AddUser(s);
            site.Exec("update Employee set BranchCodeid=@p1 where username=@p0", s, "09" + boss);
        }
        return b;
    }

    // the __EVENTTARGET of link `id` in the grid row that shows `text`
    static string Link(Page p, string text, string id) =>
        Regex.Match(p.Html.Substring(p.Html.IndexOf(text)), @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;

    long Diary(string user, string title, string day, string bag = "")
    {
        // @p1 fills both AddTime and WhichDay, so the diary's day is the given date at 10:00. The
        // body is the title with a fixed prefix, which the view tests search for. bag is the
        // [file] column, the folder name under upfiles/diaryFiles/<user>/ that holds the
        // attachments.
        site.Exec("insert into Notepaper (Message, AddTime, UserName, title, WhichDay, [file]) values (@p0, @p1, @p2, @p3, @p1, @p4)",
            "正文" + title, day + " 10:00:00.000", user, title, bag);
        // Returns the newly inserted id. This relies on no other insert landing between the two
        // statements.
        return (long)site.Scalar("select max(id) from Notepaper");
    }

    long Report(string user, string name, string type = "周报")
    {
        // Branch, year and circle are fixed. name is the user with a prefix and reportSum is the
        // report name with a prefix, which the list and detail assertions look for.
        site.Exec("insert into report (username, name, branch, reportName, reportYear, reportType, reportCircle, reportSum) values (@p0, @p1, '技术部', @p2, '2026', @p3, '第1周', @p4)",
            user, "姓名" + user, name, type, "总结" + name);
        return (long)site.Scalar("select max(id) from report");
    }

    [Fact]
    public void DiaryIsWrittenWithItsAttachmentsAfterAnEmptyTitleIsRefused()
    {
        // Two files are uploaded and one is removed before saving. The refused post with an empty
        // title must keep the remaining upload for the save that follows.
        var b = As("cald1");
        var p = b.Get("CalendarManage/NewNotepad.aspx");
        p = b.Post(p, files: new() { ["FileUpload1"] = ("keep.txt", "k"u8.ToArray()) }, button: "bnUpload");
        p = b.Post(p, files: new() { ["FileUpload1"] = ("drop.txt", "d"u8.ToArray()) }, button: "bnUpload");
        // btnDel removes the attachment selected in lstAtt from the pending list.
        p = b.Post(p, new() { ["lstAtt"] = "drop.txt" }, button: "btnDel");
        Assert.DoesNotContain("drop.txt", p.Html);
        var form = new Dictionary<string, string> { ["txTitle"] = "", ["txtTime"] = "2026-03-02", ["txContent"] = "It's done" };
        Assert.Contains("请输入详细信息！", b.Post(p, form, button: "Button1").Alerts);
        form["txTitle"] = "日志甲";
        Assert.Contains("保存成功！", b.Post(p, form, button: "Button1").Alerts);
        Assert.Equal("It's done", site.Scalar("select Message from Notepaper where username='cald1'"));
        string bag = (string)site.Scalar("select [file] from Notepaper where username='cald1'");
        // Only keep.txt may be left on disk, in the folder named by the [file] column of the saved
        // diary.
        Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(Path.Combine(site.Web, "upfiles", "diaryFiles", "cald1", bag)).Select(Path.GetFileName));
    }

    [Fact]
    public void MyDiariesAreListedAndSearchedByDay()
    {
        var b = As("cald2");
        Diary("cald2", "一月日志", "2026-01-05");
        Diary("cald2", "二月日志", "2026-02-05");
        var p = b.Get("CalendarManage/Notepad.aspx");
        Assert.Contains("一月日志", p.Text);
        // TextBox1 and TextBox2 bound the day range. February leaves out the diary dated
        // 2026-01-05.
        p = b.Post(p, new() { ["TextBox1"] = "2026-02-01", ["TextBox2"] = "2026-02-28" }, button: "bnQuery");
        Assert.Contains("二月日志", p.Text);
        Assert.DoesNotContain("一月日志", p.Text);
    }

    [Fact]
    public void DiaryOpensWithALinkThatDownloadsItsAttachment()
    {
        var b = As("cald3");
        // The bag name must match the folder created below, so that the view page finds a.txt.
        Diary("cald3", "附件日志", "2026-01-06", "20260106100000");
        Directory.CreateDirectory(Path.Combine(site.Web, "upfiles", "diaryFiles", "cald3", "20260106100000"));
        File.WriteAllText(Path.Combine(site.Web, "upfiles", "diaryFiles", "cald3", "20260106100000", "a.txt"), "附件内容");
        var p = b.Get("CalendarManage/Notepad.aspx");
        p = b.Post(p, target: Link(p, "附件日志", "LinkButton1"));
        Assert.Contains("CalendarManage/DiaryView.aspx?id=", p.Url);
        Assert.Contains("正文附件日志", p.Text);
        // The link may use backslashes. They are turned into slashes, and the leading slash is
        // trimmed, to get a path the browser can Get relative to the site.
        var href = Regex.Match(p.Html, @"href=""(\S*a\.txt)""").Groups[1].Value.Replace('\\', '/');
        Assert.Equal("附件内容", b.Get(href.TrimStart('/')).Html);
    }

    [Fact]
    public void DeletingADiaryRemovesItsAttachments()
    {
        // The user name is mixed case, but the attachment folder below is created under the
        // lower-case name cald4. The final assertion needs the delete to reach that folder.
        var b = As("CalD4");
        long id = Diary("CalD4", "待删日志", "2026-01-07", "20260107100000");
        string file = Path.Combine(site.Web, "upfiles", "diaryFiles", "cald4", "20260107100000", "b.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "x");
        var p = b.Get("CalendarManage/Notepad.aspx");
        // LinkButton2 in the diary's grid row is the delete link. Its postback alone must delete
        // the row and its files.
        Assert.Contains("删除成功！", b.Post(p, target: Link(p, "待删日志", "LinkButton2")).Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from Notepaper where id=@p0", id));
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void CalendarEntryIsAddedFromTheListAndEmptyFieldsAreRefused()
    {
        var b = As("calc1");
        // Button1 on the list page must lead to the empty entry form.
        var p = b.Post(b.Get("CalendarManage/HavingCalendar.aspx"), button: "Button1");
        Assert.EndsWith("CalendarManage/AddMessage.aspx", p.Url);
        var form = new Dictionary<string, string> { ["txName"] = "", ["TextBox2"] = "2026-03-10", ["txDes"] = "开会" };
        Assert.Contains("请输入详细信息!!", b.Post(p, form, button: "bnSave").Alerts);
        form["txName"] = "周会";
        Assert.Contains("添加成功！！", b.Post(p, form, button: "bnSave").Alerts);
        // Calendar.id holds the owner's Employeeid, as the insert in the next test also assumes.
        Assert.Equal("周会", site.Scalar("select Motif from Calendar where id=(select Employeeid from Employee where username='calc1') and AddTime='2026-03-10' and Content='开会'"));
        Assert.Contains("共有1条记录", b.Get("CalendarManage/HavingCalendar.aspx").Text);
    }

    [Fact]
    public void CalendarEntryIsEditedAndDeleted()
    {
        var b = As("calc2");
        site.Exec("insert into Calendar (id, Motif, Content, AddTime) select Employeeid, '旧主题', '旧内容', '2026-03-11' from Employee where username='calc2'");
        long id = (long)site.Scalar("select max(CalendarID) from Calendar");
        var p = b.Get("CalendarManage/HavingCalendar.aspx");
        // The GridView Edit$0 postback on the first row answers with a link to AddMessage.aspx
        // carrying the entry's CalendarID.
        Assert.Contains("AddMessage.aspx?id=" + id, b.Post(p, target: "GridView1", argument: "Edit$0").Html);
        var edit = b.Get("CalendarManage/AddMessage.aspx?id=" + id);
        Assert.Equal("旧主题", edit.Form()["txName"]);
        Assert.Contains("修改成功！！", b.Post(edit, new() { ["txName"] = "新主题" }, button: "bnSave").Alerts);
        Assert.Equal("新主题", site.Scalar("select Motif from Calendar where CalendarID=@p0", id));
        // Delete$0 is posted from the list page loaded before the edit. The row count drops to 0
        // because this user has only one entry.
        Assert.Contains("共有0条记录", b.Post(p, target: "GridView1", argument: "Delete$0").Text);
        Assert.Equal(0L, site.Scalar("select count(*) from Calendar where CalendarID=@p0", id));
    }

    [Fact]
    public void MyContactsAddedInTheAddressBookAreListed()
    {
        var b = As("calm1");
        site.Exec("insert into Grouping (Type, username) values ('同事', 'calm1')");
        // The grouping id is posted as the Consort field, tying the new contact to this user's
        // group.
        var gid = site.Scalar("select groupingid from Grouping where username='calm1'").ToString();
        Assert.Contains("添加成功！！", b.Post(b.Get("UserWork/InfoPub.aspx"), new() { ["Name"] = "李四", ["Consort"] = gid, ["Mobile"] = "13700000003" }, button: "Submit1").Alerts);
        var p = b.Get("CalendarManage/MyMessage.aspx");
        Assert.Contains("13700000003", p.Text);
        Assert.Contains("共有1位联系人", p.Text);
    }

    [Fact]
    public void ReportIsWrittenAndListedUnderItsType()
    {
        var b = As("calr1");
        var p = b.Get("CalendarManage/newreport.aspx");
        // Posting with lstType as the target imitates its auto-postback when "m" is chosen. The
        // row checked below has reportType set to the month type.
        p = b.Post(p, new() { ["lstType"] = "m" }, target: "lstType");
        p = b.Post(p, new() { ["txtName"] = "三月总结", ["lstCircle"] = "3月", ["txtRecall"] = "It's fine", ["txtPlan"] = "计划" }, button: "btnSave");
        Assert.EndsWith("CalendarManage/workreport.aspx", p.Url);
        Assert.Equal("It's fine", site.Scalar("select reportSum from report where username='calr1' and reportType='月报' and reportCircle='3月' and name='姓名calr1'"));
        // After saving, the list does not show the new report until "m" is selected again, which
        // the last assertion checks.
        Assert.DoesNotContain("三月总结", p.Text);
        Assert.Contains("三月总结", b.Post(p, new() { ["lstType"] = "m" }, target: "lstType").Text);
    }

    [Fact]
    public void ReportOpensFromTheListAndIsEdited()
    {
        var b = As("calr2");
        long id = Report("calr2", "一周总结");
        var p = b.Get("CalendarManage/workreport.aspx");
        // The view and the edit are separate postbacks from the same list page p, each aimed at a
        // different link in the report's row.
        var view = b.Post(p, target: Link(p, "一周总结", "btnShow"));
        Assert.Contains("wrdetail.aspx?id=" + id, view.Url);
        Assert.Contains("总结一周总结", view.Text);
        var edit = b.Post(p, target: Link(p, "一周总结", "LinkButton1"));
        Assert.Equal("一周总结", edit.Form()["txtName"]);
        // Saving the edit returns to the detail page of the same id, with the new name.
        view = b.Post(edit, new() { ["txtName"] = "改后总结" }, button: "btnSave");
        Assert.Contains("wrdetail.aspx?id=" + id, view.Url);
        Assert.Contains("改后总结", view.Text);
    }

    [Fact]
    public void ReportIsDeleted()
    {
        var b = As("calr3");
        long id = Report("calr3", "删除总结");
        var p = b.Get("CalendarManage/workreport.aspx");
        Assert.Contains("删除成功！", b.Post(p, target: Link(p, "删除总结", "LinkButton2")).Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from report where id=@p0", id));
    }

    [Fact]
    public void StaffDiariesAreListedByDayAndRepliedToAndChecked()
    {
        var b = Boss("calm1", "cals1");
        long id = Diary("cals1", "员工日志甲", "2026-03-04", "20260304100000");
        Directory.CreateDirectory(Path.Combine(site.Web, "upfiles", "diaryFiles", "cals1", "20260304100000"));
        File.WriteAllText(Path.Combine(site.Web, "upfiles", "diaryFiles", "cals1", "20260304100000", "r.txt"), "x");
        var p = b.Get("manager/alldiary.aspx");
        Assert.Contains("员工日志甲", p.Text);
        // A day range that excludes the diary's 2026-03-04 must hide it while still listing the
        // staff member by name.
        var day = b.Post(p, new() { ["TextBox1"] = "2026-03-05", ["TextBox2"] = "2026-03-05" }, button: "btnSel");
        Assert.DoesNotContain("员工日志甲", day.Text);
        Assert.Contains("姓名cals1", day.Text);
        var reply = b.Post(p, target: Link(p, "员工日志甲", "LinkButton1"));
        Assert.Contains("manager/Reply.aspx?id=" + id, reply.Url);
        Assert.Contains("正文员工日志甲", reply.Text);
        Assert.Contains(@"href=""\upfiles\diaryFiles\cals1\20260304100000\r.txt""", reply.Html);
        Assert.Contains("批复成功！", b.Post(reply, new() { ["txtReply"] = "很好", ["txtCheck"] = "已阅" }, button: "txtReplySubmit").Alerts);
        // The reply and check texts are stored, and the manager's user name goes into both whore
        // and whoCheck, joined here with '|' to compare them in one value.
        Assert.Equal("很好|已阅|calm1|calm1", site.Scalar("select reply || '|' || noteCheck || '|' || whore || '|' || whoCheck from Notepaper where id=@p0", id));
    }

    [Fact]
    public void StaffPlanOpensWithItsProgress()
    {
        var b = Boss("calm2", "cals2");
        site.Exec("insert into [Plan] (addtime, content, topic, username, progress, progresscontent) values ('2026-03-01 09:00:00.000', '计划内容', '季度计划', 'cals2', '50', '过半')");
        var p = b.Get("manager/allplan.aspx");
        p = b.Post(p, target: Link(p, "季度计划", "LinkButton1"));
        Assert.Contains("manager/PlanInFo.aspx?planID=", p.Url);
        Assert.Contains("计划内容", p.Text);
        Assert.Contains("过半", p.Text);
    }

    [Fact]
    public void StaffReportOpensInTheReportPage()
    {
        var b = Boss("calm3", "cals3");
        long id = Report("cals3", "员工周报");
        var p = b.Get("manager/reportRead.aspx");
        // btnShow on the manager's report list opens the same detail page that the owner uses.
        p = b.Post(p, target: Link(p, "员工周报", "btnShow"));
        Assert.Contains("CalendarManage/wrdetail.aspx?id=" + id, p.Url);
        Assert.Contains("总结员工周报", p.Text);
    }

    [Fact]
    public void AttendanceShowsWhoCheckedInAndWhoDidNotAndExports()
    {
        var b = Boss("calm4", "cals4", "cals5");
        // Only cals4 checks in today. cals5 must therefore show in the not-checked-in list.
        site.Exec("insert into [Check] (ondutytime, checkdate, username, ondutystate) values (@p0, @p1, 'cals4', '正常')", Today + " 08:50:00.000", Today);
        var p = b.Get("manager/attendance.aspx");
        // Each regex cuts out one control, the attendance grid table or the lstKqDidnot select, so
        // a name that appears elsewhere on the page cannot satisfy the assertion.
        Assert.Contains("姓名cals4", Regex.Match(p.Html, "grdAttendence.*?</table>", RegexOptions.Singleline).Value);
        Assert.Contains("姓名cals5", Regex.Match(p.Html, "lstKqDidnot.*?</select>", RegexOptions.Singleline).Value);
        // The export must come back with the Excel content type and still carry the grid's names
        // in its body.
        var xls = b.Post(p, button: "btnExcel");
        Assert.Equal("application/ms-excel", xls.ContentType);
        Assert.Contains("姓名cals4", xls.Html);
    }

    [Fact]
    public void EmployeesAreListedAndExported()
    {
        var b = Boss("calm5", "cals6");
        var p = b.Get("manager/employee.aspx");
        Assert.Contains("姓名cals6", p.Text);
        var xls = b.Post(p, button: "btnExcel");
        Assert.Equal("application/ms-excel", xls.ContentType);
        Assert.Contains("姓名cals6", xls.Html);
    }

    [Fact]
    public void WorkingTimeIsAddedAndDeleted()
    {
        var b = Boss("calm6");
        var p = b.Get("manager/checktimeset.aspx");
        // The working time is given as separate hour and minute lists for going on and off duty.
        p = b.Post(p, new() { ["txtName"] = "早班cal", ["lstHourOn"] = "08", ["lstMinOn"] = "30", ["lstHourOff"] = "17", ["lstMinOff"] = "30" }, button: "Button1");
        Assert.Contains("增加成功！", p.Alerts);
        Assert.Contains("早班cal", p.Text);
        // lkbtn in the new row's grid line is the delete link. The count that follows checks that
        // the row is gone from Checktime.
        Assert.Contains("删除成功！", b.Post(p, target: Link(p, "早班cal", "lkbtn")).Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from Checktime where chkTimeName='早班cal'"));
    }

    [Fact]
    public void StaffAreAssignedToAWorkingTime()
    {
        var b = Boss("calm7", "cals7");
        site.Exec("insert into Checktime (chkTimeName, shangTime, xiaTime) values ('晚班cal', '2026-01-01 13:00:00.000', '2026-01-01 21:00:00.000')");
        string id = site.Scalar("select max(chktimeid) from Checktime").ToString();
        var p = b.Get("manager/checkset.aspx");
        // btnNoSet lists staff without a working time, and cals7 has none yet.
        Assert.Contains("姓名cals7", b.Post(p, button: "btnNoSet").Text);
        // Choosing the working time in lstChecktime by auto-postback is needed before btnRevise
        // assigns it to the people selected in lstPeople.
        p = b.Post(p, new() { ["lstChecktime"] = id }, target: "lstChecktime");
        b.Post(p, new() { ["lstPeople"] = "cals7" }, button: "btnRevise");
        Assert.Equal(id, site.Scalar("select chktimeid from checkTimeRelation where username='cals7'").ToString());
        // Once assigned, cals7 must drop out of the unassigned list.
        Assert.DoesNotContain("姓名cals7", b.Post(p, button: "btnNoSet").Text);
    }

    [Fact]
    public void ManagerPagesNeedTheManagerRightAndReplyNeedsItsRights()
    {
        var b = As("caln1");
        foreach (var page in new[] { "alldiary", "allplan", "reportRead", "attendance", "employee", "checkset", "checktimeset" })
            Assert.EndsWith("Info/remind.aspx?action=1", b.Get("manager/" + page + ".aspx").Url);
        long id = Diary("caln1", "无权日志", "2026-03-06");
        // The Reply page still opens, but its submit button must be rendered disabled without the
        // reply and check rights.
        Assert.Matches("name=\"txtReplySubmit\"[^>]*disabled", b.Get("manager/Reply.aspx?id=" + id).Html);
    }

    [Fact]
    public void PagesPostedWithoutASessionChangeNothing()
    {
        var b = Boss("calx1", "calx2");
        var anon = site.Browser();
        site.Exec("insert into Checktime (chkTimeName, shangTime, xiaTime) values ('夜班calx', '2026-01-01 22:00:00.000', '2026-01-01 23:00:00.000')");
        var p = b.Get("manager/checktimeset.aspx");
        anon.Post(p, target: Link(p, "夜班calx", "lkbtn"));
        anon.Post(p, new() { ["txtName"] = "新班calx" }, button: "Button1");
        // group_concat over both shift names must return only the original. This proves the delete
        // was refused and the new shift was not added.
        Assert.Equal("夜班calx", site.Scalar("select group_concat(chkTimeName) from Checktime where chkTimeName like '%班calx'"));
        string tid = site.Scalar("select chktimeid from Checktime where chkTimeName='夜班calx'").ToString();
        p = b.Post(b.Get("manager/checkset.aspx"), new() { ["lstChecktime"] = tid }, target: "lstChecktime");
        anon.Post(p, new() { ["lstPeople"] = "calx2" }, button: "btnRevise");
        Assert.Equal(0L, site.Scalar("select count(*) from checkTimeRelation where username='calx2'"));
        long diary = Diary("calx1", "匿名日志", "2026-03-07");
        p = b.Get("CalendarManage/Notepad.aspx");
        anon.Post(p, target: Link(p, "匿名日志", "LinkButton2"));
        Assert.Equal(1L, site.Scalar("select count(*) from Notepaper where id=@p0", diary));
        // Opening the view page without a session must not show the diary body.
        Assert.DoesNotContain("正文匿名日志", anon.Get("CalendarManage/DiaryView.aspx?id=" + diary).Text);
        site.Exec("insert into Calendar (id, Motif, Content, AddTime) select Employeeid, '日程calx', '内容', '2026-03-12' from Employee where username='calx1'");
        long cal = (long)site.Scalar("select max(CalendarID) from Calendar");
        anon.Post(b.Get("CalendarManage/AddMessage.aspx?id=" + cal), new() { ["txName"] = "改过" }, button: "bnSave");
        anon.Post(b.Get("CalendarManage/HavingCalendar.aspx"), target: "GridView1", argument: "Delete$0");
        Assert.Equal("日程calx", site.Scalar("select Motif from Calendar where CalendarID=@p0", cal));
        long report = Report("calx1", "匿名总结");
        p = b.Get("CalendarManage/workreport.aspx");
        anon.Post(p, target: Link(p, "匿名总结", "LinkButton2"));
        Assert.Equal(1L, site.Scalar("select count(*) from report where id=@p0", report));
        Assert.Contains("会话已结束，请先登录！", anon.Post(b.Get("CalendarManage/newreport.aspx"), new() { ["txtName"] = "匿名" }, button: "btnSave").Alerts);
    }

    [Fact]
    public void DiaryIsShownToItsOwnerAloneWithAttachmentNamesEncoded()
    {
        var b = Boss("calx3", "calx4");
        long id = Diary("calx4", "他人日志", "2026-03-08", "20260308100000");
        string dir = Path.Combine(site.Web, "upfiles", "diaryFiles", "calx4", "20260308100000");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "<b>x y.txt"), "附件");
        // A manager who does not own the diary is sent to the reminder page from DiaryView, which
        // shows diaries to their owner alone.
        Assert.EndsWith("Info/remind.aspx?action=1", b.Get("CalendarManage/DiaryView.aspx?id=" + id).Url);
        var own = site.Browser();
        own.Login("calx4", "123");
        // Both the owner's view page and the manager's Reply page must show the body. They must
        // also HTML-encode the attachment name "<b>x y.txt" while keeping a link that still
        // downloads the file.
        foreach (var p in new[] { own.Get("CalendarManage/DiaryView.aspx?id=" + id), b.Get("manager/Reply.aspx?id=" + id) })
        {
            Assert.Contains("正文他人日志", p.Text);
            Assert.DoesNotContain("<b>x", p.Html);
            Assert.Contains("&lt;b&gt;x y.txt", p.Html);
            var href = Regex.Match(p.Html, "href=\"([^\"]*y\\.txt)\"").Groups[1].Value.Replace('\\', '/');
            Assert.Equal("附件", b.Get(href.TrimStart('/')).Html);
        }
    }

    [Fact]
    public void DiaryWithABadDateIsRefusedAndKeepsItsAttachment()
    {
        var b = As("calx5");
        var p = b.Get("CalendarManage/NewNotepad.aspx");
        p = b.Post(p, files: new() { ["FileUpload1"] = ("keep.txt", "k"u8.ToArray()) }, button: "bnUpload");
        var form = new Dictionary<string, string> { ["txTitle"] = "日志乙", ["txtTime"] = "", ["txContent"] = "内容" };
        // An empty date is refused. The upload must survive that refusal and end up as the diary's
        // only attachment.
        Assert.Contains("请输入正确的日期格式！", b.Post(p, form, button: "Button1").Alerts);
        form["txtTime"] = "2026-03-09";
        Assert.Contains("保存成功！", b.Post(p, form, button: "Button1").Alerts);
        string bag = (string)site.Scalar("select [file] from Notepaper where username='calx5'");
        Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(Path.Combine(site.Web, "upfiles", "diaryFiles", "calx5", bag)).Select(Path.GetFileName));
    }

    [Fact]
    public void ManagerWithoutStaffSearchesDiariesAndAttendance()
    {
        var b = Boss("calx6");
        var p = b.Get("manager/attendance.aspx");
        // With no staff in the manager's branch, the attendance and diary pages, and their
        // searches, must still answer 200.
        Assert.Equal(200, p.Status);
        Assert.Equal(200, b.Post(p, button: "btnSel").Status);
        p = b.Get("manager/alldiary.aspx");
        Assert.Equal(200, b.Post(p, new() { ["TextBox1"] = "2026-03-05", ["TextBox2"] = "2026-03-05" }, button: "btnSel").Status);
    }

    [Fact]
    public void StaffDiariesKeepTheDateSearchWhenPaged()
    {
        var b = Boss("calx7", "calx8");
        Diary("calx8", "一月旧日志", "2026-01-02");
        // Seventeen diaries in all, so the April results span more than one page. The January
        // diary lies outside the searched range.
        for (int i = 1; i <= 16; i++) Diary("calx8", "四月日志" + i, "2026-04-" + i.ToString("00"));
        var p = b.Post(b.Get("manager/alldiary.aspx"), new() { ["TextBox1"] = "2026-04-01", ["TextBox2"] = "2026-04-30" }, button: "btnSel");
        p = b.Post(p, target: "grdDiary", argument: "Page$2");
        // The trailing space stops "…1" from matching "…10" to "…16". The page-2 postback must
        // keep the April date filter, so the January diary stays hidden.
        Assert.Contains("四月日志1 ", p.Text);
        Assert.DoesNotContain("一月旧日志", p.Text);
    }

    [Fact]
    public void ManagerWithABranchRoleAndAnOwnBranchRoleSeesBothBranches()
    {
        var b = Boss("calm8", "cals8");
        site.AddUser("cals9");
        // calm8 and cals9 are moved to branch "08calm8", while cals8 stays in the "09calm8" branch
        // that Boss set up.
        site.Exec("update Employee set BranchCodeid='08calm8' where username in ('calm8', 'cals9')");
        // An extra power row with scope '0' is appended to calm8's roleBound as "<id>;". The test
        // expects that role to cover the manager's own branch, so that both cals8 and cals9 are
        // listed.
        site.Exec("insert into power (role, scope) values ('calm8_own', '0')");
        site.Exec("update Employee set roleBound=roleBound || (select max(id) from power) || ';' where username='calm8'");
        var text = b.Get("manager/employee.aspx").Text;
        Assert.Contains("姓名cals8", text);
        Assert.Contains("姓名cals9", text);
    }
}

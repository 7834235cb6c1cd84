/*
 * Drives the role, rights, scope, role-binding, employee, attendance and import pages through a
 * signed-in Browser, then reads the SQLite file through Site to check what each postback stored.
 * Each test seeds its own uniquely named rows with Site.Exec and Site.AddUser, because every class
 * in the collection shares one database. Grid controls are reached by finding their posted name in
 * the row that shows a given text, and that name is passed back to Browser.Post as the event
 * target or as a ticked field. The last tests post forms from an anonymous Browser or from users
 * lacking a right, and check that nothing changed.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// All classes in the "site" collection get the same Site instance, so the database and web copy
/// persist from test to test and the tests do not run in parallel.
/// </summary>
[Collection("site")]
public class PowerInfoTests
{
    readonly Site site;
    public PowerInfoTests(Site s) { site = s; }

    /// <summary>
    /// Each call makes a fresh cookie jar, so the returned Browser is a new admin session
    /// independent of any other Browser in the test.
    /// </summary>
    Browser Admin() { var b = site.Browser(); b.Login("admin", "admin"); return b; }

    /// <summary>The UniqueID of control <paramref name="id"/> in the grid row that shows <paramref name="rowText"/>.</summary>
    static string In(Page p, string rowText, string id) =>
        Regex.Match(p.Html, "<tr[^>]*>(?:(?!</tr>).)*?" + Regex.Escape(rowText) + "(?:(?!</tr>).)*?(?:__doPostBack\\((?:'|&#39;)|name=\")([^'&\"]*\\$" + id + ")[\"'&]",
            RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// The cast to long matches SQLite's Int64 integers; when no role has that name ExecuteScalar
    /// gives null and the cast throws.
    /// </summary>
    long RoleId(string role) => (long)site.Scalar("select id from power where role=@p0", role);

    long EmpId(string user) => (long)site.Scalar("select Employeeid from Employee where username=@p0", user);

    [Fact]
    public void RoleIsAddedListedAndRenamed()
    {
        var b = Admin();
        // Adding posts txtPowerName with btnAdd; Alerts holds each alert('...') message in the
        // response script.
        var p = b.Post(b.Get("power/role.aspx"), new() { ["txtPowerName"] = "角色甲4" }, button: "btnAdd");
        Assert.Contains("增加成功！", p.Alerts);
        Assert.Contains("角色甲4", p.Text);
        // In picks the first <tr> whose content before its </tr> holds the row text, then captures
        // the first __doPostBack('…') argument or name="…" value after that text in the row that
        // ends in $ plus the control id; for __doPostBack('a$b$LinkButton3','') it yields
        // a$b$LinkButton3, and it yields an empty string when nothing matches. Posting it as event
        // target clicks the row's link, after which the next btnAdd updates.
        p = b.Post(p, target: In(p, "角色甲4", "LinkButton3"));
        p = b.Post(p, new() { ["txtPowerName"] = "角色乙4" }, button: "btnAdd");
        Assert.Contains("更新成功！", p.Alerts);
        Assert.Contains("角色乙4", p.Text);
        // The rename must replace the old name in place rather than add a second row.
        Assert.Equal(0L, site.Scalar("select count(*) from power where role='角色甲4'"));
    }

    [Fact]
    public void RoleBoundToAnEmployeeIsKeptAndAFreeOneIsDeleted()
    {
        site.Exec("insert into power (role, scope) values ('删甲4', '1')");
        site.Exec("insert into power (role, scope) values ('删乙4', '1')");
        site.AddUser("inuse4");
        // Appends the role id and a ';' to the user's roleBound list, so it reads own;X; like the
        // ';'-terminated ids AddUser writes.
        site.Exec("update Employee set roleBound=roleBound || @p0 || ';' where username='inuse4'", RoleId("删甲4"));
        var b = Admin();
        var p = b.Get("power/role.aspx");
        // The delete is posted from the same page p without reloading; the refusal alert is
        // expected and, per the count below, the row stays.
        Assert.Contains("还有关联此角色的人员，不能删除！", b.Post(p, target: In(p, "删甲4", "LinkButton2")).Alerts);
        p = b.Post(p, target: In(p, "删乙4", "LinkButton2"));
        Assert.Contains("删除成功！", p.Alerts);
        // Only the free role is gone, so one of the two names is left.
        Assert.Equal(1L, site.Scalar("select count(*) from power where role in ('删甲4', '删乙4')"));
    }

    [Fact]
    public void RoleRowOpensItsRightsAndItsScope()
    {
        site.Exec("insert into power (role, scope) values ('开甲4', '1')");
        var b = Admin();
        var p = b.Get("power/role.aspx");
        // EndsWith works because Url is the final address after redirects; LinkButton1 must lead
        // to the rights page for that role id.
        Assert.EndsWith("powlist.aspx?roleID=" + RoleId("开甲4"), b.Post(p, target: In(p, "开甲4", "LinkButton1")).Url);
        var scope = b.Post(p, target: In(p, "开甲4", "btnScope"));
        // Contains rather than EndsWith lets further query parameters follow the id; the scope
        // page must show the role name.
        Assert.Contains("scopelist.aspx?roleID=" + RoleId("开甲4"), scope.Url);
        Assert.Contains("开甲4", scope.Text);
    }

    [Fact]
    public void RightsAreShownAndSaved()
    {
        // The role starts with car set and the employee right unset.
        site.Exec("insert into power (role, scope, car) values ('权甲4', '1', '1')");
        var b = Admin();
        var p = b.Get("power/powlist.aspx?roleID=" + RoleId("权甲4"));
        // Checked state is read from raw markup: the chkCar input tag must carry checked, the
        // chkEmployee one must not.
        Assert.Matches("name=\"chkCar\"[^>]*checked", p.Html);
        Assert.DoesNotMatch("name=\"chkEmployee\"[^>]*checked", p.Html);
        // Form() keeps chkCar because it is checked; chkEmployee is added as a ticked box.
        Assert.Contains("更新成功！", b.Post(p, new() { ["chkEmployee"] = "on" }, button: "btnSave").Alerts);
        // Expected car|employee|power is 1|1|0; since || with a null yields null in SQLite, the
        // result also proves the unticked power right is stored as '0'.
        Assert.Equal("1|1|0", site.Scalar("select car || '|' || employee || '|' || power from power where role='权甲4'"));
    }

    [Fact]
    public void ScopeIsABranchFromTheTreeOrTheOwnDepartment()
    {
        site.Exec("insert into power (role, scope) values ('范甲4', '1')");
        long id = RoleId("范甲4");
        var b = Admin();
        var p = b.Get("power/scopelist.aspx?roleID=" + id + "&roleName=x");
        // 人事科 is the branch whose code 0201 the search test below also puts on an employee.
        Assert.Contains("人事科", p.Text);
        // Posting lstBranch as target with argument sel|0_1_0 acts as a click on one tree node;
        // the save must store its code 0201.
        p = b.Post(p, target: "lstBranch", argument: "sel|0_1_0");
        Assert.Contains("保存成功！", b.Post(p, button: "btnSave").Alerts);
        Assert.Equal("0201", site.Scalar("select scope from power where id=@p0", id));
        // Ticking chkMyDept and naming it as event target fires its auto-postback; saving
        // afterwards stores scope '0' in place of a branch code.
        p = b.Post(p, new() { ["chkMyDept"] = "on" }, target: "chkMyDept");
        Assert.Contains("保存成功！", b.Post(p, button: "btnSave").Alerts);
        Assert.Equal("0", site.Scalar("select scope from power where id=@p0", id));
    }

    [Fact]
    public void RolesTickedForAnEmployeeAreBound()
    {
        // AddUser already binds bind4 to role_bind4, which stays first in roleBound.
        site.AddUser("bind4");
        site.Exec("insert into power (role, scope) values ('绑甲4', '1')");
        site.Exec("insert into power (role, scope) values ('绑乙4', '1')");
        var b = Admin();
        var p = b.Get("power/assign.aspx");
        // lkbtnRole in the employee's row of the assign page must open linkRole.aspx for that
        // username.
        p = b.Post(p, target: In(p, "bind4", "lkbtnRole"));
        Assert.EndsWith("linkRole.aspx?unid=bind4", p.Url);
        Assert.Contains("姓名bind4", p.Text);
        // Checkbox names are looked up with In on the linkRole page and posted as on, the value a
        // browser sends for a box with no value attribute.
        p = b.Post(p, new() { [In(p, "绑甲4", "chkIsHave")] = "on", [In(p, "绑乙4", "chkIsHave")] = "on" }, button: "btnSave");
        Assert.Contains("绑定成功！", p.Alerts);
        // Example: with role ids 7, 8 and 9 the stored list must read 7;8;9;, own role first, then
        // the ticked ones.
        Assert.Equal($"{RoleId("role_bind4")};{RoleId("绑甲4")};{RoleId("绑乙4")};", site.Scalar("select roleBound from Employee where username='bind4'"));
        // Regex.Escape is needed because the control name holds $; a fresh GET must render that
        // box as checked.
        Assert.Matches("name=\"" + Regex.Escape(In(p, "绑乙4", "chkIsHave")) + "\"[^>]*checked", b.Get("power/linkRole.aspx?unid=bind4").Html);
    }

    [Fact]
    public void AfterASearchViewEditAndRemoveActOnTheEmployeeClicked()
    {
        site.AddUser("find4a");
        site.AddUser("find4b");
        site.Exec("update Employee set BranchCodeid='01' where username='find4a'");
        // find4a stays in branch 01 while find4b gets the searched name and branch 0201, so only
        // find4b can match the search.
        site.Exec("update Employee set name='查找乙四', BranchCodeid='0201', branch='人事科' where username='find4b'");
        var b = Admin();
        var p = b.Post(b.Get("Info/RestBranch.aspx"), new() { ["TextBox1"] = "查找乙四", ["DropDownList1"] = "0201" }, button: "Button1");
        // The total under the grid must report exactly one hit.
        Assert.Contains("共1条信息", p.Text);
        // The delete confirm text sits in an HTML attribute, so its quotes arrive as entities and
        // the markup is decoded before matching.
        Assert.Contains("删除该员工么？：\"查找乙四\"", System.Net.WebUtility.HtmlDecode(p.Html));
        string id = EmpId("find4b").ToString();
        // All three commands post from the same result page, so index 0 in Select$0, Edit$0 and
        // Delete$0 is the single find4b row.
        Assert.EndsWith("AllInfo.aspx?Employeeid=" + id, b.Post(p, target: "GridView1", argument: "Select$0").Url);
        Assert.EndsWith("AddRest.aspx?Employeeid=" + id, b.Post(p, target: "GridView1", argument: "Edit$0").Url);
        Assert.Contains("删除成功！", b.Post(p, target: "GridView1", argument: "Delete$0").Alerts);
        // Deleting sets status to 0 instead of removing the row, and leaves find4a at 1.
        Assert.Equal(0L, site.Scalar("select status from Employee where username='find4b'"));
        Assert.Equal(1L, site.Scalar("select status from Employee where username='find4a'"));
    }

    [Fact]
    public void EmployeeListPages()
    {
        // Eleven users page4u01 to page4u11; {i:00} pads the number to two digits.
        var names = Enumerable.Range(1, 11).Select(i => $"page4u{i:00}").ToList();
        names.ForEach(n => site.AddUser(n));
        var b = Admin();
        var first = b.Get("Info/RestBranch.aspx");
        // Page$2 is the grid's paging postback argument for the second page.
        var second = b.Post(first, target: "GridView1", argument: "Page$2");
        var users = ((string)site.Scalar("select group_concat(username, ',') from Employee")).Split(',');
        // Passes when at least one username in the database appears on page two and not on page
        // one; the spaces matter because Text turns every tag into a space, so a name only matches
        // as a whole cell, never inside a longer name.
        Assert.Contains(users, n => second.Text.Contains(" " + n + " ") && !first.Text.Contains(" " + n + " "));
    }

    [Fact]
    public void EmployeeIsAddedEditedOrLeftByCancel()
    {
        var b = Admin();
        var p = b.Get("Info/AddRest.aspx");
        Assert.Contains("添加员工", p.Text);
        // Branch posts the code 02; the stored row must carry branch name 行政部, code 02 and status
        // 1.
        p = b.Post(p, new() { ["username"] = "new4", ["name"] = "新员工四", ["sex"] = "女", ["Marry"] = "已婚", ["Branch"] = "02", ["cardtype"] = "护照" }, button: "Button1");
        string pwd = (string)site.Scalar("select password from Employee where username='new4'");
        // The alert must quote the generated password actually stored, and that password must
        // differ from 123456.
        Assert.Contains("添加成功！初始密码为" + pwd, p.Alerts);
        Assert.NotEqual("123456", pwd);
        Assert.Equal("新员工四|女|已婚|行政部|02|护照|1", site.Scalar("select name||'|'||sex||'|'||Marry||'|'||branch||'|'||BranchCodeid||'|'||cardtype||'|'||status from Employee where username='new4'"));
        p = b.Get("Info/AddRest.aspx?Employeeid=" + EmpId("new4"));
        Assert.Contains("修改员工信息", p.Text);
        // Form() reads the select's selected option, so this shows the edit form is filled from
        // the stored row.
        Assert.Equal("已婚", p.Form()["Marry"]);
        // Only name and Branch change; cardtype must survive the update from the prefilled form.
        p = b.Post(p, new() { ["name"] = "改名四", ["Branch"] = "03" }, button: "Button3");
        Assert.Contains("修改成功!", p.Alerts);
        Assert.Equal("改名四|技术部|护照", site.Scalar("select name||'|'||branch||'|'||cardtype from Employee where username='new4'"));
        // Button4 on a blank add page must lead back to the employee list.
        Assert.EndsWith("Info/RestBranch.aspx", b.Post(b.Get("Info/AddRest.aspx"), button: "Button4").Url);
    }

    [Fact]
    public void TakenUserNameIsRefused()
    {
        site.AddUser("dup4");
        var b = Admin();
        var p = b.Post(b.Get("Info/AddRest.aspx"), new() { ["username"] = "dup4", ["name"] = "重名" }, button: "Button1");
        Assert.Contains("已经存在此用户名，请更换用户名！", p.Alerts);
        // Still a single dup4 row after the refused add.
        Assert.Equal(1L, site.Scalar("select count(*) from Employee where username='dup4'"));
    }

    [Fact]
    public void OneEmployeeIsShownAndThePasswordReset()
    {
        site.AddUser("show4");
        var b = Admin();
        var p = b.Get("Info/AllInfo.aspx?Employeeid=" + EmpId("show4"));
        Assert.Contains("姓名show4", p.Text);
        // Name and cardid appear as AddUser wrote them: 姓名 or 1101 followed by the username.
        Assert.Contains("1101show4", p.Text);
        var alerts = b.Post(p, button: "btnClearPwd").Alerts;
        string pwd = (string)site.Scalar("select password from Employee where username='show4'");
        Assert.Contains("初始化登陆密码成功，初始化密码为" + pwd + "！", alerts);
        // The reset password must be neither AddUser's 123 nor 123456.
        Assert.DoesNotContain(pwd, new[] { "123", "123456" });
    }

    [Fact]
    public void AttendanceIsListedByMonthAndBranchAndExported()
    {
        site.AddUser("att4");
        site.Exec("update Employee set name='考勤四' where username='att4'");
        // Same text format as the checkdate values inserted below.
        string today = DateTime.Now.ToString("yyyy年MM月dd日");
        // One row in a past month and one for today; the default list must show only the current
        // month's row.
        site.Exec("insert into [Check] (ondutytime, type, checkdate, username, ondutystate) values ('2025-01-06 08:50:00.000', '上班', '2025年01月06日', 'att4', '一月到岗')");
        site.Exec("insert into [Check] (ondutytime, type, checkdate, username, ondutystate) values (@p0, '上班', @p1, 'att4', '本月到岗')",
            DateTime.Now.ToString("yyyy-MM-dd 08:55:00.000"), today);
        var b = Admin();
        var p = b.Get("Info/attendence.aspx");
        Assert.Contains("本月到岗", p.Text);
        Assert.DoesNotContain("一月到岗", p.Text);
        // Ticking chkMonth and chkBranch filters by the posted month and branch 技术部, AddUser's
        // branch, so only the past row shows.
        p = b.Post(p, new() { ["chkMonth"] = "on", ["lstMonth"] = "2025年01月", ["chkBranch"] = "on", ["lstBranch"] = "技术部" }, button: "Button1");
        Assert.Contains("一月到岗", p.Text);
        Assert.DoesNotContain("本月到岗", p.Text);
        // The export posts from the filtered page and must answer with an Excel content type whose
        // body holds the employee's name.
        var xls = b.Post(p, button: "btnExcel");
        Assert.Equal("application/ms-excel", xls.ContentType);
        Assert.Contains("考勤四", xls.Html);
        // Same month but branch 行政部 matches no row of att4.
        Assert.DoesNotContain("一月到岗", b.Post(p, new() { ["lstBranch"] = "行政部" }, button: "Button1").Text);
    }

    [Fact]
    public void ImportAnswersThroughItsOwnErrorPath()
    {
        var b = Admin();
        var p = b.Get("Info/importRest.aspx");
        // An .xls whose bytes are not a sheet reaches the format error; a .txt is refused by its
        // type.
        Assert.Contains("请检查数据格式！", b.Post(p, button: "btnImport", files: new() { ["FileUpload1"] = ("staff4.xls", new byte[] { 1, 2, 3 }) }).Alerts);
        Assert.Contains("文件类型不正确！", b.Post(p, button: "btnImport", files: new() { ["FileUpload1"] = ("staff4.txt", new byte[] { 1 }) }).Alerts);
    }

    [Fact]
    public void UserWithoutTheRightIsSentToRemind()
    {
        // plain4 holds only the noticeadd right.
        site.AddUser("plain4", "noticeadd");
        var b = site.Browser();
        b.Login("plain4", "123");
        // Each gated page must redirect to remind.aspx?action=1 instead of rendering.
        foreach (var page in new[] { "power/role.aspx", "power/assign.aspx", "Info/RestBranch.aspx", "Info/AddRest.aspx", "Info/importRest.aspx", "Info/attendence.aspx" })
            Assert.EndsWith("Info/remind.aspx?action=1", b.Get(page).Url);
    }

    [Fact]
    public void PostbacksWithoutASessionChangeNothing()
    {
        site.AddUser("nos4");
        site.Exec("insert into power (role, scope) values ('无会话4', '1')");
        long role = RoleId("无会话4");
        var b = Admin();
        // anon has its own empty cookie jar: every form below is fetched by admin b and posted
        // back by anon with no session.
        var anon = site.Browser();
        // Searching for 姓名nos4 as admin puts nos4 in row 0, which anon then tries to delete.
        anon.Post(b.Post(b.Get("Info/RestBranch.aspx"), new() { ["TextBox1"] = "姓名nos4" }, button: "Button1"), target: "GridView1", argument: "Delete$0");
        anon.Post(b.Get("Info/AddRest.aspx"), new() { ["username"] = "nos4b", ["name"] = "无会话" }, button: "Button1");
        var import = anon.Post(b.Get("Info/importRest.aspx"), button: "btnImport", files: new() { ["FileUpload1"] = ("nos4.xls", new byte[] { 1 }) });
        anon.Post(b.Get("power/role.aspx"), new() { ["txtPowerName"] = "无会话4b" }, button: "btnAdd");
        // Inserted only now, so an anonymous search that ran would show this row.
        site.Exec("insert into [Check] (ondutytime, type, checkdate, username, ondutystate) values ('2025-02-03 08:50:00.000', '上班', '2025年02月03日', 'nos4', '无会话到岗')");
        Assert.DoesNotContain("无会话到岗", anon.Post(b.Get("Info/attendence.aspx"), button: "Button1").Text);
        anon.Post(b.Get("power/powlist.aspx?roleID=" + role), new() { ["chkEmployee"] = "on" }, button: "btnSave");
        anon.Post(b.Get("power/scopelist.aspx?roleID=" + role + "&roleName=x"), new() { ["chkMyDept"] = "on" }, button: "btnSave");
        var link = b.Get("power/linkRole.aspx?unid=nos4");
        anon.Post(link, new() { [In(link, "无会话4", "chkIsHave")] = "on" }, button: "btnSave");
        Assert.Equal(1L, site.Scalar("select status from Employee where username='nos4'"));
        Assert.Equal(0L, site.Scalar("select count(*) from Employee where username='nos4b'"));
        // The import may answer only with the login alert, or with no alert at all.
        Assert.DoesNotContain(import.Alerts, a => a != "请先登录!");
        // The uploaded file must not be written into the Info folder.
        Assert.False(File.Exists(Path.Combine(site.Web, "Info", "nos4.xls")));
        Assert.Equal(0L, site.Scalar("select count(*) from power where role='无会话4b'"));
        // scope stays '1' and employee stays null; ifnull turns that null into '', giving 1||.
        Assert.Equal("1||", site.Scalar("select scope || '|' || ifnull(employee, '') || '|' from power where id=@p0", role));
        // roleBound still holds only nos4's own role.
        Assert.Equal(RoleId("role_nos4") + ";", site.Scalar("select roleBound from Employee where username='nos4'"));
    }

    [Fact]
    public void UserWithoutThePowerRightIsSentToRemindFromRoleDetailsAndMayViewButNotResetAStaffRecord()
    {
        // plain4b holds noticeadd only; reset4 is an ordinary employee to look at.
        site.AddUser("plain4b", "noticeadd");
        site.AddUser("reset4");
        var b = site.Browser();
        b.Login("plain4b", "123");
        // Role detail pages opened straight by URL must redirect like the list pages.
        foreach (var page in new[] { "power/linkRole.aspx?unid=reset4", "power/powlist.aspx?roleID=1", "power/scopelist.aspx?roleID=1&roleName=x" })
            Assert.EndsWith("Info/remind.aspx?action=1", b.Get(page).Url);
        var p = b.Get("Info/AllInfo.aspx?Employeeid=" + EmpId("reset4"));
        Assert.Contains("姓名reset4", p.Text);
        // Viewing the record works, but btnClearPwd redirects to remind and the password stays
        // AddUser's 123.
        Assert.EndsWith("Info/remind.aspx?action=1", b.Post(p, button: "btnClearPwd").Url);
        Assert.Equal("123", site.Scalar("select password from Employee where username='reset4'"));
    }

    [Fact]
    public void SuperAdminRightsAreNotSaved()
    {
        long id = RoleId("超级管理员");
        // noteCheck is set to '0' first, so a save that went through would show as '1'.
        site.Exec("update power set noteCheck='0' where id=@p0", id);
        // The finally sets noteCheck back to '1' even when an assertion fails, because later tests
        // share this database.
        try
        {
            var b = Admin();
            // Ticks chkNoteCheck and saves; the refusal alert and an unchanged '0' are expected.
            var p = b.Post(b.Get("power/powlist.aspx?roleID=" + id), new() { ["chkNoteCheck"] = "on" }, button: "btnSave");
            Assert.Contains("无法更改超级管理员角色！", p.Alerts);
            Assert.Equal("0", site.Scalar("select noteCheck from power where id=@p0", id));
        }
        finally { site.Exec("update power set noteCheck='1' where id=@p0", id); }
    }

    [Fact]
    public void MarkupInNamesIsShownAsTextAndARoleNameReachesItsScopePageWhole()
    {
        site.AddUser("mark4");
        // Name and branch carry <b> tags, so any unencoded output shows up as a literal <b> in the
        // markup.
        site.Exec("update Employee set name='<b>名四</b>', branch='<b>部四</b>' where username='mark4'");
        // The role name holds an &, which the role grid renders as &amp;.
        site.Exec("insert into power (role, scope) values ('甲&乙4', '1')");
        var b = Admin();
        foreach (var page in new[] { "power/linkRole.aspx?unid=mark4", "Info/AllInfo.aspx?Employeeid=" + EmpId("mark4") })
        {
            var html = b.Get(page).Html;
            Assert.DoesNotContain("<b>", html);
            // Neither page may hold a raw <b>; the name must appear HTML-encoded.
            Assert.Contains("&lt;b&gt;名四", html);
        }
        var p = b.Get("power/role.aspx");
        // In matches raw Html, so the row text is given in its encoded form.
        var scope = b.Post(p, target: In(p, "甲&amp;乙4", "btnScope")).Html;
        Assert.Contains("甲&amp;乙4", scope);
        // A name cut at the & or left unencoded fails one of these two checks.
        Assert.DoesNotContain("甲&乙4", scope);
    }

    [Fact]
    public void ScopeOfANewRoleAsksForABranchBeforeSaving()
    {
        // Inserted without scope, so that column is null.
        site.Exec("insert into power (role) values ('范空4')");
        var b = Admin();
        var p = b.Get("power/scopelist.aspx?roleID=" + RoleId("范空4") + "&roleName=x");
        Assert.Contains("请选择管辖范围！", b.Post(p, button: "btnSave").Alerts);
        // Scalar gives DBNull for a null column and as string turns it into null; any stored text
        // would fail.
        Assert.Null(site.Scalar("select scope from power where role='范空4'") as string);
    }

    [Fact]
    public void AttendancePagesThroughTheMonthFirstShown()
    {
        site.AddUser("pg4");
        // month stops after the hour, so month + i + ':00.000' forms yyyy-MM-01 00:10:00.000
        // through 00:20:00.000 on the first of the current month.
        string month = DateTime.Now.ToString("yyyy-MM-01 00:"), day = DateTime.Now.ToString("yyyy年MM月01日");
        // Eleven rows this month and eleven on a far date, all for pg4.
        for (int i = 10; i < 21; i++)
        {
            site.Exec("insert into [Check] (ondutytime, type, checkdate, username, ondutystate) values (@p0, '上班', @p1, 'pg4', '本月翻页')", month + i + ":00.000", day);
            site.Exec("insert into [Check] (ondutytime, type, checkdate, username, ondutystate) values (@p0, '上班', '2099年01月01日', 'pg4', '远月翻页')", "2099-01-01 00:" + i + ":00.000");
        }
        var b = Admin();
        // Page$2 on a freshly loaded list must page through the current month's rows, not another
        // month's.
        var p = b.Post(b.Get("Info/attendence.aspx"), target: "grdAttend", argument: "Page$2");
        Assert.Contains("本月翻页", p.Text);
        Assert.DoesNotContain("远月翻页", p.Text);
    }
}

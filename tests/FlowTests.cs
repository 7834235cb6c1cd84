/*
 * Walks the workflow module through logged-in browsers. Start files a flow and Author opens its
 * handling page; both first post a branch change so the handler drop-down is filled. The tests
 * cover the full route: start with an attachment, forward with a countersigner, countersign,
 * finish, send back, delete, monitor reassignment, and required-field checks. They also check that
 * anonymous or unrelated users change nothing and that stored text is HTML-encoded. Flow titles
 * must be unique, because Start finds the new FlowID by title in a shared database.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class FlowTests
{
    readonly Site site;
    public FlowTests(Site s) { site = s; }

    /// <summary>
    /// Always creates the user, optionally with rights such as "moflow", and logs in with "123".
    /// </summary>
    Browser As(string user, params string[] rights)
    {
        var b = site.Browser();
        site.AddUser(user, rights);
        b.Login(user, "123");
        return b;
    }

    /// <summary>The UniqueID of link <paramref name="id"/> in the grid row that shows <paramref name="text"/>.</summary>
    static string Link(Page p, string text, string id) =>
        Regex.Match(Regex.Matches(p.Html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(text)).Value,
            @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;

    /// <summary>
    /// Selecting branch "03" posts back first, so the handler list is filled before the submit
    /// picks the handler by user name.
    /// </summary>
    long Start(Browser b, string title, string handler, string file = null)
    {
        var p = b.Post(b.Get("Flow/newflow.aspx"), new() { ["lstBranch"] = "03" }, target: "lstBranch");
        // The optional attachment is a single byte "x" under the given file name.
        p = b.Post(p, new() { ["lstType"] = "1", ["txtTitle"] = title, ["lstUrgent"] = "1", ["txtContent"] = title + "正文", ["lstEmployee"] = handler },
            button: "btnSubmit", files: file == null ? null : new() { ["FileUpload1"] = (file, Encoding.UTF8.GetBytes("x")) });
        Assert.Contains("提交成功！", p.Alerts);
        // Reads the id by title, so a duplicate title in the database would make this lookup
        // ambiguous.
        return (long)site.Scalar("select FlowID from FlowDoc where Title=@p0", title);
    }

    /// <summary>
    /// Opens the handling page and selects branch "03", so a next handler can be picked from it.
    /// </summary>
    Page Author(Browser b, long id) =>
        b.Post(b.Get($"Flow/flowauthor.aspx?flowid={id}"), new() { ["lstBranch"] = "03" }, target: "lstBranch");

    [Fact]
    public void FlowIsStartedApprovedOnCountersignedAndFinished()
    {
        // a starts the flow, h handles it first, c countersigns and d finishes it.
        var a = As("fl1a"); var h = As("fl1b"); var c = As("fl1c"); var d = As("fl1d");
        long id = Start(a, "流程甲1", "fl1b", "fj1.txt");
        // Attachments live under upfiles/flowFiles, then the starter's name, then the flow's
        // Attachment column value, then the file name.
        Assert.True(File.Exists(Path.Combine(site.Web, "upfiles/flowFiles/fl1a", (string)site.Scalar("select Attachment from FlowDoc where FlowID=@p0", id), "fj1.txt")));
        var mine = a.Get("Flow/myflow.aspx").Text;
        Assert.Contains("流程甲1", mine);
        Assert.Contains("紧急", mine);
        Assert.Contains("flowauthor.aspx?flowid=" + id, h.Get("Flow/authoring.aspx").Html);
        var p = Author(h, id);
        Assert.Contains("流程甲1正文", p.Text);
        Assert.Contains("fj1.txt", p.Text);
        // The handling page must not expose the server's web root path.
        Assert.DoesNotContain(site.Web, p.Html);
        // Opens the countersign panel, fills its employee list by branch, then adds fl1c as a
        // countersigner.
        p = h.Post(p, button: "btnAddHq");
        p = h.Post(p, new() { ["lstBranchHq"] = "03" }, target: "lstBranchHq");
        p = h.Post(p, new() { ["lstEmployeeHq"] = "fl1c", ["hqType"] = "RadioQzHq" }, button: "btnHqAdd");
        p = h.Post(p, new() { ["lstEmployee"] = "fl1d", ["txtAuthor"] = "同意甲1", ["txtNote"] = "转下一步" }, button: "btnGo");
        Assert.Contains("提交成功！", p.Alerts);
        Assert.Contains("流程甲1", h.Get("Flow/authored.aspx").Text);
        // d's page shows the countersign as unfinished until c signs; afterwards it shows "已完成".
        Assert.Contains("未完成", d.Get($"Flow/flowauthor.aspx?flowid={id}").Text);
        Assert.DoesNotContain("流程甲1", c.Get("Flow/HqedList.aspx").Text);
        var list = c.Get("Flow/FlowHqList.aspx");
        // Opening the row's LinkButton1 leads to the countersign detail page for this flow.
        p = c.Post(list, target: Link(list, "流程甲1", "LinkButton1"));
        Assert.Contains("huiqianDetail.aspx?hqid=", p.Url);
        Assert.Contains("流程甲1正文", p.Text);
        Assert.Contains("会签成功！", c.Post(p, new() { ["txtHqTitle"] = "会签甲1", ["txtHqContent"] = "会签意见甲1" }, button: "btnSave").Alerts);
        Assert.DoesNotContain("流程甲1", c.Get("Flow/FlowHqList.aspx").Text);
        Assert.Contains("流程甲1", c.Get("Flow/HqedList.aspx").Text);
        p = d.Get($"Flow/flowauthor.aspx?flowid={id}");
        Assert.Contains("已完成", p.Text);
        // Ticking chkIsEnd ends the flow instead of forwarding it.
        p = d.Post(p, new() { ["chkIsEnd"] = "on", ["txtAuthor"] = "完成甲1", ["txtNote"] = "结束" }, button: "btnGo");
        Assert.Contains("提交成功！", p.Alerts);
        var details = a.Get($"Flow/flowdetails.aspx?flowid={id}").Text;
        foreach (var s in new[] { "同意甲1", "会签意见甲1", "完成甲1" }) Assert.Contains(s, details);
        var my = a.Get("Flow/myflow.aspx");
        Assert.Contains("已结束", my.Text);
        // A finished flow cannot be deleted by its owner.
        Assert.Contains("不能删除已经完成的工作流！", a.Post(my, target: Link(my, "流程甲1", "LinkButton2")).Alerts);
    }

    [Fact]
    public void HandlerSendsTheFlowBackWithAReason()
    {
        var a = As("fl2a"); var h = As("fl2b"); var d = As("fl2d");
        long id = Start(a, "流程乙2", "fl2b");
        // h forwards straight to d without a countersigner, so d's page shows "无会签".
        Assert.Contains("提交成功！", h.Post(Author(h, id), new() { ["lstEmployee"] = "fl2d", ["txtAuthor"] = "同意乙2", ["txtNote"] = "转" }, button: "btnGo").Alerts);
        var p = d.Get($"Flow/flowauthor.aspx?flowid={id}");
        Assert.Contains("无会签", p.Text);
        // btnBack returns the flow to h with a reason. h sees it as sent back with that reason,
        // and it leaves d's list.
        Assert.Contains("驳回成功！", d.Post(p, new() { ["txtAuthor"] = "不同意", ["txtNote"] = "缺材料乙2" }, button: "btnBack").Alerts);
        Assert.Contains("被驳回", h.Get("Flow/authoring.aspx").Text);
        Assert.Contains("缺材料乙2", h.Get($"Flow/flowauthor.aspx?flowid={id}").Text);
        Assert.DoesNotContain("流程乙2", d.Get("Flow/authoring.aspx").Text);
    }

    [Fact]
    public void OwnerDeletesAnUnfinishedFlowWithItsFiles()
    {
        var a = As("fl3a"); As("fl3b");
        long id = Start(a, "流程丙3", "fl3b", "fj3.txt");
        // The folder path is read before deletion, because deleting removes the FlowDoc row.
        string dir = Path.Combine(site.Web, "upfiles/flowFiles/fl3a", (string)site.Scalar("select Attachment from FlowDoc where FlowID=@p0", id));
        var my = a.Get("Flow/myflow.aspx");
        Assert.Contains("删除完成！", a.Post(my, target: Link(my, "流程丙3", "LinkButton2")).Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from FlowDoc where FlowID=@p0", id));
        // Directory.GetFiles throws when the folder is missing, so this also requires the folder
        // itself to remain, only emptied.
        Assert.Empty(Directory.GetFiles(dir));
    }

    [Fact]
    public void MonitorSeesAnyFlowWithItsFilesAndReassignsTheStep()
    {
        var a = As("fl4a"); As("fl4b"); As("fl4c");
        long id = Start(a, "流程丁4", "fl4b", "fj4.txt");
        var m = As("fl4m", "moflow");
        // The "moflow" right adds the monitor entry to the menu.
        Assert.Contains("moflow.aspx", m.Get("Flow/FlowMnu.aspx").Html);
        Assert.Contains("moflowdetails.aspx?flowid=" + id, m.Get("Flow/moflow.aspx").Html);
        var p = m.Get($"Flow/moflowdetails.aspx?flowid={id}");
        Assert.Contains("fj4.txt", p.Text);
        p = m.Post(p, new() { ["lstBranch"] = "03" }, target: "lstBranch");
        // btnReset reassigns the current step to fl4c, and the only FlowStep row then names fl4c.
        Assert.Contains("更新成功！", m.Post(p, new() { ["lstEmployee"] = "fl4c" }, button: "btnReset").Alerts);
        Assert.Equal("fl4c", site.Scalar("select username from FlowStep where FlowID=@p0", id));
        // Marks the flow ended directly, so the next reassignment must be refused.
        site.Exec("update FlowDoc set isend='1' where FlowID=@p0", id);
        Assert.Contains("对不起，已经结束的工作流无法重新指派！", m.Post(p, new() { ["lstEmployee"] = "fl4b" }, button: "btnReset").Alerts);
        // A user without the right gets neither the menu entry nor the pages, which redirect to
        // remind. The countersigned-list entry stays in the menu.
        var plain = As("fl4p");
        Assert.DoesNotContain("moflow.aspx", plain.Get("Flow/FlowMnu.aspx").Html);
        Assert.Contains("HqedList.aspx", plain.Get("Flow/FlowMnu.aspx").Html);
        Assert.EndsWith("/Info/remind.aspx?action=1", plain.Get("Flow/moflow.aspx").Url);
        Assert.EndsWith("/Info/remind.aspx?action=1", plain.Get($"Flow/moflowdetails.aspx?flowid={id}").Url);
    }

    [Fact]
    public void MissingTitleOrHandlerIsRefused()
    {
        var a = As("fl5a"); var h = As("fl5b");
        var p = a.Post(a.Get("Flow/newflow.aspx"), new() { ["lstBranch"] = "03" }, target: "lstBranch");
        // Empty title with a handler is refused.
        Assert.Contains("标题和下一流转人员都需填写！", a.Post(p, new() { ["txtTitle"] = "", ["lstEmployee"] = "fl5b" }, button: "btnSubmit").Alerts);
        // After switching the branch no handler is posted, which is refused with the same message.
        p = a.Post(p, new() { ["lstBranch"] = "0201" }, target: "lstBranch");
        Assert.Contains("标题和下一流转人员都需填写！", a.Post(p, new() { ["txtTitle"] = "流程戊5" }, button: "btnSubmit").Alerts);
        long id = Start(a, "流程戊5", "fl5b");
        p = Author(h, id);
        // Forwarding without approval title and opinion is refused before the handler is checked.
        Assert.Contains("审批标题和审批意见都需填写！", h.Post(p, new() { ["lstEmployee"] = "fl5a" }, button: "btnGo").Alerts);
        p = h.Post(p, new() { ["lstBranch"] = "0201" }, target: "lstBranch");
        Assert.Contains("请选择下一流转人员！", h.Post(p, new() { ["txtAuthor"] = "t", ["txtNote"] = "n" }, button: "btnGo").Alerts);
        // None of the refused attempts may add a step beyond the starting one.
        Assert.Equal(1L, site.Scalar("select count(*) from FlowStep where FlowID=@p0", id));
    }

    [Fact]
    public void PostsWithoutASessionChangeNothing()
    {
        // The anonymous browser replays pages fetched by logged-in users. Each post must be
        // answered with the login alert and change nothing.
        var a = As("fl6a"); var h = As("fl6b"); As("fl6c"); var m = As("fl6m", "moflow");
        long id = Start(a, "流程己6", "fl6b");
        var anon = site.Browser();
        var p = anon.Post(Author(h, id), new() { ["lstEmployee"] = "fl6c", ["txtAuthor"] = "同意己6", ["txtNote"] = "转" }, button: "btnGo");
        Assert.Contains("请先登录!", p.Alerts);
        p = m.Post(m.Get($"Flow/moflowdetails.aspx?flowid={id}"), new() { ["lstBranch"] = "03" }, target: "lstBranch");
        Assert.Contains("请先登录!", anon.Post(p, new() { ["lstEmployee"] = "fl6c" }, button: "btnReset").Alerts);
        // The step list still holds only the first handler.
        Assert.Equal("fl6b", site.Scalar("select group_concat(username) from FlowStep where FlowID=@p0", id));
        p = a.Post(a.Get("Flow/newflow.aspx"), new() { ["lstBranch"] = "03" }, target: "lstBranch");
        Assert.Contains("请先登录!", anon.Post(p, new() { ["txtTitle"] = "流程己6b", ["lstEmployee"] = "fl6b" }, button: "btnSubmit").Alerts);
        // hqid=0 only supplies a page to post; the post must still be refused for lack of a
        // session.
        p = h.Get("Flow/huiqianDetail.aspx?hqid=0&sr=x");
        Assert.Contains("请先登录!", anon.Post(p, new() { ["txtHqTitle"] = "t", ["txtHqContent"] = "c" }, button: "btnSave").Alerts);
        Assert.Contains("请先登录!", anon.Get("Flow/HqedList.aspx").Alerts);
        // The anonymous submit must not create the flow.
        Assert.Equal(0L, site.Scalar("select count(*) from FlowDoc where Title='流程己6b'"));
    }

    [Fact]
    public void OnlyTheHandlerActsAndOnlyTheFlowsPeopleSeeIt()
    {
        var a = As("fl7a"); var h = As("fl7b"); var x = As("fl7x");
        long id = Start(a, "流程庚7", "fl7b");
        // x is logged in but is neither the starter nor the handler.
        var p = Author(x, id);
        // Forwarding and sending back are both redirected to remind, and the step count stays at 1
        // each time.
        Assert.EndsWith("/Info/remind.aspx?action=1", x.Post(p, new() { ["lstEmployee"] = "fl7x", ["txtAuthor"] = "同意", ["txtNote"] = "转" }, button: "btnGo").Url);
        Assert.Equal(1L, site.Scalar("select count(*) from FlowStep where FlowID=@p0", id));
        Assert.EndsWith("/Info/remind.aspx?action=1", x.Post(p, new() { ["txtAuthor"] = "不同意", ["txtNote"] = "退" }, button: "btnBack").Url);
        Assert.Equal(1L, site.Scalar("select count(*) from FlowStep where FlowID=@p0", id));
        // Details are hidden from x but shown to the handler.
        Assert.EndsWith("/Info/remind.aspx?action=1", x.Get($"Flow/flowdetails.aspx?flowid={id}").Url);
        Assert.Contains("流程庚7正文", h.Get($"Flow/flowdetails.aspx?flowid={id}").Text);
    }

    [Fact]
    public void StoredApprovalTextIsShownAsText()
    {
        var a = As("fl8a"); var h = As("fl8b"); var m = As("fl8m", "moflow");
        long id = Start(a, "流程辛8", "fl8b");
        // Markup is stored in every free-text column shown on the three pages. hqStepRelation
        // 'hq8' ties the steps to the countersign row inserted below.
        site.Exec("update FlowStep set result='<b>x</b>', content='<b>x</b>', status='1', hqStepRelation='hq8' where FlowID=@p0", id);
        site.Exec("insert into FlowStep (FlowID, FlowTitle, username, name, branch, status, hqStepRelation, hqType) values (@p0, '流程辛8', 'fl8b', '姓名fl8b', '技术部', '2', 'hq8', '0')", id);
        site.Exec("insert into flowHq (stepRelation, userName, branch, hqTitle, hqContent) values ('hq8', 'fl8a', '技术部', '<b>x</b>', '<b>x</b>')");
        site.Exec("update FlowDoc set backReason='<b>x</b>' where FlowID=@p0", id);
        // Each page must show the stored text HTML-encoded, never as live markup.
        foreach (var p in new[] { h.Get($"Flow/flowauthor.aspx?flowid={id}"), a.Get($"Flow/flowdetails.aspx?flowid={id}"), m.Get($"Flow/moflowdetails.aspx?flowid={id}") })
        {
            Assert.DoesNotContain("<b>x</b>", p.Html);
            Assert.Contains("&lt;b&gt;x&lt;/b&gt;", p.Html);
        }
    }
}

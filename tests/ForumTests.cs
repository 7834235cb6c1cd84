/*
 * Drives the forum pages end to end through a Browser on the shared Site fixture, then checks both
 * what the pages show and what the database holds. Helpers seed catalogs and boards straight into
 * the database, build the fields an image-button click sends, pick a grid row's postback command
 * out of the HTML, and replay the client script of a cross-page button. Tests usually open
 * BBSListView with a secId before topic pages, since later requests without a secId, such as
 * BBSListView or BBSAddTopic, act on the board opened before. Names carry a number suffix so rows
 * from different tests in the shared database stay apart.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// Every class in the "site" collection shares one Site instance, and xUnit does not run them in
/// parallel with each other.
/// </summary>
[Collection("site")]
public class ForumTests
{
    readonly Site site;
    public ForumTests(Site s) { site = s; }

    /// <summary>
    /// The admin account signs in with its fixed password. Any other name is first created with
    /// AddUser and then signs in with 123, the password these tests use for the users they add.
    /// </summary>
    Browser As(string user)
    {
        var b = site.Browser();
        if (user == "admin") b.Login("admin", "admin");
        else { site.AddUser(user); b.Login(user, "123"); }
        return b;
    }

    long Cat(string name)
    {
        // Seeds a catalog directly, bypassing the pages. The new id is read back as max(id), which
        // holds as long as nothing else inserts into bbsCatalog between the two statements.
        site.Exec("insert into bbsCatalog (name, depict) values (@p0, '')", name);
        return (long)site.Scalar("select max(id) from bbsCatalog");
    }

    long Sec(string name, long cat)
    {
        // Seeds a board under catalog cat the same way, reading its id back as max(id).
        site.Exec("insert into bbsSection (name, depict, cataId) values (@p0, '', @p1)", name, cat);
        return (long)site.Scalar("select max(id) from bbsSection");
    }

    /// <summary>Form fields plus a click on image button <paramref name="name"/>.</summary>
    static Dictionary<string, string> Img(string name, Dictionary<string, string> f = null)
    {
        // f is filled in place, so a caller's dictionary gets the two click fields added and is
        // also returned.
        f ??= new();
        // Web Forms recognises an image-button click by the name.x and name.y coordinate fields.
        // Their values do not matter, so 1,1 is sent.
        f[name + ".x"] = "1"; f[name + ".y"] = "1";
        return f;
    }

    /// <summary>The grid command (e.g. Edit$2) of the row showing <paramref name="text"/>.</summary>
    static string Row(Page p, string text, string cmd) =>
        Regex.Match(p.Html, "<tr[^>]*>(?:(?!</tr>).)*?" + Regex.Escape(text) + "(?:(?!</tr>).)*?(" + cmd + @"\$\d+)", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>Clicks the control whose PostBackUrl is <paramref name="url"/>: the form goes to that page, as the page's script sends it.</summary>
    static Page Cross(Browser b, Page p, string url)
    {
        // Decodes the page so the script's arguments read as plain quotes. It then takes the event
        // target from the WebForm_DoPostback call whose third argument is url; the empty middle
        // argument is the event argument.
        string target = Regex.Match(WebUtility.HtmlDecode(p.Html), "WebForm_DoPostback\\(\"([^\"]+)\",\"\",\"" + Regex.Escape(url) + "\"").Groups[1].Value;
        // An empty target means no control on the page posts to url, so the test fails here
        // instead of posting to the wrong page.
        Assert.NotEqual("", target);
        // Only the form action is rewritten to url, as the page's script does before submitting.
        // Everything else is kept, so the same fields and view state are posted.
        var to = new Page(p.Url, p.Status, Regex.Replace(p.Html, "(<form[^>]*action=\")[^\"]*", "${1}" + url), p.Bytes, p.ContentType);
        return b.Post(to, target: target);
    }

    /// <summary>
    /// Walks a catalog through the add button, its grid row's Edit command and its Delete command,
    /// checking each alert and that the list follows.
    /// </summary>
    [Fact]
    public void CatalogIsAddedEditedAndDeleted()
    {
        var b = As("admin");
        // ImageButton1 on the list opens the add form; imbSave on that form stores the name and
        // description.
        var p = b.Post(b.Get("Communicate/BBSCatList.aspx"), Img("ImageButton1"));
        p = b.Post(p, Img("imbSave", new() { ["txtName"] = "类甲10", ["txtDepict"] = "说明10" }));
        Assert.Contains("添加成功！", p.Alerts);
        // The list is fetched again rather than trusting the post's response, so the check reads
        // what was stored.
        var list = b.Get("Communicate/BBSCatList.aspx");
        Assert.Contains("说明10", list.Text);
        // Row returns the Edit$n command of the row holding the name. Posting it as GridView1's
        // event argument opens the edit form filled with the current name.
        p = b.Post(list, target: "GridView1", argument: Row(list, "类甲10", "Edit"));
        Assert.Contains("类甲10", p.Html);
        Assert.Contains("修改成功！", b.Post(p, Img("imbSave", new() { ["txtName"] = "类乙10" })).Alerts);
        list = b.Get("Communicate/BBSCatList.aspx");
        // Only the name changes, and the old name must be gone from the whole list.
        Assert.DoesNotContain("类甲10", list.Text);
        p = b.Post(list, target: "GridView1", argument: Row(list, "类乙10", "Delete"));
        Assert.Contains("删除成功！", p.Alerts);
        // The delete response is itself the refreshed list.
        Assert.DoesNotContain("类乙10", p.Text);
    }

    [Fact]
    public void BoardIsAddedFilteredGivenAModeratorEditedAndDeleted()
    {
        // Two catalogs: c receives the board, and other only shows that the catalog filter hides
        // it.
        long c = Cat("类丙10"), other = Cat("类丁10");
        site.AddUser("bbsm10");
        site.AddUser("bbsn10");
        var b = As("admin");
        var p = b.Post(b.Get("Communicate/BBSSecList.aspx"), Img("ImageButton1"));
        // Choosing the catalog posts the drop-down back as the event target, as its automatic
        // postback would, before the save.
        p = b.Post(p, new() { ["DropDownList1"] = c.ToString() }, target: "DropDownList1");
        p = b.Post(p, Img("imbSave", new() { ["txtName"] = "版甲10", ["txtDepict"] = "说明10" }));
        Assert.Contains("添加成功！", p.Alerts);
        // The board's id is looked up by name and catalog so the final check can count the row
        // itself after the rename.
        long s = (long)site.Scalar("select id from bbsSection where name='版甲10' and cataId=@p0", c);
        var list = b.Get("Communicate/BBSSecList.aspx");
        Assert.DoesNotContain("版甲10", b.Post(list, new() { ["DropDownList1"] = other.ToString() }, target: "DropDownList1").Text);
        // The moderator page is opened through the list's cross-page button for this board, not by
        // URL.
        p = Cross(b, list, "BBSSecAddMst.aspx?secId=" + s);
        Assert.Contains("版甲10", p.Text);
        // Moderators are given as names of the form 姓名 plus the user name, separated by
        // semicolons. The index then lists them each followed by a semicolon, e.g.
        // 姓名bbsm10;姓名bbsn10;.
        Assert.Contains("保存成功", b.Post(p, Img("ImageButton1", new() { ["txtOtherMan"] = "姓名bbsm10;姓名bbsn10" })).Alerts);
        Assert.Matches("(?s)版甲10.*姓名bbsm10;姓名bbsn10;", b.Get("Communicate/BBSIndex.aspx").Text);
        list = b.Get("Communicate/BBSSecList.aspx");
        p = b.Post(list, target: "GridView1", argument: Row(list, "版甲10", "Edit"));
        Assert.Contains("修改成功！", b.Post(p, Img("imbSave", new() { ["txtName"] = "版乙10" })).Alerts);
        list = b.Get("Communicate/BBSSecList.aspx");
        p = b.Post(list, target: "GridView1", argument: Row(list, "版乙10", "Delete"));
        Assert.Contains("删除成功！", p.Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from bbsSection where id=@p0", s));
    }

    /// <summary>
    /// A board moderator reaches the board from the index, posts a topic and a reply, then deletes
    /// both, and the board's topic count returns to zero.
    /// </summary>
    [Fact]
    public void ModeratorPostsFromIndexThenRepliesAndDeletesReplyAndTopic()
    {
        long s = Sec("版丙10", Cat("类戊10"));
        var u = As("bbsu10");
        // Makes the new user a moderator of the board directly in bbsSecMaster, keyed by the
        // user's Employee id.
        site.Exec("insert into bbsSecMaster (userId, secId) select Employeeid, @p0 from Employee where username='bbsu10'", s);
        Assert.Contains("BBSIndex.aspx", u.Get("Communicate/left.aspx").Html);
        var idx = u.Get("Communicate/BBSIndex.aspx");
        // Index rows read the catalog, then the board, then the moderator's name followed by a
        // semicolon.
        Assert.Matches("(?s)类戊10.*版丙10.*姓名bbsu10;", idx.Text);
        var p = Cross(u, idx, "BBSListView.aspx?secId=" + s);
        Assert.Contains("当前版块『版丙10』", p.Text);
        p = u.Post(p, Img("imbAddTop"));
        // Submit1 is a plain button, so it goes in the button argument. The body carries an
        // apostrophe and markup to check that both reach the page unchanged.
        p = u.Post(p, new() { ["txTitle"] = "题10", ["WebEditor1"] = "it's <b>主体10</b>" }, button: "Submit1");
        Assert.Contains("保存成功", p.Alerts);
        long t = (long)site.Scalar("select id from bbsTopic where title='题10'");
        // BBSListView without a secId shows the board opened above, and the fresh topic's counts
        // read 0/0.
        Assert.Contains("0/0", u.Get("Communicate/BBSListView.aspx").Text);
        var v = u.Get("Communicate/TopicView.aspx?topId=" + t);
        // The topic body is rendered as markup, not encoded.
        Assert.Contains("it's <b>主体10</b>", v.Html);
        v = u.Post(v, new() { ["txTitle"] = "回10", ["WebEditor1"] = "回复'体10" }, button: "Submit1");
        Assert.Contains("回复'体10</span>", v.Html);
        Assert.Contains("保存成功", v.Alerts);
        // The topic body appears once, so the page does not repeat it after a reply is saved.
        Assert.Single(Regex.Matches(v.Text, "主体10"));
        // After one reply and the one view above, the topic row reads 1/1 and names the author.
        Assert.Matches("(?s)题10.*1/1.*姓名bbsu10", u.Get("Communicate/BBSListView.aspx").Text);
        v = u.Get("Communicate/TopicView.aspx?topId=" + t);
        // The reply's delete button sits in GridView2 under a generated ctl number, so its
        // UniqueID is taken from the HTML and posted as the target.
        v = u.Post(v, target: Regex.Match(v.Html, @"GridView2\$ctl\d+\$btnDelReply").Value);
        Assert.Contains("删除成功！", v.Alerts);
        Assert.DoesNotContain("回复'体10", v.Text);
        Assert.Contains("删除成功！", u.Post(v, target: "btnDelTopic").Alerts);
        Assert.Equal(0L, site.Scalar("select count(*) from bbsTopic where id=@p0", t));
        // Deleting the topic also brings the board's topicCount back to 0.
        Assert.Equal(0L, site.Scalar("select topicCount from bbsSection where id=@p0", s));
    }

    [Fact]
    public void IndexCountsABoardsTopicsAndClicks()
    {
        long s = Sec("版己10", Cat("类己10"));
        var u = As("bbsc10");
        // The topic list is reached through the index's cross-page button for the board.
        var list = Cross(u, u.Get("Communicate/BBSIndex.aspx"), "BBSListView.aspx?secId=" + s);
        // Both topics are posted from the same list page, each through the add button and then
        // Submit1.
        foreach (var title in new[] { "计甲10", "计乙10" })
            Assert.Contains("保存成功", u.Post(u.Post(list, Img("imbAddTop")), new() { ["txTitle"] = title, ["WebEditor1"] = "体" }, button: "Submit1").Alerts);
        // Opening one topic once adds one click.
        u.Get("Communicate/TopicView.aspx?topId=" + site.Scalar("select id from bbsTopic where title='计甲10'"));
        // The board's index row shows 2 topics and then 1 click in adjacent cells. The lazy match
        // stops at the first such pair after the board name.
        Assert.Matches(@"(?s)版己10.*?<td>2</td>\s*<td>1</td>", u.Get("Communicate/BBSIndex.aspx").Html);
    }

    [Fact]
    public void AdminEditsAndDeletesTopicFromBoardListWherePinnedTopicIsFlagged()
    {
        long s = Sec("版己10", Cat("类己10"));
        // flag 1 marks the topic as pinned, while the next row's flag 0 marks a normal one.
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime, flag) values (1, @p0, '置顶10', 'c', '2026-01-01 00:00:00.000', 1)", s);
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime, flag) values (1, @p0, '普通10', 'c', '2026-01-01 00:00:00.000', 0)", s);
        var b = As("admin");
        var list = b.Get("Communicate/BBSListView.aspx?secId=" + s);
        // Whitespace is collapsed so one pattern spans the rows. The pinned topic gets topicup.gif
        // and comes before the normal topic with topic.gif.
        Assert.Matches("topicup.gif.*置顶10.*topic.gif.*普通10", Regex.Replace(list.Html, @"\s+", " "));
        var p = b.Post(list, target: "GridView1", argument: Row(list, "普通10", "Edit"));
        // The topic edit form saves through Button1, a plain button.
        p = b.Post(p, new() { ["txTitle"] = "改10" }, button: "Button1");
        Assert.Contains("修改成功", p.Alerts);
        list = b.Get("Communicate/BBSListView.aspx");
        Assert.Contains("改10", list.Text);
        list = b.Post(list, target: "GridView1", argument: Row(list, "改10", "Delete"));
        Assert.DoesNotContain("改10", list.Text);
        Assert.Contains("置顶10", list.Text);
        // imbBack leads from the board list back to the forum index.
        Assert.EndsWith("BBSIndex.aspx", b.Post(list, Img("imbBack")).Url);
    }

    [Fact]
    public void FormsRefuseEmptyFieldsAndTakenNames()
    {
        long c = Cat("类庚10");
        long s = Sec("版庚10", c);
        var b = As("admin");
        var p = b.Get("Communicate/BBSCatMangr.aspx");
        // A name of only a space is refused as empty. These refusals appear in the page text, not
        // as alerts.
        Assert.Contains("类名不能为空！", b.Post(p, Img("imbSave", new() { ["txtName"] = " " })).Text);
        Assert.Contains("已存在同名的类别，请重新指定名称！", b.Post(p, Img("imbSave", new() { ["txtName"] = "类庚10" })).Text);
        p = b.Get("Communicate/BBSSecMangr.aspx");
        // Saving a board before a catalog is chosen is refused.
        Assert.Contains("请选择类别！", b.Post(p, Img("imbSave", new() { ["txtName"] = "版辛10" })).Text);
        p = b.Post(p, new() { ["DropDownList1"] = c.ToString() }, target: "DropDownList1");
        // The same name is refused within the catalog that already holds 版庚10.
        Assert.Contains("已存在同名的版块，请重新指定名称！", b.Post(p, Img("imbSave", new() { ["txtName"] = "版庚10" })).Text);
        // Opening the board list first sets the board that a new topic goes to.
        b.Get("Communicate/BBSListView.aspx?secId=" + s);
        p = b.Get("Communicate/BBSAddTopic.aspx");
        // A topic with a title but no body is refused.
        Assert.Contains("请填写完整信息!", b.Post(p, new() { ["txTitle"] = "题庚10" }, button: "Submit1").Text);
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime) values (1, @p0, '题辛10', 'c', '2026-01-01 00:00:00.000')", s);
        p = b.Get("Communicate/TopicView.aspx?topId=" + site.Scalar("select max(id) from bbsTopic"));
        // A reply with a body but no title is refused as well.
        Assert.Contains("请填写完整信息!", b.Post(p, new() { ["WebEditor1"] = "体10" }, button: "Submit1").Text);
        // Neither refused post left a row behind.
        Assert.Equal(0L, site.Scalar("select count(*) from bbsTopic where title='题庚10'"));
        Assert.Equal(0L, site.Scalar("select count(*) from bbsReply where content='体10'"));
    }

    [Fact]
    public void DeleteLinksShowForAdminEvenOnABoardWithoutModeratorNotForOthersWhoLackTheAdminPages()
    {
        long s = Sec("版壬10", Cat("类壬10"));
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime) values (1, @p0, '题壬10', 'c', '2026-01-01 00:00:00.000')", s);
        long t = (long)site.Scalar("select max(id) from bbsTopic");
        var n = As("bbsn10");
        // The admin sees the topic's delete link even though the board has no moderator; an
        // ordinary user does not.
        foreach (var (b, shown) in new[] { (As("admin"), true), (n, false) })
        {
            b.Get("Communicate/BBSListView.aspx?secId=" + s);
            Assert.Equal(shown, b.Get("Communicate/TopicView.aspx?topId=" + t).Text.Contains("删除主题"));
        }
        // An ordinary user asking for the catalog admin page lands on remind.aspx.
        Assert.Contains("remind.aspx", n.Get("Communicate/BBSCatList.aspx").Url);
    }

    [Fact]
    public void FormsPostedWithoutASessionChangeNothing()
    {
        long c = Cat("类癸11"), s = Sec("版癸11", c);
        site.AddUser("bbsm11");
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime) values (1, @p0, '题癸11', 'c', '2026-01-01 00:00:00.000')", s);
        long t = (long)site.Scalar("select max(id) from bbsTopic");
        var b = As("admin");
        // f never logs in. It posts forms fetched by the admin browser b, view state included.
        var f = site.Browser();
        f.Post(b.Get("Communicate/BBSCatMangr.aspx"), Img("imbSave", new() { ["txtName"] = "类无11" }));
        var mst = b.Get("Communicate/BBSSecAddMst.aspx?secId=" + s);
        f.Get("Communicate/BBSSecAddMst.aspx?secId=" + s);
        f.Post(mst, Img("ImageButton1", new() { ["txtOtherMan"] = "姓名bbsm11" }));
        b.Get("Communicate/BBSListView.aspx?secId=" + s);
        // The admin opens the board first so the topic page it fetches belongs to that board; f
        // then posts its delete-topic button.
        f.Post(b.Get("Communicate/TopicView.aspx?topId=" + t), target: "btnDelTopic");
        var list = b.Get("Communicate/BBSCatList.aspx");
        f.Post(list, target: "GridView1", argument: Row(list, "类癸11", "Delete"));
        list = b.Get("Communicate/BBSSecList.aspx");
        f.Post(list, target: "GridView1", argument: Row(list, "版癸11", "Delete"));
        // None of the anonymous posts changed anything: there is no new catalog and no moderator,
        // and the topic, catalog and board all remain.
        Assert.Equal(0L, site.Scalar("select count(*) from bbsCatalog where name='类无11'"));
        Assert.Equal(0L, site.Scalar("select count(*) from bbsSecMaster where secId=@p0", s));
        Assert.Equal(1L, site.Scalar("select count(*) from bbsTopic where id=@p0", t));
        Assert.Equal(1L, site.Scalar("select count(*) from bbsCatalog where id=@p0", c));
        Assert.Equal(1L, site.Scalar("select count(*) from bbsSection where id=@p0", s));
    }

    [Fact]
    public void TopicAndReplyTitlesShowAsText()
    {
        long s = Sec("版子12", Cat("类子12"));
        var u = As("bbst12");
        var list = Cross(u, u.Get("Communicate/BBSIndex.aspx"), "BBSListView.aspx?secId=" + s);
        // The title holds markup so the checks can tell encoded output from raw output.
        Assert.Contains("保存成功", u.Post(u.Post(list, Img("imbAddTop")), new() { ["txTitle"] = "<b>题12</b>", ["WebEditor1"] = "体" }, button: "Submit1").Alerts);
        var v = u.Get("Communicate/TopicView.aspx?topId=" + site.Scalar("select id from bbsTopic where title='<b>题12</b>'"));
        v = u.Post(v, new() { ["txTitle"] = "<b>回12</b>", ["WebEditor1"] = "回体12" }, button: "Submit1");
        // On the topic, list and index pages, the raw tag is absent from the HTML yet present in
        // the decoded text, so the title is encoded rather than rendered.
        foreach (var p in new[] { v, u.Get("Communicate/BBSListView.aspx"), u.Get("Communicate/BBSIndex.aspx") })
        {
            Assert.DoesNotContain("<b>题12</b>", p.Html);
            Assert.Contains("<b>题12</b>", p.Text);
        }
        Assert.DoesNotContain("<b>回12</b>", v.Html);
        Assert.Contains("<b>回12</b>", v.Text);
    }

    [Fact]
    public void ModeratorKeepsReplyDeleteLinksAfterPostingTheFirstReplyAndSeesItSaved()
    {
        long s = Sec("版丑13", Cat("类丑13"));
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime) values (1, @p0, '题丑13', 'c', '2026-01-01 00:00:00.000')", s);
        long t = (long)site.Scalar("select max(id) from bbsTopic");
        var u = As("bbsu13");
        site.Exec("insert into bbsSecMaster (userId, secId) select Employeeid, @p0 from Employee where username='bbsu13'", s);
        // bbsReply is emptied and its SQLite autoincrement counter reset, so the reply posted
        // below gets id 1, the case this test covers.
        site.Exec("delete from bbsReply");
        site.Exec("delete from sqlite_sequence where name='bbsReply'");
        u.Get("Communicate/BBSListView.aspx?secId=" + s);
        var v = u.Post(u.Get("Communicate/TopicView.aspx?topId=" + t), new() { ["txTitle"] = "回丑13", ["WebEditor1"] = "体丑13" }, button: "Submit1");
        // The reply posted right after the reset is stored with id 1.
        Assert.Equal(1L, site.Scalar("select max(id) from bbsReply"));
        Assert.Contains("保存成功", v.Alerts);
        // The moderator's reply delete buttons are still on the page the post returns.
        Assert.Matches(@"GridView2\$ctl\d+\$btnDelReply", v.Html);
    }

    [Fact]
    public void ModeratorsAreSavedOnceEachUnknownNamesSkippedAndTheFirstIdCountsAsSaved()
    {
        long s = Sec("版寅14", Cat("类寅14"));
        site.AddUser("bbsm14");
        site.AddUser("bbsn14");
        // bbsSecMaster is emptied and its counter reset, so the first moderator row saved gets id
        // 1.
        site.Exec("delete from bbsSecMaster");
        site.Exec("delete from sqlite_sequence where name='bbsSecMaster'");
        var b = As("admin");
        var p = b.Get("Communicate/BBSSecAddMst.aspx?secId=" + s);
        // The input repeats an unknown name and mixes in two real ones.
        // 无名14;姓名bbsm14;无名14;姓名bbsn14 yields two rows, one for each known user, and the page still
        // reports success.
        Assert.Contains("保存成功", b.Post(p, Img("ImageButton1", new() { ["txtOtherMan"] = "无名14;姓名bbsm14;无名14;姓名bbsn14" })).Alerts);
        Assert.Equal(2L, site.Scalar("select count(*) from bbsSecMaster where secId=@p0", s));
        // The join to Employee shows that both rows point at real, different users.
        Assert.Equal(2L, site.Scalar("select count(distinct userId) from bbsSecMaster m join Employee e on e.Employeeid=m.userId where secId=@p0", s));
    }

    [Fact]
    public void OnlyTheAuthorOrAForumAdminEditsATopic()
    {
        long s = Sec("版卯15", Cat("类卯15"));
        var a = As("bbsa15");
        var o = As("bbso15");
        // The topic's author is bbsa15, set through that user's Employee id.
        site.Exec("insert into bbsTopic (userId, secId, title, content, sendTime) select Employeeid, @p0, '题卯15', 'c', '2026-01-01 00:00:00.000' from Employee where username='bbsa15'", s);
        long t = (long)site.Scalar("select max(id) from bbsTopic");
        // Both users open the board so topic pages act within it.
        foreach (var x in new[] { a, o }) x.Get("Communicate/BBSListView.aspx?secId=" + s);
        var p = a.Get("Communicate/BBSAddTopic.aspx?topId=" + t);
        // The other user asking for the edit page is sent to remind.aspx.
        Assert.Contains("remind.aspx", o.Get("Communicate/BBSAddTopic.aspx?topId=" + t).Url);
        // Posting the author's edit form from the other user's session leaves the title unchanged.
        o.Post(p, new() { ["txTitle"] = "他改15" }, button: "Button1");
        Assert.Equal("题卯15", site.Scalar("select title from bbsTopic where id=@p0", t));
        Assert.Contains("修改成功", a.Post(p, new() { ["txTitle"] = "自改15" }, button: "Button1").Alerts);
        Assert.Equal("自改15", site.Scalar("select title from bbsTopic where id=@p0", t));
    }
}

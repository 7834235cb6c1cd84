/*
 * Exercises the salary and other-query upload pages, the staff query pages, the attendance card
 * and suggestion pages, and the no-session guard on their posts. Uploads send the four-byte Sheet
 * through Browser.Post's multipart path, and results are checked both in the returned markup and
 * on disk under the upfiles folders Site creates in the copied web folder.
 */
using Xunit;

namespace OfficeSite.Tests;

[Collection("site")]
public class QueryTests
{
    readonly Site site;
    public QueryTests(Site s) { site = s; }

    /// <summary>
    /// Every upload sends these same bytes; only the name and presence of the stored file are
    /// checked, never its content.
    /// </summary>
    static readonly byte[] Sheet = { 0xD0, 0xCF, 0x11, 0xE0 };

    Browser Admin()
    {
        var b = site.Browser();
        b.Login("admin", "admin");
        return b;
    }

    [Fact]
    public void UpsalaryUploadsListsRefusesTheSameMonthAndDeletes()
    {
        var b = Admin();
        // Reused for the second upload so it aims at the same month; the stored name joins
        // listYear and listMonth, as the option asserted below shows.
        var month = new Dictionary<string, string> { ["listYear"] = "2027年", ["listMonth"] = "12月" };
        var p = b.Post(b.Get("query/upsalary.aspx"), month, button: "btnUp", files: new() { ["FileUpload"] = ("a.xls", Sheet) });
        Assert.Contains("上传成功!", p.Alerts);
        Assert.Contains("<option value=\"2027年12月.xls\"", p.Html);
        Assert.True(File.Exists(Path.Combine(site.Web, "upfiles/slrQuery/2027年12月.xls")));
        // A second file for the same month is refused whatever its own name.
        Assert.Contains("已经存在该月数据，请删除后上传", b.Post(p, month, button: "btnUp", files: new() { ["FileUpload"] = ("b.xls", Sheet) }).Alerts);
        // Deleting by the listed name must drop both the option and the file.
        p = b.Post(p, new() { ["listFilename"] = "2027年12月.xls" }, button: "btnDel");
        Assert.Contains("删除成功", p.Alerts);
        Assert.DoesNotContain("2027年12月.xls", p.Html);
        Assert.False(File.Exists(Path.Combine(site.Web, "upfiles/slrQuery/2027年12月.xls")));
    }

    [Fact]
    public void UpothersUploadsListsRefusesTheSameNameAndDeletes()
    {
        var b = Admin();
        // Other-query files keep their own base name, and the list value drops .xls.
        var p = b.Post(b.Get("query/upothers.aspx"), button: "btnUp", files: new() { ["FileUpload"] = ("qtbonus.xls", Sheet) });
        Assert.Contains("上传成功!", p.Alerts);
        Assert.Contains("<option value=\"qtbonus\"", p.Html);
        Assert.Contains("已经存在此查询数据，请删除后上传", b.Post(p, button: "btnUp", files: new() { ["FileUpload"] = ("qtbonus.xls", Sheet) }).Alerts);
        p = b.Post(p, new() { ["listFilename"] = "qtbonus" }, button: "btnDel");
        Assert.DoesNotContain("qtbonus", p.Html);
        Assert.False(File.Exists(Path.Combine(site.Web, "upfiles/othQuery/qtbonus.xls")));
    }

    [Fact]
    public void UploadsNeedTheirRights()
    {
        // qtnoright holds only the query right.
        site.AddUser("qtnoright", "query");
        var b = site.Browser();
        b.Login("qtnoright", "123");
        Assert.EndsWith("/Info/remind.aspx?action=1", b.Get("query/upsalary.aspx").Url);
        // upothers opens for this user instead of redirecting.
        Assert.EndsWith("/query/upothers.aspx", b.Get("query/upothers.aspx").Url);
    }

    // Jet OLE DB is a Windows component: on Mono the read fails and the page takes its no-data path.
    [Theory, InlineData("salary", "slrQuery", "btnQuery"), InlineData("others", "othQuery", "Button1")]
    public void QueryListsTheSheetsAndAnswersNoData(string page, string folder, string button)
    {
        // The sheet is placed straight on disk, bypassing the upload pages; the query page must
        // list it without extension.
        File.WriteAllBytes(Path.Combine(site.Web, "upfiles", folder, "qt2026年1月.xls"), Sheet);
        // One plain user per page, qtsalary or qtothers.
        site.AddUser("qt" + page);
        var b = site.Browser();
        b.Login("qt" + page, "123");
        var p = b.Get("query/" + page + ".aspx");
        Assert.Contains("<option value=\"qt2026年1月\"", p.Html);
        Assert.Contains("对不起没有您的数据！", b.Post(p, new() { ["listFilename"] = "qt2026年1月" }, button: button).Alerts);
    }

    [Fact]
    public void KqcardShowsItsForm()
    {
        var p = Admin().Get("kq/kqcard.aspx");
        // Only checks that the page renders a form with status 200.
        Assert.Equal(200, p.Status);
        Assert.Contains("<form", p.Html);
    }

    [Fact]
    public void SuggestionLandsInSuggestXml()
    {
        var b = site.Browser();
        // project.aspx is posted with no button; the answer lands at suggest.xml, which must hold
        // the content, and the file on disk must hold the sender.
        var p = b.Post(b.Get("project.aspx"), new() { ["Text_Sender"] = "qt张三", ["Text_Content"] = "qt多开会" });
        Assert.EndsWith("/suggest.xml", p.Url);
        Assert.Contains("qt多开会", p.Html);
        Assert.Contains("qt张三", File.ReadAllText(Path.Combine(site.Web, "suggest.xml")));
    }

    [Fact]
    public void PostsWithoutASessionChangeNothing()
    {
        string kept = Path.Combine(site.Web, "upfiles/slrQuery/2026年3月.xls");
        // A salary file placed on disk must survive the anonymous delete below.
        File.WriteAllBytes(kept, Sheet);
        var b = Admin();
        var anon = site.Browser();
        var p = b.Get("query/upsalary.aspx");
        Assert.Contains("请先登录!", anon.Post(p, new() { ["listFilename"] = "2026年3月.xls" }, button: "btnDel").Alerts);
        Assert.True(File.Exists(kept));
        // An anonymous upload for another month must not create its file.
        anon.Post(p, new() { ["listYear"] = "2026年", ["listMonth"] = "4月" }, button: "btnUp", files: new() { ["FileUpload"] = ("a.xls", Sheet) });
        Assert.False(File.Exists(Path.Combine(site.Web, "upfiles/slrQuery/2026年4月.xls")));
        // Both query pages must answer an anonymous post with the login alert.
        foreach (var (page, button) in new[] { ("salary", "btnQuery"), ("others", "Button1") })
            Assert.Contains("请先登录!", anon.Post(b.Get("query/" + page + ".aspx"), button: button).Alerts);
    }
}

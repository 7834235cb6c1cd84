/*
 * Drives the supplies pages end to end: consumable applications (ofiUse), borrow bookings
 * (ofiBro), their approval, issue and return, category and item upkeep, the booking chart images
 * and the redirect to login when there is no session. The helpers seed rows straight into the
 * database through site.Exec and site.Scalar, so each test starts in the exact state it needs.
 * Each test then posts WebForms postbacks through a Browser from the shared Site and checks the
 * alerts and the stored columns. All tests share one database, so each uses its own names, needs
 * and reasons to find its rows again.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace OfficeSite.Tests;

/// <summary>
/// Tests in the same xUnit collection run one after another, so a test that flips a para switch
/// cannot race another test reading it.
/// </summary>
[Collection("site")]
public class SuppliesTests
{
    readonly Site site;
    public SuppliesTests(Site s) { site = s; }

    /// <summary>
    /// Fixed application timestamp in the same yyyy-MM-dd HH:mm:ss.fff shape that Bro writes for
    /// start and end times.
    /// </summary>
    const string T = "2026-01-05 09:00:00.000";

    /// <summary>
    /// Admin logs in with fixed credentials; any other name is created through site.AddUser first
    /// and then logged in with password "123".
    /// </summary>
    Browser As(string user)
    {
        var b = site.Browser();
        if (user == "admin") b.Login("admin", "admin");
        else { site.AddUser(user); b.Login(user, "123"); }
        return b;
    }

    // a consumable category (groupid 2) with one active item: (cateid, ofiid)
    (long, long) Cate(string name)
    {
        // The id is read back by name, so every category name must be unique across the
        // collection; the item is named name + "品", which the empty-date test looks up as "文具空品".
        site.Exec("insert into ofiCate (groupid, cateName, status) values (2, @p0, 1)", name);
        long cate = (long)site.Scalar("select cateid from ofiCate where cateName=@p0", name);
        return (cate, Item(cate, name + "品"));
    }

    long Item(long cate, string name)
    {
        // Looked up by name as well, so item names must also be unique.
        site.Exec("insert into ofiDetail (caterid, ofiName, ofiModel, ofiStatus) values (@p0, @p1, 'M1', 1)", cate, name);
        return (long)site.Scalar("select ofiid from ofiDetail where ofiName=@p0", name);
    }

    // a borrowable item far above the booking ids (ofibroagr's state check reads ofiBro by item id)
    long BroItem(string name)
    {
        // Gives the new row an explicit id one above the larger of the current max ofiid and
        // 100000. An empty table gives 100001, and a max of 100005 gives 100006. Item ids
        // therefore never collide with the small broid values. The item goes into caterid 1.
        site.Exec("insert into ofiDetail (ofiid, caterid, ofiName, ofiModel, ofiStatus) values ((select max(coalesce(max(ofiid), 0), 100000) + 1 from ofiDetail), 1, @p0, 'B1', 1)", name);
        return (long)site.Scalar("select ofiid from ofiDetail where ofiName=@p0", name);
    }

    long Use(long cate, string need, int agr, string user = "admin")
    {
        // agr 0 leaves the row pending with no approver, and any other value records admin as
        // approver. applyReason is built in SQL as '原因' || need, and applyTime and applyNow both
        // get T.
        site.Exec("insert into ofiUse (cateid, applyUserName, applyBranch, applyNeed, applyReason, applyTime, applyNow, agrState, agrUserName) " +
            "values (@p0, @p5, '技术部', @p1, '原因' || @p1, @p2, @p2, @p3, @p4)", cate, need, T, agr, agr == 0 ? null : "admin", user);
        // useid is found by applyNeed, so every need text must be unique.
        return (long)site.Scalar("select useid from ofiUse where applyNeed=@p0", need);
    }

    long Bro(long ofiid, string reason, string agr, DateTime start, string user = "admin")
    {
        // The end time is always two hours after start, in the same format as T. State "未审批"
        // leaves agrUserName null, and any other state records admin; the user goes in as
        // appUserName through @p7.
        site.Exec("insert into ofiBro (ofiBroID, appUserName, appTime, appStartTime, appEndTime, appReason, agrState, agrUserName) values (@p0, @p7, @p1, @p2, @p3, @p4, @p5, @p6)",
            ofiid, T, start.ToString("yyyy-MM-dd HH:mm:ss.fff"), start.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss.fff"), reason, agr, agr == "未审批" ? null : "admin", user);
        // broid is found by appReason, so every reason must be unique.
        return (long)site.Scalar("select broid from ofiBro where appReason=@p0", reason);
    }

    // the __EVENTTARGET of link `id` in the grid row that shows `text`
    static string Link(Page p, string text, string id) =>
        Regex.Match(p.Html.Substring(p.Html.IndexOf(text)), @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;

    /// <summary>
    /// Table, column and key are pasted into the SQL and only the id is a parameter. The raw scalar
    /// comes back, so callers compare against 0L for integer columns such as agrState and against
    /// strings for takeState.
    /// </summary>
    object Col(string table, string col, string key, long id) => site.Scalar($"select {col} from {table} where {key}=@p0", id);

    /// <summary>
    /// With ofiUseAut at 1 a new application stays pending (agrState 0); with it at 0 the
    /// application is stored already approved (agrState 1).
    /// </summary>
    [Fact]
    public void ConsumableApplicationIsPendingOrApprovedAsParaSays()
    {
        var (cate, _) = Cate("文具申");
        var u = As("supapp");
        Page Apply(string need) => u.Post(u.Get("supplies/ofiuse.aspx"), new() { ["lstOfiUseCate"] = cate.ToString(),
            ["txtApplyTime"] = "2026-01-06", ["txtOfiUseNeed"] = need, ["txtApplyReason"] = "开会" }, button: "btnSubmit");
        Assert.Contains("申请成功，请及时关注申请结果！", Apply("笔十支").Alerts);
        // The switch is flipped only around the second application and restored in finally, so a
        // failure cannot leave it off for later tests on the shared database.
        site.Exec("update para set ofiUseAut=0");
        try { Apply("纸一包"); } finally { site.Exec("update para set ofiUseAut=1"); }
        // The first row must also carry the posting user's name and the branch stored for them,
        // not just the need text.
        Assert.Equal(0L, site.Scalar("select agrState from ofiUse where applyNeed='笔十支' and applyUserName='supapp' and applyBranch='技术部' and cateid=@p0", cate));
        Assert.Equal(1L, site.Scalar("select agrState from ofiUse where applyNeed='纸一包'"));
    }

    [Fact]
    public void ConsumableApplicationRefusesBadTimeAndOverlongText()
    {
        var (cate, _) = Cate("文具错");
        var u = As("supbad");
        Page Apply(string time, string need) => u.Post(u.Get("supplies/ofiuse.aspx"), new() { ["lstOfiUseCate"] = cate.ToString(),
            ["txtApplyTime"] = time, ["txtOfiUseNeed"] = need, ["txtApplyReason"] = "r" }, button: "btnSubmit");
        Assert.Contains("请检查申请时间格式！", Apply("明天", "笔").Alerts);
        // 501 characters is one past the 500 limit the alert names.
        Assert.Contains("办公用品要求和申请原因均不能超过500字，请修改！", Apply("2026-01-06", new string('笔', 501)).Alerts);
        // Neither refusal may store a row.
        Assert.Equal(0L, site.Scalar("select count(*) from ofiUse where applyUserName='supbad'"));
    }

    [Fact]
    public void ApproverApprovesOrRejectsOnlyPendingConsumableApplications()
    {
        var (cate, _) = Cate("文具批");
        site.AddUser("supagr");
        long yes = Use(cate, "批准用", 0, "supagr"), no = Use(cate, "驳回用", 0, "supagr");
        var a = As("admin");
        // The pending rows show in the list, and each row's LinkButton1 approves while LinkButton2
        // rejects.
        var p = a.Get("supplies/ofiuseagr.aspx");
        Assert.Contains("未审批", p.Text);
        p = a.Post(p, target: Link(p, "批准用", "LinkButton1"));
        Assert.Contains("审批成功，同意申领！", p.Alerts);
        // The reject and the retry both post from the page returned after the approval, whose
        // links are still current.
        Assert.Contains("审批成功，驳回申请！", a.Post(p, target: Link(p, "驳回用", "LinkButton2")).Alerts);
        // A second decision on a row already rejected is refused, so its agrState must still be 2
        // below.
        Assert.Contains("已经审批完成，无法更改！如若更改请联系办公用品管理员进行处理！", a.Post(p, target: Link(p, "驳回用", "LinkButton1")).Alerts);
        // State and approver joined give "1admin", meaning approved by the posting admin.
        Assert.Equal("1admin", $"{Col("ofiUse", "agrState", "useid", yes)}{Col("ofiUse", "agrUserName", "useid", yes)}");
        Assert.Equal(2L, Col("ofiUse", "agrState", "useid", no));
    }

    [Fact]
    public void ApprovedConsumableIsListedIssuedAndReturned()
    {
        var (cate, item) = Cate("文具发");
        // Seeded as approved (agr 1) so it appears on the issue list.
        long id = Use(cate, "发放用", 1);
        var a = As("admin");
        Assert.Contains($"ofiuseTakeSet.aspx?useid={id}", a.Get("supplies/ofiusetake.aspx").Html);
        var p = a.Get($"supplies/ofiuseTakeSet.aspx?useid={id}");
        Assert.Contains("审批通过", p.Text);
        Assert.Matches("用品要求\\s*发放用", p.Text);
        // Issuing stores takeState 1 and the chosen ofiid on the application, and sets the item's
        // ofiStatus to 0 while it is out.
        Assert.Contains("发放成功！", a.Post(p, new() { ["lstOfi"] = item.ToString() }, button: "btnTake").Alerts);
        Assert.Equal($"1 {item} 0", $"{Col("ofiUse", "takeState", "useid", id)} {Col("ofiUse", "ofiid", "useid", id)} {Col("ofiDetail", "ofiStatus", "ofiid", item)}");
        p = a.Get($"supplies/ofiuseTakeSet.aspx?useid={id}");
        Assert.Contains("已发放", p.Text);
        // Returning sets takeState 9, keeps the reason and puts the item back to ofiStatus 1.
        Assert.Contains("归还成功！", a.Post(p, new() { ["txtReturnTime"] = "2026-01-10", ["txtReturnReason"] = "用完" }, button: "btnReturn").Alerts);
        Assert.Equal("9 用完 1", $"{Col("ofiUse", "takeState", "useid", id)} {Col("ofiUse", "returnReason", "useid", id)} {Col("ofiDetail", "ofiStatus", "ofiid", item)}");
    }

    [Fact]
    public void IssuerRefusesOrHoldsAConsumableApplication()
    {
        var (cate, _) = Cate("文具拒");
        long stop = Use(cate, "拒发用", 1), hold = Use(cate, "缓发用", 1);
        var a = As("admin");
        // btnStop refuses issue (takeState "2") and btnHold defers it (takeState "3"); both are
        // stored as text.
        Assert.Contains("更新成功！", a.Post(a.Get($"supplies/ofiuseTakeSet.aspx?useid={stop}"), button: "btnStop").Alerts);
        Assert.Contains("更新成功！", a.Post(a.Get($"supplies/ofiuseTakeSet.aspx?useid={hold}"), button: "btnHold").Alerts);
        Assert.Equal("2", Col("ofiUse", "takeState", "useid", stop));
        Assert.Equal("3", Col("ofiUse", "takeState", "useid", hold));
    }

    [Fact]
    public void ConsumableCategoriesAndItemsAreAddedRenamedStoppedAndRestarted()
    {
        var a = As("admin");
        // btnAddcate opens the category form, and btnOfiCate saves it; the new row lands in
        // groupid 2, the same group Cate uses.
        var p = a.Post(a.Get("supplies/ofiusesta.aspx"), button: "btnAddcate");
        Assert.Contains("增加成功！", (p = a.Post(p, new() { ["txtOfiCate"] = "耗材类" }, button: "btnOfiCate")).Alerts);
        long cate = (long)site.Scalar("select cateid from ofiCate where cateName='耗材类' and groupid=2");
        // Choosing the category needs its own autopostback (target lstofiCate) before btnEditcate
        // loads that category into the form.
        p = a.Post(a.Post(p, new() { ["lstofiCate"] = cate.ToString() }, target: "lstofiCate"), button: "btnEditcate");
        Assert.Contains("更新成功！", a.Post(p, new() { ["txtOfiCate"] = "耗材类改" }, button: "btnOfiCate").Alerts);
        Assert.Equal("耗材类改", Col("ofiCate", "cateName", "cateid", cate));
        p = a.Post(p, button: "btnAddShow");
        Assert.Contains("增加成功！", a.Post(p, new() { ["lstOficateName"] = cate.ToString(), ["txtOfiName"] = "硒鼓", ["txtOfiModel"] = "X1" }, button: "btnAddOfi").Alerts);
        long item = (long)site.Scalar("select ofiid from ofiDetail where ofiName='硒鼓' and caterid=@p0", cate);
        // First pass: list active items (lstofi "1") and stop one, giving ofiStatus 0. Second
        // pass: list stopped items ("0") and restart it, giving 1. The label is the word the form
        // heading must show.
        foreach (var (state, label) in new[] { ("1", "停用"), ("0", "启用") })
        {
            p = a.Post(a.Get("supplies/ofiusesta.aspx"), new() { ["lstofiCate"] = cate.ToString() }, target: "lstofiCate");
            p = a.Post(p, new() { ["lstofi"] = state }, target: "lstofi");
            p = a.Post(p, target: Link(p, "硒鼓", "btnStop"));
            Assert.Contains(label + "日期", p.Text);
            Assert.Contains("更新状态成功！", a.Post(p, new() { ["txtStopTime"] = "2026-01-07", ["txtStopReason"] = label }, button: "btnofiStop").Alerts);
            Assert.Equal(state == "1" ? 0L : 1L, Col("ofiDetail", "ofiStatus", "ofiid", item));
        }
    }

    [Fact]
    public void BorrowApplicationShowsTheItemsChartAndIsStoredPending()
    {
        long item = BroItem("投影仪借");
        var u = As("supbro");
        // Choosing the item posts back and embeds that item's chart image URL.
        var p = u.Post(u.Get("supplies/ofibro.aspx"), new() { ["lstOfi"] = item.ToString() }, target: "lstOfi");
        Assert.Contains($"ofibroPic.aspx?whichOfibro={item}", p.Html);
        // A malformed start time is refused before anything is stored.
        Assert.Contains("请检查申请时间格式！", u.Post(p, new() { ["txtStartTime"] = "明天", ["txtEndTime"] = "", ["txtReason"] = "r" }, button: "btnSubmit").Alerts);
        Assert.Contains("申请成功，请及时关注申请结果！", u.Post(p, new() { ["txtStartTime"] = "2026-01-08 9:00",
            ["txtEndTime"] = "2026-01-08 11:00", ["txtReason"] = "培训借用" }, button: "btnSubmit").Alerts);
        // Exactly one row exists, the valid application, pending and booked on the chosen item.
        Assert.Equal($"未审批 {item}", site.Scalar("select agrState || ' ' || ofiBroID from ofiBro where appUserName='supbro'"));
    }

    [Fact]
    public void ApproverApprovesOrRejectsBorrowApplications()
    {
        long item = BroItem("相机批");
        site.AddUser("supbagr");
        // Two pending two-hour bookings on the same item, three and four days ahead.
        long yes = Bro(item, "借批准", "未审批", DateTime.Today.AddDays(3), "supbagr"), no = Bro(item, "借驳回", "未审批", DateTime.Today.AddDays(4), "supbagr");
        var a = As("admin");
        var p = a.Get("supplies/ofibroagr.aspx");
        // LinkBtnDo approves and LinkBtnDoNot rejects; both states are stored as text.
        Assert.Contains("审批成功，同意申领！", (p = a.Post(p, target: Link(p, "借批准", "LinkBtnDo"))).Alerts);
        Assert.Contains("审批成功，驳回申请！", a.Post(p, target: Link(p, "借驳回", "LinkBtnDoNot")).Alerts);
        Assert.Equal("同意admin", $"{Col("ofiBro", "agrState", "broid", yes)}{Col("ofiBro", "agrUserName", "broid", yes)}");
        Assert.Equal("驳回", Col("ofiBro", "agrState", "broid", no));
    }

    [Fact]
    public void ApprovedBorrowIsListedIssuedAndReturned()
    {
        // Seeded as approved for tomorrow so it shows on the issue list.
        long id = Bro(BroItem("电脑发"), "借发放", "同意", DateTime.Today.AddDays(1));
        var a = As("admin");
        Assert.Contains($"ofibrotakeSet.aspx?broid={id}", a.Get("supplies/ofibrotake.aspx").Html);
        var p = a.Get($"supplies/ofibrotakeSet.aspx?broid={id}");
        Assert.Contains("审批通过", p.Text);
        Assert.Contains("发放成功！", a.Post(p, button: "btnTake").Alerts);
        Assert.Equal("已发放", Col("ofiBro", "takeState", "broid", id));
        p = a.Get($"supplies/ofibrotakeSet.aspx?broid={id}");
        Assert.Contains("归还成功！", a.Post(p, new() { ["txtActualEndTime"] = "2026-01-09 17:00" }, button: "btnReturn").Alerts);
        Assert.Equal("已归还", Col("ofiBro", "takeState", "broid", id));
        // Only the start is checked, since the stored text may carry seconds after the posted
        // value.
        Assert.StartsWith("2026-01-09 17:00", (string)Col("ofiBro", "actualEndTime", "broid", id));
        // btnBack returns to the issue list.
        Assert.EndsWith("ofibrotake.aspx", a.Post(p, button: "btnBack").Url);
    }

    [Fact]
    public void BorrowableItemsAreAddedStoppedAndRestarted()
    {
        var a = As("admin");
        // Items added here go into caterid 1 as active items, which the lookup below requires.
        var p = a.Post(a.Get("supplies/ofibroList.aspx"), button: "btnAddShow");
        Assert.Contains("增加成功！", a.Post(p, new() { ["txtOfiName"] = "白板笔架", ["txtOfiSerial"] = "S9" }, button: "btnAddOfi").Alerts);
        long item = (long)site.Scalar("select ofiid from ofiDetail where ofiName='白板笔架' and caterid=1 and ofiStatus=1");
        foreach (var (state, label) in new[] { ("1", "停用"), ("0", "启用") })
        {
            // Same two passes as for consumables: stop from the active list, then restart from the
            // stopped list.
            p = a.Post(a.Get("supplies/ofibroList.aspx"), new() { ["lstofi"] = state }, target: "lstofi");
            p = a.Post(p, target: Link(p, "白板笔架", "btnStop"));
            Assert.Contains(label + "原因", p.Text);
            Assert.Contains("更新状态成功！", a.Post(p, new() { ["txtStopTime"] = "2026-01-07", ["txtStopReason"] = label }, button: "btnofiStop").Alerts);
            Assert.Equal(state == "1" ? 0L : 1L, Col("ofiDetail", "ofiStatus", "ofiid", item));
        }
    }

    [Fact]
    public void ChartDrawsApprovedBookingsOnBothChartPages()
    {
        // Only the first item gets an approved booking, today from 09:00 to 11:00.
        long booked = BroItem("图表甲"), free = BroItem("图表乙");
        Bro(booked, "借图表", "同意", DateTime.Today.AddHours(9));
        var u = As("supchart");
        var pic = u.Get($"supplies/ofibroPic.aspx?whichOfibro={booked}");
        Assert.Equal("image/jpeg", pic.ContentType);
        // FF D8 is the JPEG start-of-image marker.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, pic.Bytes[..2]);
        // The free item's image differs, so the booking is actually drawn.
        Assert.NotEqual(pic.Bytes, u.Get($"supplies/ofibroPic.aspx?whichOfibro={free}").Bytes);
        // carpic.aspx must render byte-identical output for the same item.
        Assert.Equal(pic.Bytes, u.Get($"supplies/carpic.aspx?whichOfibro={booked}").Bytes);
    }

    [Fact]
    public void MyBorrowingsListsAndDeletesOnlyUnapprovedOnes()
    {
        long item = BroItem("借用相机");
        var u = As("supchk");
        // Both bookings go through the form, so both start pending under supchk.
        foreach (var reason in new[] { "待批借用", "已批借用" })
            Assert.Contains("申请成功，请及时关注申请结果！", u.Post(u.Post(u.Get("supplies/ofibro.aspx"), new() { ["lstOfi"] = item.ToString() }, target: "lstOfi"),
                new() { ["txtStartTime"] = "2026-01-08 9:00", ["txtEndTime"] = "2026-01-08 11:00", ["txtReason"] = reason }, button: "btnSubmit").Alerts);
        // The second one is approved directly in the database.
        site.Exec("update ofiBro set agrState='同意' where appReason='已批借用'");
        var p = u.Get("supplies/ofibroCheck.aspx");
        Assert.Contains("借用相机", p.Text);
        Assert.Contains("未审批", p.Text);
        Assert.Contains("对不起，已经批准的申请无法删除！如若取消申请，请联系办公设备管理员。", u.Post(p, target: Link(p, "已批借用", "LinkButton1")).Alerts);
        Assert.Contains("删除成功！", u.Post(p, target: Link(p, "待批借用", "LinkButton1")).Alerts);
        // Only the approved booking is left, so group_concat yields its reason alone.
        Assert.Equal("已批借用", site.Scalar("select group_concat(appReason) from ofiBro where appUserName='supchk'"));
    }

    [Fact]
    public void PagesSendTheLoggedOutToLoginAndTitlePagesServe()
    {
        // A fresh browser has no session, so each page must answer with the script that sends the
        // top frame to login.
        foreach (var page in new[] { "ofiuse", "ofiuseagr", "ofiusetake", "ofiuseTakeSet", "ofiusesta", "ofibro", "ofibrotake", "ofibroCheck" })
            Assert.Contains("top.location.href='../Login.aspx'", site.Browser().Get($"supplies/{page}.aspx").Html);
        var a = As("admin");
        // These pages only need to render a non-empty title for admin.
        foreach (var page in new[] { "ofidetail", "oficater", "ofibrosta", "ofiunrecagr", "ofiunrecsta", "ofiunrecCheck", "ofiunrectake" })
            Assert.Matches(@"<title>\s*\S", a.Get($"supplies/{page}.aspx").Html);
    }

    [Fact]
    public void ApprovalPostbackWithoutASessionChangesNothing()
    {
        var (cate, _) = Cate("文具无会话");
        site.AddUser("supnos");
        long id = Use(cate, "无会话用", 0, "supnos");
        // Admin loads the page so that the view state and link target are valid. A browser with no
        // session then replays the approval postback.
        var p = As("admin").Get("supplies/ofiuseagr.aspx");
        var r = site.Browser().Post(p, target: Link(p, "无会话用", "LinkButton1"));
        Assert.Equal(200, r.Status);
        Assert.Contains("top.location.href='../Login.aspx'", r.Html);
        // The postback may only answer with the login script, so the row stays pending.
        Assert.Equal(0L, Col("ofiUse", "agrState", "useid", id));
    }

    [Fact]
    public void EmptyReturnAndStopDatesAreAskedForAgain()
    {
        var (cate, item) = Cate("文具空");
        // The application and booking are pushed straight into the issued state, so the return
        // forms are shown.
        long use = Use(cate, "空日期用", 1), broItem = BroItem("空日期借"), bro = Bro(broItem, "借空日期", "同意", DateTime.Today.AddDays(1));
        site.Exec("update ofiUse set takeState='1', ofiid=@p0 where useid=@p1", item, use);
        site.Exec("update ofiBro set takeState='已发放' where broid=@p0", bro);
        var a = As("admin");
        Assert.Contains("请检查归还时间格式！", a.Post(a.Get($"supplies/ofiuseTakeSet.aspx?useid={use}"), new() { ["txtReturnTime"] = "" }, button: "btnReturn").Alerts);
        Assert.Contains("请检查归还时间格式！", a.Post(a.Get($"supplies/ofibrotakeSet.aspx?broid={bro}"), new() { ["txtActualEndTime"] = "" }, button: "btnReturn").Alerts);
        var p = a.Post(a.Post(a.Get("supplies/ofiusesta.aspx"), new() { ["lstofiCate"] = cate.ToString() }, target: "lstofiCate"), new() { ["lstofi"] = "1" }, target: "lstofi");
        p = a.Post(p, target: Link(p, "文具空品", "btnStop"));
        Assert.Contains("请检查日期格式！", a.Post(p, new() { ["txtStopTime"] = "" }, button: "btnofiStop").Alerts);
        p = a.Post(a.Get("supplies/ofibroList.aspx"), new() { ["lstofi"] = "1" }, target: "lstofi");
        p = a.Post(p, target: Link(p, "空日期借", "btnStop"));
        Assert.Contains("请检查日期格式！", a.Post(p, new() { ["txtStopTime"] = "" }, button: "btnofiStop").Alerts);
        // All four refusals left the issued states and both item statuses untouched.
        Assert.Equal("1 已发放 1 1", $"{Col("ofiUse", "takeState", "useid", use)} {Col("ofiBro", "takeState", "broid", bro)} {Col("ofiDetail", "ofiStatus", "ofiid", item)} {Col("ofiDetail", "ofiStatus", "ofiid", broItem)}");
    }
}

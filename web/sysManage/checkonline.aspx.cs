/*
 * Shows who is currently online. Every request first drops online records whose last update is
 * more than two minutes old, then lists the remaining people in lstOnline with a head count.
 * Access needs a session user and the "online" role permission. Page_Load runs both steps on every
 * request, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_checkonline : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        string action = "online";

        string username = Session["username"].ToString();
        Sqlselete s = new Sqlselete();
        try
        {
            bool power = s.selectRolePowerForUser(username, action);
            if (!power)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        deleteOffline();
        selectAllOnlinePeo();
    }
    /// <summary>
    /// Reads every online record and deletes those not updated within two minutes. For example, an
    /// updatetime of 10:00 checked at 10:03 gives a cutoff of 10:02, which has passed, so the
    /// record is removed; checked at 10:01, it stays. A DataSet with no tables skips the loop.
    /// </summary>
    protected void deleteOffline()
    {
        Sqlselete s = new Sqlselete();
        DataSet ds = s.selectAllOnlinePeo();
        DateTime dt = System.DateTime.Now;
        if (ds.Tables .Count!=0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DateTime dtime = Convert.ToDateTime(ds.Tables[0].Rows[i]["updatetime"]);
                string username = ds.Tables[0].Rows[i]["username"].ToString();
                if (dtime.AddMinutes(2) < dt)
                {
                    SqlDelete sd = new SqlDelete();
                    sd.deleteOnlinePeo(username, dtime.AddMinutes(2));
                }
            }
        }
      
    }
    //显示在线人员
    protected void selectAllOnlinePeo()
    {
        Sqlselete s = new Sqlselete();
        DataSet ds = s.selectAllOnlinePeo();
        if (ds.Tables .Count !=0)
        {
            // The count covers only the records left after deleteOffline has run.
            Label1.Text = "当前共有" + ds.Tables[0].Rows.Count + "人在线";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string branch = ds.Tables[0].Rows[i]["branch"].ToString();    //机构
                string name = ds.Tables[0].Rows[i]["name"].ToString();   //姓名
                string user = ds.Tables[0].Rows[i]["username"].ToString();     //用户名
                string time = ds.Tables[0].Rows[i]["logintime"].ToString();    //登陆时间
                string ipa = ds.Tables[0].Rows[i]["ip"].ToString();    //ip
                string mac = ds.Tables[0].Rows[i]["macname"].ToString();     //计算机名
                lstOnline.Items.Add(branch + " " + name + " 用户名:" + user + "  IP:" + ipa + "  登陆时间:" + time);
            }
        }
    }
    //刷新
    protected void btnFresh_Click(object sender, EventArgs e)
    {
        // The list may already hold entries restored from the previous view and added by Page_Load
        // on this postback. Clearing it first means each person appears once after the refill.
        lstOnline.Items.Clear();
        deleteOffline();
        selectAllOnlinePeo();
    }
}

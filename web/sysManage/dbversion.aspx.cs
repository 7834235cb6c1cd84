/*
 * Compares the stored database version with the program version 4.1 and, for the admin user only,
 * runs the upgrade steps that match the stored version. ver refreshes the labels and disables the
 * button when the versions agree. finishUpgrade records the new version and calls ver again so the
 * page shows the result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_dbversion : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Lower-casing makes the admin comparison ignore case; any other user is redirected to the
        // reminder page.
        string sUserName = Session["username"].ToString().ToLower();
        if (sUserName != "admin")
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        ver();
    }
    protected void ver()
    {
        lblProgramVer.Text = "4.1";
        Sqlselete s = new Sqlselete();
        string dbver = s.SelectDBVersion().Trim();
        lblDBVer.Text = dbver;
        if (dbver == "4.1")
        {
            lblOpr.Text = "无";
            btnUpgrade.Text = "无";
            btnUpgrade.Enabled = false;
        }
        else
        {
            lblOpr.Text = "需执行升级";
        }
    }
    /// <summary>
    /// The branch is chosen from the version text that ver put in lblDBVer during this request's
    /// Page_Load. For 1.0, &amp;&amp; runs dbUpgrd30 only if dbUpgrd25 returned true. A label value
    /// with no matching branch changes nothing.
    /// </summary>
    protected void btnUpgrade_Click(object sender, EventArgs e)
    {
        if (lblDBVer.Text == "1.0")
        {
            control ctl = new control();
            if (ctl.dbUpgrd25() && ctl.dbUpgrd30())
            {
                finishUpgrade(ctl);
            }
        }
        else if (lblDBVer.Text == "2.5")
        {
            control ctl = new control();
            if (ctl.dbUpgrd30())
            {
                finishUpgrade(ctl);
            }
        }
        else if (lblDBVer.Text == "3.0")
        {
            control ctl = new control();
            if (ctl.dbUpgrd31())
            {
                finishUpgrade(ctl);
            }
        }
        else if (lblDBVer.Text == "3.1")
        {
            control ctl = new control();
            if (ctl.dbUpgrd32())
            {
                finishUpgrade(ctl);
            }
        }
        else if (lblDBVer.Text == "3.2")
        {
            control ctl = new control();
            if (ctl.dbUpgrd33())
            {
                finishUpgrade(ctl);
            }
        }
    }
    /// <summary>
    /// The startup script shows an alert for upDBver's result once the page renders, and ver
    /// rereads the stored version.
    /// </summary>
    private void finishUpgrade(control ctl)
    {
        if (ctl.upDBver())
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('升级成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('升级失败，请联系技术人员！')</script>");
        }
        ver();
    }
}

/*
 * Fills three labels with fixed text on every request, without any login check or stored data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_SysVersion : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        lblVer.Text ="4.1beta1";
        lblType.Text = "免费客户";
        lblCom.Text = "示例公司";
    }
}

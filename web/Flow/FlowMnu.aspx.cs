/*
 * Hides one menu entry from users who lack the moflow module right. After the login check,
 * selectRolePowerForUser decides, and a false result removes the seventh child of the tree's first
 * node.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_FlowMnu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        string modulecode = "moflow";
        string username = Session["username"].ToString();
        Sqlselete selectsqlquery = new Sqlselete();

        #region 根据权限判断菜单项是否可见
        try
        {
            bool power = selectsqlquery.selectRolePowerForUser(username, modulecode);
            if (power == false)
            {
                // The count check removes index 6 only when exactly seven children are present, so
                // a shorter tree is left alone.
                if (TreeView1.Nodes[0].ChildNodes.Count == 7)
                TreeView1.Nodes[0].ChildNodes.RemoveAt(6); 
                
            }
        }
        catch
        {
            // A failed permission lookup is treated the same as having no right, so the entry is
            // hidden.
            if (TreeView1.Nodes[0].ChildNodes.Count == 7)
             {
                 TreeView1.Nodes[0].ChildNodes.RemoveAt(6);
             }
        }
        #endregion


    }
}

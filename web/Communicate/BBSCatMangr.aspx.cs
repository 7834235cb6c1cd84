/*
 * Lets a logged-in user create a forum category or edit an existing one on the same page. When the
 * first request carries an id, Page_Load loads that category and keeps its id and original name in
 * ViewState. imbSave_Click later reads that ViewState entry to choose between Update and Add. Both
 * paths reject a name that Exists reports as taken, except that an edit may keep its own name.
 * After a successful save, and on Back, the browser goes to the "from" query value plus ".aspx",
 * or to BBSCatList.aspx when there is none.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DAL;
using MyBind;

public partial class Communicate_BBSAddCata : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user name, the script alert sends the top frame to the login page, and
        // Response.End stops the rest of the page from running.
        if (Session["UserName"] == null)
           {
               Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>"); 
               Response.End();
           }
        // The fields are filled only on the first request, because Page_Load runs before the save
        // click and reloading on postback would overwrite what the user typed.
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                string id = Request.QueryString["id"];
                bbsCatalog cs = new bbsCatalog();
                // int.Parse throws if the id query value is not an integer.
                Model.bbsCatalog bc = cs.GetModel(int.Parse(id));
                txtName.Text = bc.name;
                txtDepict.Text = bc.depict;
                // ViewState carries the id across the postback so the save handler can tell edit
                // mode from add mode.
                this.ViewState["id"] = id;
                // The original name lets an edit keep an unchanged name that Exists would
                // otherwise report as a duplicate.
                this.ViewState["originallyName"] = bc.name;             
            }
        }
    }
    protected void imbSave_Click(object sender, ImageClickEventArgs e)
    {
        bbsCatalog cs = new bbsCatalog();
        string cname = txtName.Text.Trim();
        string depict = txtDepict.Text.Trim();
        Model.bbsCatalog bc = new Model.bbsCatalog();

        // A name that is empty after trimming stops here, and nothing is saved.
        if (cname.Equals(""))
        {
            lblMsg.Text = "类名不能为空！";
            return;
        }

        if (this.ViewState["id"] != null)//指定id为修改
        {
            int id = int.Parse(this.ViewState["id"].ToString());
            string originallyName = this.ViewState["originallyName"].ToString();
            // For example, an edit of "News" that keeps "News" passes even though Exists("News")
            // is true, while a rename to another existing name shows the duplicate message.
            if (!cs.Exists(cname) || cname.Equals(originallyName))
            {
                bc.id = id;
                bc.name = cname;
                bc.depict = depict;
                if (cs.Update(bc) > 0)
                {
                    WriteScript.Mesg(Response, "修改成功！");
                    // With from=BBSCatList, the script navigates to BBSCatList.aspx after the
                    // message.
                    if (Request.QueryString["from"] != null)
                    {
                        string from = Request.QueryString["from"].ToString();
                        WriteScript.ChangeLoca(Response, from + ".aspx");
                    }
                    else
                    {
                        WriteScript.ChangeLoca(Response, "BBSCatList.aspx");
                    }
                }
                else
                {
                    WriteScript.Mesg(Response, "修改失败！");
                }
            }
            else
            {
                lblMsg.Text = "已存在同名的类别，请重新指定名称！";
            }

        }
        else
        {
            // In add mode any existing name is rejected, since there is no original name to
            // exempt.
            if (cs.Exists(cname))
            {
                lblMsg.Text = "已存在同名的类别，请重新指定名称！";
            }
            else
            {
                bc.name = cname;
                bc.depict = depict;
                if (cs.Add(bc) > 0)
                {
                    WriteScript.Mesg(Response, "添加成功！");
                    if (Request.QueryString["from"] != null)
                    {
                        string from = Request.QueryString["from"].ToString();
                        WriteScript.ChangeLoca(Response, from + ".aspx");
                    }
                    else
                    {
                        WriteScript.ChangeLoca(Response, "BBSCatList.aspx");
                    }

                }
                else
                {
                    WriteScript.Mesg(Response, "添加失败！");
                }
            }

        }
    }
    protected void imbBack_Click(object sender, ImageClickEventArgs e)
    {
        // Back follows the same "from" rule as a successful save, but with a server redirect
        // instead of a script.
        if (Request.QueryString["from"] != null)
        {
            string from = Request.QueryString["from"].ToString();
            Response.Redirect(from + ".aspx");
        }
        else
        {
            Response.Redirect("BBSCatList.aspx");
        }
    }
}

/*
 * Lets the admin user view and save the system title and five on/off settings. paraBind reads the
 * first parameter row into the text box and five lists; it runs on the first load only, so
 * postbacks keep what the user picked. btnSave_Click writes the values back through updatePara and
 * calls paraBind again to show what is stored.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_sysTitleChange : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string sUserName = Session["username"].ToString().ToLower();
        if (sUserName != "admin")
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        // Binding only on the first load matters, because rebinding on a postback would overwrite
        // the user's edits before btnSave_Click reads them.
        if (!IsPostBack)
        {
            paraBind();
        }

    }
    protected void paraBind()
    {
        Sqlselete s = new Sqlselete();
        DataSet ds = s.SelectPara();
        TextBox1.Text = ds.Tables[0].Rows[0]["sysTitle"].ToString();
        string newRo = ds.Tables[0].Rows[0]["newsRo"].ToString();
        string ntsRo = ds.Tables[0].Rows[0]["ntsRo"].ToString();
        string ofibro = ds.Tables[0].Rows[0]["ofiBroAut"].ToString();
        string ofiuse = ds.Tables[0].Rows[0]["ofiUseAut"].ToString();
        string ofiunrec = ds.Tables[0].Rows[0]["ofiUnrecAut"].ToString();
        // Each setting maps "1" to the list value "1" and anything else, including an empty field,
        // to "0".
        if (newRo == "1")
        {
            newsR.SelectedValue = "1";
        }
        else
        {
            newsR.SelectedValue = "0";
        }
        if (ntsRo == "1")
        {
            ntsR.SelectedValue = "1";
        }
        else
        {
            ntsR.SelectedValue = "0";
        }
        if (ofibro == "1")
        {
            lstOfibro.SelectedValue = "1";
        }
        else
        {
            lstOfibro.SelectedValue = "0";
        }
        if (ofiuse == "1")
        {
            lstOfiuse.SelectedValue = "1";
        }
        else
        {
            lstOfiuse.SelectedValue = "0";
        }
        if (ofiunrec == "1")
        {
            lstOfiunrec.SelectedValue = "1";
        }
        else
        {
            lstOfiunrec.SelectedValue = "0";
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string text=TextBox1.Text.Trim();
        int i = Convert.ToInt32(newsR.SelectedValue);
        int j = Convert.ToInt32(ntsR.SelectedValue);
        int k = Convert.ToInt32(lstOfibro.SelectedValue);
        // The first three settings are sent as parsed list values, while these two are sent as the
        // positions of the selected items.
        int l = lstOfiuse.SelectedIndex;
        int m = lstOfiunrec.SelectedIndex;
        SqlUpdate s = new SqlUpdate();
        bool b = s.updatePara(text, i, j, k, l, m);
        if (b)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新成功，请重新登录！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新失败，请重试或联系管理员！');</script>");
        }
        // Reloading after the save shows the stored values whether or not the update succeeded.
        paraBind();
    }

}

/*
 * Lets users with the "car" role power list, add and delete cars. Page_Load checks login and role
 * power, then binds the grid from selectAllCar on every request, postbacks included. After a
 * successful insert or delete, the grid is bound again so the change shows. Results are reported
 * with alert scripts written straight into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class car_manage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // "car" is the same power the approval page checks, so one role grants both pages.
        string whichName = "car";
        string username = Session["username"].ToString();
        Sqlselete findAuthor = new Sqlselete();
        try
        {
            bool result = findAuthor.selectRolePowerForUser(username, whichName);
            if (result == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        // This also runs on postbacks, so the grid is reloaded from the database before each event
        // handler and again after a change.
        Bind();

    }
    protected void Bind()
    {
        Sqlselete findData = new Sqlselete();
        try
        {
            DataSet ds = findData.selectAllCar();

            grdCar.DataSource = ds.Tables[0];
            grdCar.DataBind();
        }
        catch
        {
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string carname = txtCarName.Text.Trim();
        string carcard = txtCarCard.Text.Trim();
        string cartype = txtCarType.Text.Trim();
        SqlInsert insertData = new SqlInsert();
        // Returns true on success; the three values go in as entered apart from trimming, and
        // empty values are not checked here.
        bool isok = insertData.InsertCar(carname, carcard, cartype);
        if (isok)
        {
            Response.Write("<script>alert('增加成功！')</script>");
            Bind();
            return;
        }
        Response.Write("<script>alert('增加失败，请重试或联系管理员。')</script>");
    }
    protected void LinkButton1_Command1(object sender, CommandEventArgs e)
    {
        // The row's CommandArgument identifies the car to delete.
        string whichcar = e.CommandArgument.ToString();
        SqlDelete deleteData = new SqlDelete();
        bool isok = deleteData.deleteCar(whichcar);
        if (isok)
        {
            Response.Write("<script>alert('删除成功！')</script>");
            Bind();
            return;
        }
        Response.Write("<script>alert('删除失败，请重试或联系管理员。')</script>");
    }
}

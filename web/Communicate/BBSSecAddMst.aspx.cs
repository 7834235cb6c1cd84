/*
 * Assigns moderators to a forum section. On the first request, Page_Load stores the numeric secId
 * in Session, and bind shows the section name and the current moderators as a semicolon list in
 * txtOtherMan. The save handler reads the same Session secId and replaces all of the section's
 * moderator rows with one row per name that resolves to a user id. Session["secId"] is the only
 * state shared between loading and saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using MyBind;

public partial class Communicate_BBSSecAddMst : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
          {
               Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>"); 
               Response.End();
           }

        if (!IsPostBack)
        {
            int secIdValue;
            // Only a value that parses as an integer is stored, so a missing or non-numeric secId
            // leaves any earlier Session secId in place, and bind shows that section.
            if (Request["secId"] != null && int.TryParse(Request["secId"].ToString(), out secIdValue))
            {
                Session["secId"] = secIdValue.ToString();//获取版块ID
            }

            bind();
        }
    }

    public void bind()
    {
        if (Session["secId"] != null)
        {
            string secId = Session["secId"].ToString();

            bbsSection cs = new bbsSection();
            // += appends the name to the label's existing text.
            lblSec.Text += cs.GetName("id=" + secId );

            txtOtherMan.Value = getSecMst(secId);
        }
    }

    protected string getSecMst(string secId)
    {
        string a = "";
        bbsSecMaster cs = new bbsSecMaster();
        DataTable dtable = cs.GetDetailedList("secId=" + secId).Tables[0];
        // Names are joined with a trailing separator, so moderators a and b give "a;b;". With no
        // rows, a placeholder is shown instead.
        if (dtable.Rows.Count > 0)
        {
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                a += dtable.Rows[i]["name"].ToString() + ";";
            }
        }
        else
        {
            a = "[暂无]";
        }
        return a;

    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["secId"] != null)
        {
            // An empty box is refused before any rows are deleted.
            if (txtOtherMan.Value.Trim().Equals(""))
            {
                WriteScript.Mesg(Response, "请选择担任版主的人员");
                return;
            }
            string secId = Session["secId"].ToString();//获取版块ID
            ///串被版主的名字到数组
            string strMst = txtOtherMan.Value.Trim();
            // Splitting on both ';' and space turns "a;b;" into "a", "b" and "", and the check
            // below skips the empty entry.
            string[] strArr = strMst.Split(new char[] { ';', ' ' });
            Sqlselete sqlst = new Sqlselete();
            bbsSecMaster cs = new bbsSecMaster();
            Model.bbsSecMaster bsm = new Model.bbsSecMaster();
            int userId = 0;
            bool IsSucce = true;
            // All existing moderator rows for the section are deleted before the loop, so the
            // saved set is exactly the names that resolve below.
            DBUtility.DBAccess.ExecuteSql("delete bbsSecMaster where secID=" + int.Parse(secId) + ";");
            //循环插入为担任版主添加记录
            for (int i = 0; i < strArr.Length; i++)
            {
                if (strArr[i] != null && !strArr[i].Trim().Equals(""))
                {
                    string id = sqlst.SelectEmpByName(strArr[i]);
                    // An empty id means the name matched no user, and that name is skipped without
                    // any message.
                    if (!id.Equals(""))
                    {
                        userId = int.Parse(id);
                    }
                    else
                    {
                        continue;
                    }
                    //版主插入数据库中
                    bsm.secId = int.Parse(secId);
                    bsm.userId = userId;
                    if (cs.Add(bsm) <= 0)
                    {
                        IsSucce = false;
                    }
                }
            }

            // If any Add fails, no message and no redirect follow, and the earlier delete still
            // stands.
            if (IsSucce)
            {
                WriteScript.Mesg(Response, "保存成功");
                WriteScript.ChangeLoca(Response, "BBSSecList.aspx");

            }

        }
    }
    protected void ImageButton2_Click1(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("BBSSecList.aspx");
    }
}

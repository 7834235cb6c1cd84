/*
 * Declares a page with a TreeView and a form; Page_Load is empty, so this code adds no page
 * behaviour.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Communicate_left 的摘要说明。
/// </summary>
public class Communicate_left : System.Web.UI.Page
{
	protected TreeView TreeView2;
	protected HtmlForm form1;

	protected void Page_Load(object sender, System.EventArgs e)
	{
	}
}

/*
 * Writes inline script blocks straight into an HttpResponse to show an alert, redirect the browser
 * or open a popup window. Each helper emits an opening script tag, one JavaScript statement and a
 * closing tag, and escapes its text with JavaScriptStringEncode before placing it inside single
 * quotes.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace MyBind
{
    public class WriteScript : System.Web.UI.Page
    {
        /// <summary>
        /// 弹出对话框
        /// </summary>
        public static void Mesg(HttpResponse rsp, string news)
        {

            rsp.Write("<script type='text/javascript'>");//告诉浏览器显示的内容是脚本
            rsp.Write("alert('" + HttpUtility.JavaScriptStringEncode(news) + "')");
            rsp.Write("</script>");

        }
        /// <summary>
        /// 跳转页面
        /// </summary>
        public static void ChangeLoca(HttpResponse rsp, string address)
        {
            rsp.Write("<script type='text/javascript'>");
            rsp.Write("window.location.href='" + HttpUtility.JavaScriptStringEncode(address) + "'"); //在这里需要加上“'”号，否则会把地址认做一个变量
            rsp.Write("</script>");
        }
        /// <summary>
        /// 打开窗口
        /// </summary>
        public static void openWind(HttpResponse rsp, string address,int w,int h)
        {
            rsp.Write("<script type='text/javascript'>");
            // w and h are ints, so they are concatenated without escaping; w=400 and h=300 give
            // the feature string '0,width=400,height=300'.
            rsp.Write("window.open('" + HttpUtility.JavaScriptStringEncode(address) + "','','0,width="+w+",height="+h+"')");
            rsp.Write("</script>");
        }

    }
}

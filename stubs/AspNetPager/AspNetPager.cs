// Stand-in for the third-party pager control Wuqi.Webdiyer.AspNetPager, with only the members
// this site's pages use: RecordCount, PageSize, CurrentPageIndex (counted from 1, set by the
// control itself when a page link is clicked) and the PageChanged event.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; int i = o == null ? 1 : (int)o; return Math.Max(1, Math.Min(i, PageCount)); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = CurrentPageIndex;
            for (int i = 1; i <= PageCount; i++)
            {
                if (i == current)
                {
                    writer.Write("<span>" + i + "</span> ");
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Href,
                    Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(i);
                writer.RenderEndTag();
                writer.Write(" ");
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null)
                PageChanged(this, EventArgs.Empty);
        }
    }
}

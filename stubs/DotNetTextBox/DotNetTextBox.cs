// Stand-in for the third-party rich-text editor DotNetTextBox.WebEditor, with only the member
// this site's pages use (Text): a plain multi-line text box whose textarea posts back its value.
// Pages posting HTML through it need ValidateRequest="false".
using System.Web.UI.WebControls;

namespace DotNetTextBox
{
    public class WebEditor : TextBox
    {
        public WebEditor()
        {
            TextMode = TextBoxMode.MultiLine;
            Rows = 10;
            Columns = 60;
        }
    }
}

/*
 * Holds one catalog record as a plain data object with an integer id, a name and a depict string.
 * Each is exposed through a get/set property over its own private field, with no checks.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Model
{
    public class bbsCatalog
    {
        private int _id;
        private string _name;
        private string _depict;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string depict
        {
            get { return _depict; }
            set { _depict = value; }
        }
    }
}

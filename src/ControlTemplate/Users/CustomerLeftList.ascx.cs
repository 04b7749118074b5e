/*
 * User control whose only state is ShowIndex, an integer kept in a private field and starting at
 * 0, which the host page can set and read; loading does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ElroVia.ControlTemplate.Users
{
    public partial class CustomerLeftList : System.Web.UI.UserControl
    {
        private int _showIndex = 0;
        public int ShowIndex
        {
            get { return _showIndex; }
            set { _showIndex = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

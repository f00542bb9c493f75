/*
 * Code-behind partial class for an ASP.NET Web Forms page, with a load handler whose body is
 * empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Net.Mail;

namespace sybevan
{
    public partial class dataentryconservancy : System.Web.UI.Page
    {
        /// <summary>
        /// Handles the page's Load stage on initial requests and postbacks alike; the empty body
        /// adds no work.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Shows the signed-in user's name in lblUser after checking that a session name exists. It also
 * opens the pooled database helper on every request and resets the shared counter on the first
 * request only.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using MySql.Data.MySqlClient;
using OfficeOpenXml;

namespace sybevan
{
    public partial class dashboard2 : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strCurCode = "";
        public string strChldCatg;
        public string strCategory;
        
        public string strChildNew;
        public DataTable dtdshboard1;
        public DataTable dtdshboard2;
        public DataTable dtdshboard3;

        
       

        int intFlag = 0;

        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

      

        protected void Page_Load(object sender, EventArgs e)
        {


            if (Session["name"] == null)
            {
                // Passing true ends the request at this point, so the label assignment below never
                // reads a null session name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            

            if (!IsPostBack)
            {
                // The reset runs only on the first request, not on postbacks, so later postbacks
                // keep whatever value the counter has reached.
                clsContant.intTempSlNo = 1;
            }
            


        }
    }
}

/*
 * Code-behind for a page where a signed-in user changes their own password. Page_Load sends users
 * without a Session "name" back to the login page and opens the database connections. On the first
 * request it also clears the password boxes and shows or hides menu controls according to Session
 * "role". btnSave_Click relies on the connections opened in Page_Load, since ASP.NET runs
 * Page_Load before postback event handlers. It checks the three inputs, compares the old password
 * with the user_master row matching the session's name and user_id, and then updates that row. The
 * remaining handlers sign out or navigate, and the helper methods reorder date strings split on
 * '/'.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;


namespace sybevan
{
    public partial class ChangePassword : System.Web.UI.Page
    {
        int intFlag = 0;
        public string strGpId;
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public String strChildNew;
        /// <summary>
        /// A new page instance, and so a new transaction object, is created for every request;
        /// createDbConnections must run on it before SelectDataTable or executeNonSelectSQL are
        /// used.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {

            // Redirect with endResponse true stops the request here, so the
            // Session["name"].ToString() call below never runs on a null session value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }


            // Runs on every request, postbacks included, so btnSave_Click always finds the
            // connections already opened.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Resets the form and sets menu visibility only on the initial GET, not on postbacks.
            if (!IsPostBack)
            {

                HttpContext context = HttpContext.Current;

                // The field is set through the class name, so it is a static field shared by every
                // request in the application, not per user.
                clsContant.intTempSlNo = 1;
                SetZero();

                // Session["role"] is assumed non-null here. Roles are matched by exact,
                // case-sensitive string, so "ULBUPHC", "CVCDISTRICT" and any unlisted role leave
                // every control at its markup default.
                if(Session["role"].ToString()=="Administrator")
                {
                    Li2.Visible = false;
                    A931.Visible = false;
                    A932.Visible = false;
                    A933.Visible = false;
                    A934.Visible = false;
                    A935.Visible = false;
                    A936.Visible = false;
                    Li3.Visible = false;
                    A1001.Visible = false;
                    A1002.Visible = false;
                }
                else if (Session["role"].ToString() == "SUDA Administrator")
                {
                    // This branch reverses the Administrator and ULB choice: it shows Li2, Li3 and
                    // their entries and hides Li1, the dd groups and their entries, and Li45 and
                    // A3001.
                    Li2.Visible = true;
                    A931.Visible = true;
                    A932.Visible = true;
                    A933.Visible = true;
                    A934.Visible = true;
                    A935.Visible = true;
                    A936.Visible = true;
                    Li3.Visible = true;
                    A1001.Visible = true;
                    A1002.Visible = true;
                    Li1.Visible = false;
                    A555.Visible = false;
                    A556.Visible = false;
                    A557.Visible = false;
                    A558.Visible = false;
                    A559.Visible = false;
                    A560.Visible = false;
                    A561.Visible = false;
                    A562.Visible = false;
                    A563.Visible = false;
                    A564.Visible = false;
                    A565.Visible = false;
                    A566.Visible = false;
                    A567.Visible = false;
                    A568.Visible = false;
                    A569.Visible = false;
                    A570.Visible = false;
                    A571.Visible = false;
                    A572.Visible = false;
                    A573.Visible = false;
                    A574.Visible = false;
                    A575.Visible = false;
                    A576.Visible = false;
                    A577.Visible = false;
                    A578.Visible = false;
                    dd1.Visible = false;
                    A1.Visible = false;
                    A17.Visible = false;
                    A14.Visible = false;
                    dd2.Visible = false;
                    A2.Visible = false;
                    A19.Visible = false;
                    A7.Visible = false;
                    dd3.Visible = false;
                    A5.Visible = false;
                    A20.Visible = false;
                    A8.Visible = false;
                    dd4.Visible = false;
                    A3.Visible = false;
                    A21.Visible = false;
                    A10.Visible = false;
                    dd5.Visible = false;
                    A4.Visible = false;
                    A22.Visible = false;
                    A11.Visible = false;
                    dd6.Visible = false;
                    A6.Visible = false;
                    A23.Visible = false;
                    A13.Visible = false;
                    dd7.Visible = false;
                    A9.Visible = false;
                    A24.Visible = false;
                    A15.Visible = false;
                    dd8.Visible = false;
                    A12.Visible = false;
                    A25.Visible = false;
                    A16.Visible = false;
                    dd9.Visible = false;
                    A18.Visible = false;
                    A26.Visible = false;
                    A27.Visible = false;
                    dd10.Visible = false;
                    A28.Visible = false;
                    A29.Visible = false;
                    A30.Visible = false;
                    dd11.Visible = false;
                    AA31.Visible = false;
                    AA32.Visible = false;
                    AB51.Visible = false;
                    AB52.Visible = false;
                    AA33.Visible = false;
                    AA36.Visible = false;
                    AA37.Visible = false;
                    AA38.Visible = false;
                    AA39.Visible = false;
                    AA40.Visible = false;
                    AA41.Visible = false;
                    AA99.Visible = false;
                    AA42.Visible = false;
                    AA43.Visible = false;
                    AB53.Visible = false;
                    dd12.Visible = false;
                    AA45.Visible = false;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;
                    AA49.Visible = false;
                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;
                    Li45.Visible = false;
                    A3001.Visible = false;
                    A3001.Visible = false;
                }
                else if (Session["role"].ToString() == "KMDA")
                {
                    // Hides the same Li2 and Li3 set as the Administrator branch, plus the dd1 to
                    // dd11 headers and Li45 and A3001. The individual entries under the dd headers
                    // are not touched here.
                    Li2.Visible = false;
                    A931.Visible = false;
                    A932.Visible = false;
                    A933.Visible = false;
                    A934.Visible = false;
                    A935.Visible = false;
                    A936.Visible = false;
                    Li3.Visible = false;
                    A1001.Visible = false;
                    A1002.Visible = false;
                    dd1.Visible = false;
                    dd2.Visible = false;
                    dd3.Visible = false;
                    dd4.Visible = false;
                    dd5.Visible = false;
                    dd6.Visible = false;
                    dd7.Visible = false;
                    dd8.Visible = false;
                    dd9.Visible = false;
                    dd10.Visible = false;
                    dd11.Visible = false;
                    Li45.Visible = false;
                    A3001.Visible = false;
                    A3001.Visible = false;
                }
                else if (Session["role"].ToString() == "ULBUPHC")
                {

                }
                else if (Session["role"].ToString() == "ULB")
                {
                    // Hides exactly the same controls as the Administrator branch.
                    Li2.Visible = false;
                    A931.Visible = false;
                    A932.Visible = false;
                    A933.Visible = false;
                    A934.Visible = false;
                    A935.Visible = false;
                    A936.Visible = false;
                    Li3.Visible = false;
                    A1001.Visible = false;
                    A1002.Visible = false;
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {

                }
            }
        }

        /// <summary>
        /// Empties the three password text boxes. It is called on the first load and after a save
        /// that gets past validation.
        /// </summary>
        private void SetZero()
        {
            // The zone is looked up by its Windows ID. If the host has no zone with that ID,
            // FindSystemTimeZoneById throws, and because nothing here catches it, the exception
            // propagates to the caller.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string str = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtOldPasswrd.Text = "";
            txtNewPassord.Text = "";
            txtConfirmNewPassord.Text = "";
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // SignOut removes the forms-authentication ticket. The session keys are then
                // nulled before Abandon, so they read as null for the rest of this request as
                // well.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx",true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // With endResponse false, the rest of the page lifecycle still runs before the
                // browser follows the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        /// <summary>
        /// Reads fixed positions of a dd/MM/yyyy string: characters 0-1, 3-4 and 6-9. It returns
        /// them as year/second/first, so "25/12/2023" becomes "2023/12/25". A string shorter than
        /// 10 characters makes Substring throw; the error is logged and the input is returned
        /// unchanged, because strValue is only reassigned after the whole expression succeeds.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/' and pads the first two parts to two digits. It keeps the first four
        /// characters of the third part, which drops any time text, and then swaps the first two
        /// parts. For example, "3/7/2024 10:15:00 AM" becomes "07/03/2024".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // ToString sits outside the try, so a null argument throws instead of being returned.
            string strDate = strDateTime.ToString();
            try
            {
                string[] strValue;
                strValue = strDate.Split('/');

                // Fewer than three parts, or a third part shorter than four characters, throws
                // inside the try, and the original string is returned unchanged.
                if (strValue[0].Length == 1)
                {
                    strValue[0] = "0" + strValue[0];
                }
                if (strValue[1].Length == 1)
                {
                    strValue[1] = "0" + strValue[1];
                }

                strValue[2] = strValue[2].Substring(0, 4);

                strDate = strValue[1] + "/" + strValue[0] + "/" + strValue[2];
                return strDate;
            }
            catch (Exception ex)
            {
                return strDate;
            }
        }
        /// <summary>
        /// Same parsing as LocalDateTime, but the output is third-first-second joined with '-'. For
        /// example, "3/7/2024 10:15:00 AM" becomes "2024-03-07", with the first part treated as the
        /// month.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                string[] strValue;
                strValue = strDate.Split('/');

                if (strValue[0].Length == 1)
                {
                    strValue[0] = "0" + strValue[0];
                }
                if (strValue[1].Length == 1)
                {
                    strValue[1] = "0" + strValue[1];
                }

                strValue[2] = strValue[2].Substring(0, 4);

                strDate = strValue[2] + "-" + strValue[0] + "-" + strValue[1];
                return strDate;
            }
            catch (Exception ex)
            {
                return strDate;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order and each shows one alert and returns early. Those early
                // returns skip the final SetZero, so the entered values are not cleared.
                if (txtOldPasswrd.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Old Password can\\'t left empty')", true);
                    return;
                }
                if (txtNewPassord.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('New Password can\\'t left empty')", true);
                    return;
                }
                if (txtConfirmNewPassord.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Confirm New Password can\\'t left empty')", true);
                    return;
                }

                String query2 = "";
                // Session values are passed through MySqlHelper.EscapeString before being placed
                // inside the quoted literals. If the table is null or has no rows, the
                // old-password check is skipped. The UPDATE below then matches nothing and the
                // user sees "Password not changed".
                DataTable dtUserDetails = objDataTransaction.SelectDataTable("select * from user_master where name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and user_id='" + MySqlHelper.EscapeString(Session["user_id"].ToString().Trim()) + "'");
                if (dtUserDetails != null)
                {
                    if (dtUserDetails.Rows.Count > 0)
                    {
                        // Both sides are trimmed and compared as exact strings, so case
                        // differences count as a mismatch.
                        if (dtUserDetails.Rows[0]["password"].ToString().Trim() != txtOldPasswrd.Text.Trim())
                        {
                            ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Old Password not valid')", true);
                            return;
                        }
                    }
                }

                // The confirm check runs only after the old password has been accepted, so a wrong
                // old password is reported first.
                if (txtNewPassord.Text.Trim() != txtConfirmNewPassord.Text.Trim())
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('New Passowrd and Confirm Password missmatched')", true);
                    return;
                }

                
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strLocalDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                // The WHERE clause repeats the old password. The row is therefore changed only if
                // it still holds that value at write time, and a return of 0 means nothing was
                // updated.
                string strSql = "update user_master set password='" + MySqlHelper.EscapeString(txtNewPassord.Text.Trim()) + "' where name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and user_id='" + MySqlHelper.EscapeString(Session["user_id"].ToString().Trim()) + "' and password='" + MySqlHelper.EscapeString(txtOldPasswrd.Text.Trim()) + "'";
                int intSave = objDataTransaction.executeNonSelectSQL(strSql);

                // A positive count from executeNonSelectSQL is treated as success.
                if (intSave > 0)
                {
                   
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Password Changed Successfully')", true);
                    // The success path clears the boxes here and again at the SetZero after the
                    // try.
                    SetZero();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Password not changed')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                // Any exception shows the same message as the zero-row case, and returning here
                // skips the final SetZero.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Password not changed')", true);
                return;
            }
            // Reached after either the success or the zero-row branch, so both leave the form
            // empty.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Serves the main page shown after login, and sends users with no session name to the login page.
 * On the first load, a ULB user's name is split into code and name parts for client-side fields,
 * and a login event is logged. The AA99 element is hidden for every role except CVC and
 * CVCDISTRICT. Logout clears the session keys, abandons the session and returns to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


namespace sybevan
{
    public partial class _Default : System.Web.UI.Page
    {
        string strFormNm = "Main Frame";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["name"] == null)
                {
                    Response.Redirect("~/Account/Login.aspx", true);
                    return;
                }
                else
                {
                    if (!IsPostBack)
                    {
                        string strImpliment = "Continue";
                        int intGrpRepeation = 0;
                        string strUserName = Session["name"].ToString().Trim();
                        if (Session["role"].ToString().Trim() == "ULB")
                        {
                            // Expects names like "Some ULB(12345)": the five characters after the
                            // last "(" give "12345", and the text before the first "(" gives "Some
                            // ULB". A name without "(" makes the second Substring length -1, which
                            // throws. The outer catch logs it and skips the rest of the setup.
                            strULBCode.Value = strUserName.Substring(strUserName.LastIndexOf("(") + 1, 5);
                            strULBName.Value = strUserName.Substring(0, strUserName.IndexOf("("));
                            strRole.Value = Session["role"].ToString().Trim();
                        }

                        lblUser.Text = Session["name"].ToString();
                        // Logged on every non-postback load of this page, not only the first after
                        // signing in.
                        clsLogWriter.LogEvent("frmDefault", lblUser.Text, "Login");
                        if (Session["role"].ToString() != "Administrator")
                        {
                            strImpliment = "default_can_implement as ";
                            intGrpRepeation = 1;
                        }

                        if (Session["role"].ToString() != "CVC" && Session["role"].ToString().Trim() != "CVCDISTRICT")
                        {
                            // Hidden through an inline style, and any failure is swallowed so it
                            // cannot stop the load.
                            try { AA99.Attributes.Add("style", "display:none"); }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void LockControls(string userType)
        {
            try
            {
                if (userType == "Administrator")
                {
                }
                else
                {
                    return;
                }

            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

    }
}

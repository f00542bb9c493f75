/*
 * Handles the sign-in page. Page_Load builds the database helper's connection on every request
 * before any button handler runs. The login button checks the typed user name and password against
 * the user_master row; on a match it copies that row's id, name and role into session and issues a
 * persistent forms-authentication cookie. A second handler looks the user up in users_info and
 * mails the stored password through sendMail. ValidateUser leaves the fetched row in the shared
 * dtUserInfo field, which the login handler reads afterwards, so they must run in that order.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Mail;

namespace sybevan.Account
{
    public partial class Login : System.Web.UI.Page
    {
        int intVisitor = 0;

        /// <summary>
        /// Holds the last table fetched by ValidateUser or the forgotten-password handler.
        /// cmdLogin_Click reads its first row right after a successful ValidateUser, so nothing may
        /// refill it between those two steps.
        /// </summary>
        DataTable dtUserInfo;
        /// <summary>
        /// A new helper is created with each page instance, so every request, postbacks included,
        /// gets its own connection object from Page_Load.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Must run before any click handler touches the database, because the helper's
                // query methods reopen the connection object built here.
                objDataTransaction.createDbConnections();
                if (!IsPostBack)
                {
                    txtUserName.Focus();
                    // A visitor who already has a session user id skips the form and goes straight
                    // to the default page.
                    if (Session["user_id"] != null)
                    {
                        Response.Redirect("~/default.aspx", true);
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Returns true only when a row exists for the user name and its password column equals the
        /// typed text. Any failure along the way yields false.
        /// </summary>
        private Boolean ValidateUser(string userName, string passWord)
        {
            string pwd = null;
            try
            {
                // An unknown user gives an empty table, so Rows[0] below throws; the catch logs it
                // and pwd stays null, making the method return false. A null result from the
                // helper also throws at the next line and ends in the catch the same way.
                dtUserInfo = objDataTransaction.SelectDataTable("select * from user_master where user_id=@user_id", new MySql.Data.MySqlClient.MySqlParameter("@user_id", userName));
                if (!dtUserInfo.Equals(null))
                {
                    pwd = dtUserInfo.Rows[0]["password"].ToString();

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[ValidateUser] Exception " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }

            if (pwd == null) return false;
            // The third argument false makes the comparison case-sensitive, so "Secret" and
            // "secret" do not match.
            return (String.Compare(pwd, passWord, false) == 0);
        }

        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Only exactly empty fields are rejected here, so a field of spaces passes on to
                // ValidateUser. Each branch names which input is missing and stops.
                if (txtUserName.Text.Equals("") && txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the username and password.";
                    return;
                }
                else if (txtUserName.Text.Equals("") && !txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the username.";
                    return;
                }
                else if (!txtUserName.Text.Equals("") && txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the password.";
                    return;
                }

                HttpBrowserCapabilities browser = Request.Browser;
                string browname = browser.Browser.ToString();
                HttpRequest cr = System.Web.HttpContext.Current.Request;

                // The X-Forwarded-For header wins when present and is logged as sent, which may be
                // a comma-separated chain. Otherwise the direct client address is used, and if
                // that is empty the IP stays empty.
                string strIpAddress = string.Empty;
                if (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                {
                    strIpAddress = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
                }
                else if (System.Web.HttpContext.Current.Request.UserHostAddress.Length != 0)
                {
                    strIpAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
                }

                clsLogWriter.writeExMsg("UserName : " + txtUserName.Text.ToString() + " : Browser : " + browser.Browser.ToString() + " : Version : " + browser.Version.ToString() + " : IP : " + strIpAddress, this);


                if (ValidateUser(txtUserName.Text, txtUserPass.Text))
                {


                    // These reads rely on the table ValidateUser just filled from user_master.
                    Session["user_id"] = dtUserInfo.Rows[0]["user_id"].ToString();
                    Session["name"] = dtUserInfo.Rows[0]["name"].ToString();
                    Session["role"] = dtUserInfo.Rows[0]["role"].ToString();

                    // Passing true makes the forms-authentication cookie persistent across browser
                    // sessions instead of ending when the browser closes.
                    FormsAuthentication.RedirectFromLoginPage
                      (txtUserName.Text, true /* createPersistentCookie */);
                    Response.Redirect("~/default.aspx", false);

                }
                else
                {
                    lblMsg.Text = "Your login attempt was not successful. Please try again.";
                    clsLogWriter.writeExMsg("Login Failed", this);
                }




            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Looks the typed user up in users_info. If the row has a non-empty email_id, it mails
        /// that row's password column to it. An unknown user shows "Unauthorized User.", while an
        /// empty address or a failed send leaves the message hidden.
        /// </summary>
        protected void LinkButtonCantLogIn_Click(object sender, EventArgs e)
        {
            lblMsg.Visible = false;
            try
            {
                if (txtUserName.Text.ToString() == "")
                {
                    lblMsg.Text = "Please Enter User.";
                    lblMsg.Visible = true;
                    return;
                }
                string strPwd = null;
                string strEmail = null;
                dtUserInfo = objDataTransaction.SelectDataTable("select a.user_id, a.disp_name,a.password, a.email_id from users_info AS a where a.user_id = @user_id", new MySql.Data.MySqlClient.MySqlParameter("@user_id", txtUserName.Text.ToString()));

                if (!dtUserInfo.Equals(null))
                {
                    if (dtUserInfo.Rows.Count > 0)
                    {
                        // A database NULL comes back as DBNull, which passes this check. Its
                        // ToString gives an empty string, so the next check is what filters out
                        // missing addresses.
                        if (dtUserInfo.Rows[0]["email_id"] != null)
                        {
                            strEmail = dtUserInfo.Rows[0]["email_id"].ToString();
                            if (strEmail != "")
                            {
                                strPwd = dtUserInfo.Rows[0]["password"].ToString();
                                int iResult = sendMail(strEmail, "Forgot Password", "Your Password is " + strPwd);
                                // Only a return of 1 from sendMail shows the confirmation; 0 means
                                // the send threw and was logged there.
                                if (iResult == 1)
                                {
                                    lblMsg.Text = "Password has been sent to your email address.";
                                    lblMsg.Visible = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        lblMsg.Text = "Unauthorized User.";
                        lblMsg.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.WriteLine("[ValidateUser] Exception " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Sends a plain message from the fixed no-reply sender through the server named by the
        /// SmtpServer app setting. Returns 1 on success and 0 after logging any exception.
        /// SmtpServer is a static property, so the setting applies to every later send in the
        /// process.
        /// </summary>
        public int sendMail(string mailTo, string mailSub, string mailBody)
        {
            try
            {
                SmtpMail.SmtpServer = System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"];

                MailMessage msg = new MailMessage();
                msg.From = "noreply@sender.example";
                msg.To = mailTo;
                msg.Subject = mailSub;
                msg.Body = mailBody;
                // The page renders only after the handler finishes, so this text is seen only if
                // the send throws, because the success path hides the label again.
                lblMsg.Text = "Please wait.....";
                lblMsg.Visible = true;
                SmtpMail.Send(msg);

                lblMsg.Visible = false;
                return 1;

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return 0;

            }

        }
    }
}

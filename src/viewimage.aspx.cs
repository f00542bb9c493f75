/*
 * Shows one uploaded photo, named in the query string, to a signed-in user only. The name must be
 * a bare file name. The page then shows that file from ~/uploadfile if it exists, or "Image not
 * found" otherwise.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace sybevan
{
    public partial class viewimage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the request here, so the Session read below never runs without
                // a session.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            lblUser.Text = Session["name"].ToString();
            // Both outputs are reset on every load, so only one path below makes the image
            // visible.
            imgPhoto.Visible = false;
            lblMsg.Text = "";

            try
            {
                // The physical status report passes the stored photo name as it is in the table.
                // Only a bare file name inside ~/uploadfile is shown.
                string strImgFileNm = Request.QueryString["imgfilenm"] ?? "";
                // For example, imgfilenm=..%2FWeb.config arrives decoded as "../Web.config", which
                // contains "/" and "..", so it is refused before any file is touched.
                if (strImgFileNm == "" || strImgFileNm.Contains("/") || strImgFileNm.Contains("\\") || strImgFileNm.Contains("..") || Path.GetFileName(strImgFileNm) != strImgFileNm)
                {
                    lblMsg.Text = "Image not found";
                    return;
                }

                if (File.Exists(Server.MapPath("~/uploadfile/") + strImgFileNm))
                {
                    // Stored names can hold spaces and parentheses, and UrlPathEncode turns them
                    // into a usable URL path.
                    imgPhoto.ImageUrl = "~/uploadfile/" + HttpUtility.UrlPathEncode(strImgFileNm);
                    imgPhoto.AlternateText = strImgFileNm;
                    imgPhoto.Visible = true;
                }
                else
                {
                    lblMsg.Text = "Image not found";
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the image stays hidden and the message stays empty.
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}

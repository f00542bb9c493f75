/*
 * Static helpers for an ASP.NET Web Forms application. They reshape date strings between
 * day-first, month-first and year-first layouts, and enable, disable or clear form controls based
 * on other controls' values. They also turn control values into quoted SQL literal text, name and
 * copy pictures under the site's uploadfile folder, and compute an April-to-March financial year.
 * Other helpers pull distinct column values and send HTML mail over SMTP. All state lives in
 * public static fields shared by every caller in the application domain; ageCalculator writes
 * booAge and getFinancialYr writes strFinYear. Most methods catch every exception and return an
 * empty string or leave controls unchanged, so a failure shows up only as a blank or unchanged
 * result.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;

namespace sybevan
{
    public static class clsContant
    {
         /// <summary>
         /// Shared connection used by setPicName for its select and update; it is read as is, so it
         /// must be assigned before that call.
         /// </summary>
         public static MySql.Data.MySqlClient.MySqlConnection objDBcon;
         public static DataTable dtTR;
         public static DataTable dtActionTaken;
         public static DataTable dtMemberDetails;
         /// <summary>
         /// Written by ageCalculator and returned as its result; being static, the last value stays
         /// visible to later calls from any request.
         /// </summary>
         public static bool booAge = false;
         public static bool booDate = false;
         /// <summary>
         /// Overwritten by each getFinancialYr call, which also returns it.
         /// </summary>
         public static string strFinYear = "";
         public static string shgname = "";
         public static string strAWCCODE = "";
         public static string strMAPID = "AD";

        /// <summary>
        /// Zero-based, so month number m maps to strMnthArr[m - 1]; for example, 3 gives "March".
        /// </summary>
        public static string[] strMnthArr = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        public static int intTempSlNo = 1;

         /// <summary>
         /// Reorders a slash-separated day/month/year string into year-month-day by swapping the
         /// first and third parts. For example, "25/12/2020" becomes "2020-12-25". Parts are not
         /// padded or validated, and input with fewer than three parts returns "".
         /// </summary>
         public static string convDate_yyymmdd(string strDate)
         {
             string strRt = "";
             try 
             {
               string[] strdDate = strDate.Split('/');
                 strRt =  strdDate[2] + "-" + strdDate[1] + "-" + strdDate[0];
             }
             catch (System.Exception ex) 
             {
             }
                 return strRt;
         }

         /// <summary>
         /// Like convDate_yyymmdd, but tries '-' first and falls back to '/'. For example,
         /// "25-12-2020" and "25/12/2020" both give "2020-12-25". A string with no '-' splits into
         /// one part, so indexing part 2 throws and the '/' branch runs. If both fail, the result
         /// is "".
         /// </summary>
         public static string convDate_yyymmdd2(string strDate)
         {
             string strRt = "";
             string[] strdDate;
             try
             {
                 strdDate = strDate.Split('-');
                 strRt = strdDate[2] + "-" + strdDate[1] + "-" + strdDate[0];
             }
             catch (System.Exception ex)
             {
                 try
                 {
                     strdDate = strDate.Split('/');
                     strRt = strdDate[2] + "-" + strdDate[1] + "-" + strdDate[0];
                 }
                 catch (System.Exception ex1)
                 {

                 }
             }
             return strRt;
         }

         /// <summary>
         /// Expects month first: "12-25-2020" or "12/25/2020" gives "2020-12-25", the third part
         /// leading, then the first, then the second. Falls back from '-' to '/' the same way as
         /// convDate_yyymmdd2 and returns "" if both fail.
         /// </summary>
         public static string convDate_yyymmdd3(string strDate)
         {
             string strRt = "";
             string[] strdDate;
             try
             {
                 strdDate = strDate.Split('-');
                 strRt = strdDate[2] + "-" + strdDate[0] + "-" + strdDate[1];
             }
             catch (System.Exception ex)
             {
                 try
                 {
                     strdDate = strDate.Split('/');
                     strRt = strdDate[2] + "-" + strdDate[0] + "-" + strdDate[1];
                 }
                 catch (System.Exception ex1)
                 {
                 }
             }
             return strRt;
         }

        /// <summary>
        /// Pads day and month to two digits. For a '/' input the order is kept ("5/3/2020" gives
        /// "05/03/2020"). For a '-' input the first two parts are swapped ("5-3-2020" gives
        /// "03/05/2020"). The '-' branch is reached only when the '/' split throws. That branch is
        /// not guarded, so a string that fails both splits throws to the caller.
        /// </summary>
        public static string convertDate(string strDtValue)
        {
            string strdDate;
            string[] strArrDate;
            try
            {
                strArrDate = strDtValue.Split('/');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[0] + "/" + strArrDate[1] + "/" + strArrDate[2];
                return strdDate;
            }
            catch (System.Exception ex)
            {
                strArrDate = strDtValue.Split('-');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2];
                return strdDate;
            }
        }

        /// <summary>
        /// Same padding as convertDate, but both branches swap the first two parts. So "5/3/2020"
        /// and "5-3-2020" both give "03/05/2020". A failure in the '-' fallback is not caught and
        /// reaches the caller.
        /// </summary>
        public static string convertDate2(string strDtValue)
        {
            string strdDate;
            string[] strArrDate;
            try
            {
                strArrDate = strDtValue.Split('/');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2];
                return strdDate;
            }
            catch (System.Exception ex)
            {
                strArrDate = strDtValue.Split('-');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2];
                return strdDate;
            }
        }

        /// <summary>
        /// Same as convertDate2, but keeps only the first four characters of the third part. This
        /// drops any trailing time: "5/3/2020 10:15:00" gives "03/05/2020". A third part shorter
        /// than four characters throws in Substring.
        /// </summary>
        public static string convertDatenew(string strDtValue)
        {
            string strdDate;
            string[] strArrDate;
            try
            {
                strArrDate = strDtValue.Split('/');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2].Substring (0,4);
                return strdDate;
            }
            catch (System.Exception ex)
            {
                strArrDate = strDtValue.Split('-');

                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strdDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2].Substring(0, 4);
                return strdDate;
            }
        }

        /// <summary>
        /// Formats through "dd/MM/yyyy" and then reorders to year-month-day. In that format string
        /// '/' is the current culture's date separator, so the output may use '-'. The second
        /// branch covers that case. With any other separator both splits fail and "" is returned.
        /// </summary>
        public static string convDateFrmDataTable_yyymmdd(DateTime dtDate)
        {
            string strRt = "";
            string strDate = ""; 

            strDate = dtDate.ToString("dd/MM/yyyy");
                string[] strdDate;
                try
                {
                    strdDate = strDate.Split('/');
                    strRt = strdDate[2] + "-" + strdDate[1] + "-" + strdDate[0];
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        strdDate = strDate.Split('-');
                        strRt = strdDate[2] + "-" + strdDate[1] + "-" + strdDate[0];
                    }
                    catch (System.Exception ex1)
                    {
                    }
                }
                return strRt;
            }

        /// <summary>
        /// Both dates must be day/month/year strings. When ageCalculator reports false, the three
        /// lists are disabled and reset to their first entry. This method never re-enables them. A
        /// parse failure leaves all three unchanged.
        /// </summary>
        public static void setDdlEnblDsbl(string strContDt, string strDOBDt, System.Web.UI.WebControls.DropDownList ddlMVaccine, System.Web.UI.WebControls.DropDownList ddlVitaA, System.Web.UI.WebControls.DropDownList ddlDeworming)
        {
            try
            {
                string[] strArrCntDt = strContDt.Split('/');
                DateTime dtContDt = new DateTime(int.Parse(strArrCntDt[2]),int.Parse(strArrCntDt[1]),int.Parse(strArrCntDt[0]));

                string[] strArrDOBDt = strDOBDt.Split('/');
                DateTime dtDOBDt = new DateTime(int.Parse(strArrDOBDt[2]), int.Parse(strArrDOBDt[1]), int.Parse(strArrDOBDt[0]));

                // Contact date comes first, so the age is measured from birth to contact.
                if (ageCalculator(dtContDt, dtDOBDt) == false)
                {
                    ddlMVaccine.Enabled = false;
                    ddlVitaA.Enabled = false;
                    ddlDeworming.Enabled = false;

                    ddlMVaccine.SelectedIndex = 0;
                    ddlVitaA.SelectedIndex = 0;
                    ddlDeworming.SelectedIndex = 0;
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Counts 30-day blocks from dtTo to dtFrom, with 13 as the threshold. For example, 390
        /// days gives 13.0 and true, while 389 days gives about 12.97 and false. When dtFrom is not
        /// later than dtTo, the flag is not touched, so the value left by the previous call is
        /// returned.
        /// </summary>
        public static bool ageCalculator(DateTime dtFrom, DateTime dtTo)
        {
            try
            {
                if ((dtFrom > dtTo))
                {
                    double myNumDate = (dtFrom - dtTo).TotalDays;
                    double myDivResult = myNumDate / 30;

                    if (myDivResult >= 13)
                    {
                        booAge = true;
                    }
                    else
                    {
                        booAge = false;
                    }
                }
            }
            catch (System.Exception ex)
            {

            }

            return booAge;
        }

        /// <summary>
        /// Enables the text box only when the list's selected value equals strmsg and the first
        /// entry is not selected. Otherwise the box is disabled and its text cleared, so stale
        /// input is dropped.
        /// </summary>
        public static void setDisableOnLoad(System.Web.UI.WebControls.DropDownList drpSrc, string strmsg, System.Web.UI.WebControls.TextBox objTxtBox)
        {
            try 
            {
                if (drpSrc.SelectedValue.ToString() != strmsg || drpSrc.SelectedIndex == 0)
                {
                    objTxtBox.Enabled = false;
                    objTxtBox.Text = "";
                }
                else 
                {
                    objTxtBox.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Compares each item's ToString, which for a ListItem is its Text, with strmsg. Every
        /// matching item sets the box state, so with duplicate texts the last match wins. If no
        /// item matches, the box is left unchanged.
        /// </summary>
        public static void setDisableOnLoad_chk(System.Web.UI.WebControls.CheckBoxList objCntrlSrcID, string strmsg, System.Web.UI.WebControls.TextBox objTxtBox)
        {
            try
            {
                for (int i = 0; i < objCntrlSrcID.Items.Count; i++)
                {
                    if (objCntrlSrcID.Items[i].ToString() == strmsg)
                    {
                        if (objCntrlSrcID.Items[i].Selected == true)
                        {
                            objTxtBox.Enabled = true;
                        }
                        else 
                        {
                            objTxtBox.Enabled = false;
                            objTxtBox.Text = "";
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// strmsg holds allowed values joined by '~'. Each non-matching value disables the target,
        /// and a match enables it and stops the loop. For example, with "A~B" and selection "B",
        /// the first pass disables and the second enables and breaks. An empty selection leaves the
        /// target disabled.
        /// </summary>
        public static void setDisableOnLoad(System.Web.UI.WebControls.DropDownList drpSrc, string strmsg, System.Web.UI.WebControls.DropDownList drpTar)
        {
            try
            {
                string[] strArr  = strmsg.Split('~');
                int iLength = strArr.Length;
                for (int i = 0; i < iLength; i++)
                {
                    if (drpSrc.SelectedValue.ToString() != strArr[i].ToString() || drpSrc.SelectedValue.ToString() == "")
                    {
                        drpTar.Enabled = false;
                    }
                    else if (drpSrc.SelectedValue.ToString() == strArr[i].ToString())
                    {
                        drpTar.Enabled = true;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Enables the list only for a whole number up to 7 in the text box; empty text or a larger
        /// number disables it. Non-numeric text makes int.Parse throw, and the list's state is then
        /// left unchanged.
        /// </summary>
        public static void setDisbCntrlOnLoad(System.Web.UI.WebControls.TextBox objTextBox, System.Web.UI.WebControls.DropDownList objDrpDwnList)
        {
            try
            {
                if (objTextBox.Text == "")
                {
                    objDrpDwnList.Enabled = false;
                }
                else if (objTextBox.Text != "")
                {
                    if (int.Parse(objTextBox.Text) <= 7)
                    {
                        objDrpDwnList.Enabled = true;
                    }
                    else 
                    {
                        objDrpDwnList.Enabled = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Left-pads day and month by taking the part of "00" needed to reach two digits. Day 5 has
        /// length 1, so "0" is prepended; day 15 gets nothing. The year is not padded, so 1 March
        /// 2021 gives "01/03/2021".
        /// </summary>
        public static string convDate_dmy(DateTime dtDate)
        {
            string strResult = "";

            try 
            {
                strResult = "00".Substring(0, "00".Length - dtDate.Day.ToString().Length)
                                 + dtDate.Day.ToString() + "/" + "00".Substring(0, "00".Length - dtDate.Month.ToString().Length)
                                + dtDate.Month.ToString() + "/" + dtDate.Year.ToString();
            
            }
            catch (System.Exception ex)
            {
            
            }
            return strResult;
        }

        /// <summary>
        /// Counts the rows for this id that already have a pic_code and names the new picture
        /// id_(count+1). For example, with two such rows, id "C12" gets "C12_3". It then stores
        /// that name on the row whose file_name matches and copies the uploaded jpg to the new
        /// name.
        /// </summary>
        public static void setPicName(string strPicFileNm, string strChldId)
        {
            try 
            {
                DataTransaction objData = new DataTransaction();

                // Both inputs are escaped before they are joined into the SQL text, and a null
                // input is treated as "".
                string strSafeChldId = MySql.Data.MySqlClient.MySqlHelper.EscapeString(strChldId ?? "");
                string strSafePicFileNm = MySql.Data.MySqlClient.MySqlHelper.EscapeString(strPicFileNm ?? "");

                DataTable dtRst = objData.SelectDataTable("select obj_code, pic_code from survey_details where obj_code = '" + strSafeChldId + "' AND pic_code IS NOT NULL", objDBcon);
                // A null result means the select failed in the data layer, so nothing is renamed
                // or copied.
                if (dtRst == null) return;

                string strTarPicNm = "";
                if (dtRst.Rows.Count == 0)
                {
                    strTarPicNm = strChldId + "_1";
                }
                else
                {
                    strTarPicNm = strChldId + "_" + (dtRst.Rows.Count + 1).ToString();
                }

                int irecrd = objData.executeNonSelectSQL("update survey_details set pic_code = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(strTarPicNm) + "' where obj_code = '" + strSafeChldId + "' and file_name='" + strSafePicFileNm + "'", objDBcon);

                if (System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath("~") + @"\uploadfile\" + strPicFileNm + ".jpg"))
                {
                    // Copy is called without overwrite, so an existing target file throws. The
                    // catch below ends the method at that point, after the database update has
                    // already run.
                    System.IO.File.Copy(System.Web.HttpContext.Current.Server.MapPath("~") + @"\uploadfile\" + strPicFileNm + ".jpg", System.Web.HttpContext.Current.Server.MapPath("~") + @"\uploadfile\" + strTarPicNm + ".jpg");
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads the whole file into memory and builds the image from a MemoryStream. The file
        /// handle is released when the using block ends, while the image stays usable. Exceptions
        /// are not caught and reach the caller.
        /// </summary>
        public static System.Drawing.Image getImageRotate(string fileName)
        {
            System.Drawing.Image Pic = null;
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                fileStream.Close();
                Pic = System.Drawing.Image.FromStream(new System.IO.MemoryStream(buffer));
                buffer = null;
            }
            
            GC.Collect();

            return Pic;
        }

        /// <summary>
        /// Financial years run April to March. 15 February 2021 gives "2020-2021" and 1 April 2021
        /// gives "2021-2022". The result is also stored in strFinYear.
        /// </summary>
        public static string getFinancialYr(DateTime dtDate)
        {
            try
            {
                if (dtDate.Month < 4)
                {
                    strFinYear = (dtDate.Year - 1) + "-" + dtDate.Year;
                }
                else if (dtDate.Month >= 4)
                {
                    strFinYear = dtDate.Year + "-" + (dtDate.Year + 1);
                }
            }
            catch (System.Exception ex)
            {
            }

            return strFinYear;
        }

        /// <summary>
        /// Returns one row per distinct value of the named column. Building from DefaultView means
        /// any RowFilter or Sort set on that view applies. A null table or unknown column yields
        /// null.
        /// </summary>
        public static DataTable GetUniqueValues(DataTable dtSourceTbl, string strFilterField)
        {
            DataTable result;
            try
            {
                // The true argument asks ToTable for distinct rows over the listed columns.
                result = dtSourceTbl.DefaultView.ToTable( /*distinct*/ true, new string[]{strFilterField});
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

       
            /// <summary>
            /// Sends an HTML message and returns a status text instead of throwing. On failure the
            /// text is the exception message followed by "Problem occured.". The time-zone lookup
            /// sits outside the try, so an unknown zone id throws to the caller.
            /// </summary>
            public static  string sendMail(string toList, string from, string ccList, string subject, string body)
            {
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strDateTimeLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");

                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                string msg = string.Empty;
                try
                {
                    System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress("requisition.mailer@mail.example");
                    message.From = fromAddress;
                    // MailAddressCollection.Add accepts several comma-separated addresses in one
                    // string.
                    message.To.Add(toList);
                    // The CC line is added only for a non-empty list, since an empty string would
                    // make Add throw.
                    if (ccList != null && ccList != string.Empty)
                        message.CC.Add(ccList);
                    message.Subject = subject;
                    //Set IsBodyHtml to true means you can send HTML email.
                    message.IsBodyHtml = true;
                    message.Body = body;
                    smtpClient.EnableSsl = true;
                    smtpClient.Host = "mail.example";
                    smtpClient.Port = 587;
                    // Setting UseDefaultCredentials replaces Credentials, so this line must stay
                    // before the explicit assignment below; reversed, the explicit credentials
                    // would be discarded.
                    smtpClient.UseDefaultCredentials = true;
                    smtpClient.Credentials = new System.Net.NetworkCredential("requisition.mailer@mail.example", "SMTP_PASSWORD");
                    smtpClient.Send(message);
                    msg = "Mail send successfully.";
                }
                catch (Exception ex)
                {
                    msg = ex.Message + "Problem occured.";
                }
                return msg;
            }



            /// <summary>
            /// Same flow as sendMail plus one file attachment. Here the time-zone lookup is inside
            /// the try, so every failure, including a missing attachment file, comes back as the
            /// status text.
            /// </summary>
            public static string sendMailWithAttachment(string toList, string from, string ccList, string subject, string body, string PathToAttachment)
            {
                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                string msg = string.Empty;
                try
                {
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strDateTimeLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");

                    System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress("requisition.mailer@mail.example");
                    message.From = fromAddress;
                    message.To.Add(toList);
                    if (ccList != null && ccList != string.Empty)
                        message.CC.Add(ccList);
                    message.Subject = subject;
                    //Set IsBodyHtml to true means you can send HTML email.
                    message.IsBodyHtml = true;
                    message.Body = body;
                    // The attachment is built from a file path, so a missing or locked file throws
                    // here and is reported through the catch.
                    message.Attachments.Add(new System.Net.Mail.Attachment(PathToAttachment));
                    smtpClient.EnableSsl = true;
                    smtpClient.Host = "mail.example";
                    smtpClient.Port = 587;
                    smtpClient.UseDefaultCredentials = true;
                    smtpClient.Credentials = new System.Net.NetworkCredential("requisition.mailer@mail.example", "SMTP_PASSWORD");
                    smtpClient.Send(message);
                    msg = "Mail send successfully.";
                }
                catch (Exception ex)
                {
                    msg = ex.Message + "Problem occured.";
                }
                return msg;
            }

            /// <summary>
            /// Turns a control's value into SQL literal text: "null" for an empty value, or the
            /// escaped value in single quotes. Matching is on the exact runtime type name, so a
            /// subclass of a listed control, or any other type, returns "". A CheckBoxList gives
            /// its selected items' Text joined by '~'; for example, A and C checked gives "'A~C'".
            /// </summary>
            public static string getControlVal(System.Web.UI.Control objCtrl)
            {
                string strControlType = "";
                string strControlVal = "";

                try
                {
                    strControlType = objCtrl.GetType().Name;

                    if (strControlType == "TextBox")
                    {
                        if (((System.Web.UI.WebControls.TextBox)objCtrl).Text == "")
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(((System.Web.UI.WebControls.TextBox)objCtrl).Text) + "'";
                        }
                    }
                    else if (strControlType == "Label")
                    {
                        if (((System.Web.UI.WebControls.Label)objCtrl).Text == "")
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(((System.Web.UI.WebControls.Label)objCtrl).Text) + "'";
                        }
                    }
                    else if (strControlType == "DropDownList")
                    {
                        // Index 0 is taken as the list's placeholder entry, so selecting it maps
                        // to SQL null.
                        if ((((System.Web.UI.WebControls.DropDownList)objCtrl).SelectedIndex == 0))
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(((System.Web.UI.WebControls.DropDownList)objCtrl).SelectedValue.ToString().Trim()) + "'";
                        }
                    }
                    else if (strControlType == "CheckBoxList")
                    {
                        if (((System.Web.UI.WebControls.CheckBoxList)objCtrl).SelectedValue == "")
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            for (int i = 0; i < (((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items.Count); i++)
                            {
                                if (((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items[i].Selected)
                                {
                                    {
                                        strControlVal = strControlVal + ((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items[i].Text + "~";
                                    }
                                }
                            }
                            // Drops the final '~' left by the loop before quoting.
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(strControlVal.Substring(0, strControlVal.LastIndexOf('~'))) + "'";
                        }
                    }
                    else if (strControlType == "RadioButtonList")
                    {
                        if (((System.Web.UI.WebControls.RadioButtonList)objCtrl).SelectedValue == "")
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            // RadioButtonList.Text returns the selected value, so this matches the
                            // non-empty SelectedValue just checked.
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(((System.Web.UI.WebControls.RadioButtonList)objCtrl).Text) + "'";
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }

                return strControlVal;
            }

            /// <summary>
            /// CheckBoxList-only version of getControlVal that joins the selected items' Value
            /// instead of their Text. Any other control type returns "".
            /// </summary>
            public static string getControlValChk(System.Web.UI.Control objCtrl)
            {
                string strControlType = "";
                string strControlVal = "";

                try
                {
                    strControlType = objCtrl.GetType().Name;

                    if (strControlType == "CheckBoxList")
                    {
                        if (((System.Web.UI.WebControls.CheckBoxList)objCtrl).SelectedValue == "")
                        {
                            strControlVal = "null";
                            return strControlVal;
                        }
                        else
                        {
                            for (int i = 0; i < (((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items.Count); i++)
                            {
                                if (((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items[i].Selected)
                                {
                                    {
                                        strControlVal = strControlVal + ((System.Web.UI.WebControls.CheckBoxList)objCtrl).Items[i].Value + "~";
                                    }
                                }
                            }
                            strControlVal = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(strControlVal.Substring(0, strControlVal.LastIndexOf('~'))) + "'";
                        }
                    }

                        }
                catch (System.Exception ex)
                {
                    }

                return strControlVal;
            }

            /// <summary>
            /// Finds the first row whose file_name has a jpg in uploadfile and copies it over
            /// strCurFile.jpg, replacing any existing file. Only that first existing file is
            /// copied, and an empty target name does nothing.
            /// </summary>
            public static void preparePictureFileNm(DataTable objDataTable, string strCurFile)
        {
            try
            {
                if (strCurFile == "") return;

                string strfilenm = "";
                string strftpPath = @"\uploadfile\";

                for (int i = 0; i < objDataTable.Rows.Count; i++)
                {
                    strfilenm = objDataTable.Rows[i]["file_name"].ToString();
                    if (System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath("~") + strftpPath + strfilenm + ".jpg"))
                    {
                        System.IO.File.Copy(System.Web.HttpContext.Current.Server.MapPath("~") + strftpPath + strfilenm + ".jpg", System.Web.HttpContext.Current.Server.MapPath("~") + strftpPath + strCurFile + ".jpg",true);
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Uses a non-zero remainder so negative values work too: -3 % 2 is -1 in C#, which still
        /// counts as odd.
        /// </summary>
        public static bool IsOdd(int value)
        {
            return value % 2 != 0;
        }
    }





    }

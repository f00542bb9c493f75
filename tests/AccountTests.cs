// Log in, main menu, log out, password reminder and change of password.
public class AccountTests
{
    [Fact]
    public void LogInOpensTheMainMenuWithTheUser()
    {
        // The barasat account is expected to belong to ULB 10001, and the label and three hidden
        // fields reflect it.
        var b = Browser.LogIn("barasat", "barasat123");
        Assert.Equal("Barasat (10001)", b.Text("lblUser"));
        Assert.Equal("10001", b.Value("strULBCode"));
        // The trailing space is asserted as it is, so the name must come through unchanged.
        Assert.Equal("Barasat ", b.Value("strULBName"));
        Assert.Equal("ULB", b.Value("strRole"));
        // For a ULB user the AA99 link is rendered but hidden with display:none.
        Assert.Matches("id=\"AA99\"[^>]*style=\"display:none\"", b.Html);
        Assert.Contains("href=\"dataentry.aspx\"", b.Html);
    }

    /// <summary>
    /// A wrong password and an unknown user give the same message. Empty fields each have their own
    /// message.
    /// </summary>
    [Theory]
    [InlineData("admin", "wrong", "Your login attempt was not successful. Please try again.")]
    [InlineData("nobody", "x", "Your login attempt was not successful. Please try again.")]
    [InlineData("", "", "Please provide the username and password.")]
    [InlineData("", "x", "Please provide the username.")]
    [InlineData("admin", "", "Please provide the password.")]
    public void LogInRefusesWrongOrMissingCredentials(string user, string password, string message)
    {
        var b = new Browser();
        b.Get("Account/Login.aspx");
        b.Submit("cmdLogin", ("txtUserName", user), ("txtUserPass", password));
        // A refused login leaves the browser on the login page.
        Assert.EndsWith("/Account/Login.aspx", b.Url);
        Assert.Equal(message, b.Text("lblMsg"));
    }

    [Fact]
    public void MainMenuAndLogOutSendToTheLogInPage()
    {
        var anonymous = new Browser();
        anonymous.Get("default.aspx");
        // Without a session the main menu redirects to the login page.
        Assert.Contains("/Account/Login.aspx", anonymous.Url);

        var b = Browser.LogIn("admin", "admin123");
        b.PostBack("linkLogout");
        Assert.Contains("/Account/Login.aspx", b.Url);
        // After logout the session is gone, so the menu redirects again.
        b.Get("default.aspx");
        Assert.Contains("/Account/Login.aspx", b.Url);
    }

    [Fact]
    public void ForgotPasswordMailsThePassword()
    {
        // MAIL_DIR selects the mail folder, and its new subfolder holds delivered messages under
        // the maildir layout.
        string maildir = Path.Combine(Environment.GetEnvironmentVariable("MAIL_DIR") ?? "../../../../.run/mail", "new");
        // The count is taken first so the later check proves a new message arrived, not one left
        // by an earlier run.
        var before = Directory.Exists(maildir) ? Directory.GetFiles(maildir).Length : 0;
        var b = new Browser();
        b.Get("Account/Login.aspx");
        b.PostBack("LinkButtonCantLogIn", ("txtUserName", "barasat"));
        Assert.Equal("Password has been sent to your email address.", b.Text("lblMsg"));
        // Messages are matched by recipient, so mail for other users in the same folder is
        // ignored.
        var mail = Directory.GetFiles(maildir).Select(File.ReadAllText).Where(m => m.Contains("To: <barasat@localhost>"));
        Assert.True(Directory.GetFiles(maildir).Length > before);
        Assert.Contains(mail, m => m.Contains("Your Password is barasat123"));

        // An unknown user and an empty user name each get their own message.
        b.PostBack("LinkButtonCantLogIn", ("txtUserName", "nobody"));
        Assert.Equal("Unauthorized User.", b.Text("lblMsg"));
        b.PostBack("LinkButtonCantLogIn", ("txtUserName", ""));
        Assert.Equal("Please Enter User.", b.Text("lblMsg"));
    }

    [Fact]
    public void ChangePasswordChecksAndSavesTheNewPassword()
    {
        // Recreating the user with a known password lets the test rerun after an earlier run
        // changed the password to new1. The positional INSERT depends on user_master taking these
        // four values in this column order.
        Db.Exec("DELETE FROM user_master WHERE user_id='kalyani'");
        Db.Exec("INSERT INTO user_master VALUES ('kalyani', 'old1', 'Kalyani (10002)', 'ULB')");
        var b = Browser.LogIn("kalyani", "old1");
        b.Get("ChangePassword.aspx");
        Assert.Equal("Kalyani (10002)", b.Text("lblUser"));

        // The checks are met in order: empty old password, wrong old password, mismatched
        // confirmation, then success.
        b.Submit("btnSave", ("txtOldPasswrd", ""));
        // The doubled backslash in C# expects \' inside the alert, so the apostrophe is escaped
        // for JavaScript.
        Assert.Contains("alert('Old Password can\\'t left empty')", b.Html);
        b.Submit("btnSave", ("txtOldPasswrd", "bad"), ("txtNewPassord", "new1"), ("txtConfirmNewPassord", "new1"));
        Assert.Contains("alert('Old Password not valid')", b.Html);
        b.Submit("btnSave", ("txtOldPasswrd", "old1"), ("txtNewPassord", "new1"), ("txtConfirmNewPassord", "new2"));
        Assert.Contains("alert('New Passowrd and Confirm Password missmatched')", b.Html);
        b.Submit("btnSave", ("txtOldPasswrd", "old1"), ("txtNewPassord", "new1"), ("txtConfirmNewPassord", "new1"));
        Assert.Contains("alert('Password Changed Successfully')", b.Html);

        // The column holds exactly the typed new password.
        Assert.Equal("new1", Db.Scalar("SELECT password FROM user_master WHERE user_id='kalyani'"));
        Browser.LogIn("kalyani", "new1");
        // The success page is fetched from a new browser that has no session.
        Assert.Contains("has been changed", new Browser().Get("covidvaccination/Account/ChangePasswordSuccess.aspx"));
    }
}

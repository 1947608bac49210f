/*
 * Covers logging in from the menu, a failed login, logout and recovery after the server drops the
 * session. Credentials are queued in Dialogs and read in order by each login prompt. After a login
 * the global state is checked: the catalogue, prefixes, discounts, hotline and images loaded from
 * the server. It also checks the balance in the status bar, the keep-alive thread, a handshake and
 * the daily log line. ResponseData is checked alone for its two discount fields.
 */
using System.IO;
using System.Linq;
using BraleMex.Classes;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class LoginTests
    {
        private readonly AppFixture app;
        public LoginTests(AppFixture app) { this.app = app; }

        [Fact]
        public void Login_from_the_menu_loads_the_catalogue_shows_the_balance_and_writes_the_log()
        {
            using (Dialogs dialogs = new Dialogs(AppFixture.User, AppFixture.Password))
            {
                UI.Call(app.Main, "mnuLogin_Click");
                Assert.Empty(dialogs.Messages);
            }
            Assert.True(GlobalVariables.ALREADY_LOGIN);
            // The stored password is the MD5 of what was typed, not the plain text.
            Assert.Equal(new Utils().GenerateMD5(AppFixture.Password), GlobalVariables.CURRENT_PASSWORD);
            // The keys must match in this order as well as in content.
            Assert.Equal(new[] { "VINA", "MOBI", "VTEL" }, ((System.Collections.Generic.Dictionary<string, object>)Config.Dictionary_ProductInfo["PHONE"]).Keys);
            Assert.Equal(3, Config.Dictionary_TopupPrefix["VTEL"].Count);
            Assert.True(Config.Dictionary_Discount.ContainsKey("VINA10"));
            Assert.Equal("1900 6868", GlobalVariables.HOTLINE_COMPANY);
            Assert.True(File.Exists(Path.Combine(GlobalVariables.IMAGE_FOLDER, "VINA.png")));

            double balance = app.Server.Agents.Single(a => a.username == AppFixture.User).balance;
            // The balance is shown with thousands separators (N0) and the " VND" suffix.
            Assert.Equal(balance.ToString("N0") + " VND", app.Main.toolStripStatusLabel1.Text);
            Assert.True(GlobalVariables.KEEP_ALIVE.IsAlive);
            // A handshake on the new session must return state "0"; compare "98" once the server
            // has dropped the session.
            Assert.Equal("0", new BraleMexProcess().Handshake().state);

            // The log lives under Log/yyyyMM/log_yyyyMMdd.log, and the line may be written after
            // the call returns, so the test polls for up to 10 seconds.
            string log = Path.Combine(app.Folder, "Log", System.DateTime.Now.ToString("yyyyMM"), "log_" + System.DateTime.Now.ToString("yyyyMMdd") + ".log");
            UI.WaitUntil(() => File.Exists(log) && File.ReadAllText(log).Contains("Login daily01 (10001) OK"), 10000);
        }

        [Fact]
        public void A_response_keeps_both_discount_codes()
        {
            ResponseData response = new ResponseData("<res><state>0</state><discount_code>4</discount_code><discount_code_topup>2.5</discount_code_topup></res>");
            Assert.Equal("4", response.discount_code);
            Assert.Equal("2.5", response.discount_code_topup);
        }

        [Fact]
        public void Wrong_password_shows_the_server_message_and_logout_clears_the_status_bar()
        {
            // Four answers serve two login prompts: the first gets a wrong password, the second
            // the right one.
            using (Dialogs dialogs = new Dialogs(AppFixture.User, "wrong", AppFixture.User, AppFixture.Password))
            {
                // Logging out first makes sure the following login starts from a logged-out state,
                // and both status labels must be emptied.
                UI.Call(app.Main, "mnuLogout_Click");
                Assert.False(GlobalVariables.ALREADY_LOGIN);
                Assert.Equal("", app.Main.toolStripStatusLabel1.Text);
                Assert.Equal("", app.Main.toolStripStatusLabel2.Text);

                UI.Call(app.Main, "mnuLogin_Click");
                Assert.False(GlobalVariables.ALREADY_LOGIN);
                Assert.Contains("1 - Tên đăng nhập hoặc mật khẩu không đúng.", dialogs.AllMessages);

                UI.Call(app.Main, "mnuLogin_Click");
                Assert.True(GlobalVariables.ALREADY_LOGIN);
            }
        }

        [Fact]
        public void A_session_the_server_rejects_is_kicked_out_and_logged_in_again()
        {
            string oldSession = GlobalVariables.ACCOUNT_INFO.sessionid;
            // Clearing the server's sessions makes the current session unknown, so the balance
            // call returns state 98.
            app.Server.Sessions.Clear();
            using (Dialogs dialogs = new Dialogs(AppFixture.User, AppFixture.Password))
            {
                Assert.Equal("98", new BraleMexProcess().Balance().state);
                // The kick-out shows its message and logs in again with the queued credentials,
                // which gives a new session id.
                new Utils().ProcessKickout();
                Assert.Contains("Tài khoản đã bị kick, bạn cần đăng nhập lại !", dialogs.AllMessages);
            }
            Assert.True(GlobalVariables.ALREADY_LOGIN);
            Assert.NotEqual(oldSession, GlobalVariables.ACCOUNT_INFO.sessionid);
        }
    }
}

/*
 * Tests registering the mobile and WAP channels through frmRegisterOtherChannel. Show sets the
 * channel type before showing the form, and Enter fills the PIN and password boxes and presses OK.
 * Each press produces one message, so the message list records which check refused each entry.
 * Registration also asks for the current password through Dialogs, and only a correct one changes
 * the agent on the server and closes the form.
 */
using System.Linq;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Forms;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class RegisterOtherChannelTests
    {
        private readonly AppFixture app;
        public RegisterOtherChannelTests(AppFixture app) { this.app = app; }

        private static frmRegisterOtherChannel Show(string type)
        {
            // pRegisterType is set before Show so the form is built for that channel.
            frmRegisterOtherChannel form = new frmRegisterOtherChannel { pRegisterType = type };
            form.Show();
            return form;
        }

        private static void Enter(frmRegisterOtherChannel form, string pin, string password)
        {
            UI.Control<TextBox>(form, "txtPIN_Secrect").Text = pin;
            UI.Control<TextBox>(form, "txtPassword").Text = password;
            UI.Call(form, "btnOK_Click");
        }

        [Fact]
        public void Registers_the_mobile_channel_after_the_checks_and_the_current_password()
        {
            PayServer.Agent agent = app.Server.Agents.Single(a => a.username == AppFixture.User);
            // These are the answers to the current-password prompt: "wrong" for the first entry
            // that passes the field checks, and the real password for the next one.
            using (Dialogs dialogs = new Dialogs("wrong", AppFixture.Password))
            {
                frmRegisterOtherChannel form = Show(ChannelName.Mobile);
                Assert.EndsWith(app.Server.BaseUrl + "/mobile/app.jad", UI.Control<Label>(form, "lblDescription").Text);

                // Four entries fail the field checks: a three-digit PIN, a PIN with a letter, a
                // five-character password and a password with a letter. The PIN must be four
                // digits and the password six.
                Enter(form, "123", "654321");
                Enter(form, "12a4", "654321");
                Enter(form, "1234", "65432");
                Enter(form, "1234", "65432x");
                Enter(form, "1234", "654321");
                // The entry passed the field checks but got the wrong current password, so nothing
                // was registered yet.
                Assert.Null(agent.mobile_pin);
                Enter(form, "1234", "654321");
                Assert.Equal(new[] {
                    "Vui lòng nhập Số PIN giao dịch trên kênh Mobile",
                    "Nhập số PIN chưa đúng, vui lòng kiểm tra lại",
                    "Vui lòng nhập Mật khẩu giao dịch trên kênh Mobile",
                    "Nhập Mật khẩu chưa đúng, vui lòng kiểm tra lại",
                    "Mật khẩu không đúng, vui lòng kiểm tra lại",
                    "Đăng ký kênh Mobile thành công." }, dialogs.Messages);
                Assert.Equal("1234", agent.mobile_pin);
                // The mobile password is stored as its MD5, not as typed.
                Assert.Equal(new Utils().GenerateMD5("654321"), agent.mobile_password);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void Registers_the_WAP_channel()
        {
            PayServer.Agent agent = app.Server.Agents.Single(a => a.username == AppFixture.User);
            // Only one answer is queued, because the WAP channel takes just the secret code and
            // the current password.
            using (Dialogs dialogs = new Dialogs(AppFixture.Password))
            {
                frmRegisterOtherChannel form = Show(ChannelName.WAP);
                Assert.EndsWith(app.Server.BaseUrl + "/wap", UI.Control<Label>(form, "lblDescription").Text);
                // The password box is hidden for WAP, so an empty password is passed.
                Assert.False(UI.Control<TextBox>(form, "txtPassword").Visible);

                Enter(form, "98x7", "");
                Enter(form, "9876", "");
                // The success text carries the server's "0 - " state prefix.
                Assert.Equal(new[] { "Nhập mã bảo mật wap chưa đúng, vui lòng kiểm tra lại", "0 - Đăng ký kênh WAP thành công." }, dialogs.Messages);
                Assert.Equal("9876", agent.wap_secret);
                Assert.True(form.IsDisposed);
            }
        }
    }
}

/*
 * Drives the card import screen end to end and checks both a good import and each file rule that
 * must stop it. Choose opens the screen, picks the vendor and price buttons, writes the card lines
 * to a new file in the fixture folder and chooses it. Each test then runs the check, which must
 * succeed and enable btnNhapKho, before the import is allowed. A successful import is verified
 * three ways: in the server's stock, in the status bar and in journal.sql. A second import of the
 * same file must fail without adding stock.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraleMex.Forms;
using Xunit;

namespace BraleMex.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel with each other, so these UI tests
    /// do not race on the shared main form or server.
    /// </summary>
    [Collection("App")]
    public class ImportTests
    {
        private readonly AppFixture app;
        public ImportTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Two years from today, so every valid line passes the expiry rule; the theory's tooSoon
        /// date, 20 days out, is the one that fails.
        /// </summary>
        private static readonly string Expiry = DateTime.Today.AddYears(2).ToString("yyyyMMdd");

        /// <summary>
        /// Opens the import screen, picks PHONE / VINA / 10,000 with its buttons and chooses the
        /// card file written from lines.
        /// </summary>
        private frmImports Choose(Dialogs dialogs, params string[] lines)
        {
            frmImports form = UI.Open<frmImports>(app.Main, "mnuImports_Click");
            // Single throws if no button, or more than one button, carries this tag, so any change
            // to the button set fails here rather than picking the wrong one.
            form.Controls.Find("btnVendors", false).Cast<Button>().Single(b => b.Tag.ToString() == "PHONE|VINA").PerformClick();
            form.Controls.Find("btnPrices", false).Cast<Button>().Single(b => b.Tag.ToString().Contains("|VINA10|")).PerformClick();
            // A random eight-character suffix gives each call its own file, and FilePath is set
            // before btnChonFile_Click so the file choice returns this path.
            dialogs.FilePath = Path.Combine(app.Folder, "cards_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
            File.WriteAllLines(dialogs.FilePath, lines);
            UI.Call(form, "btnChonFile_Click");
            return form;
        }

        [Fact]
        public void Imports_a_checked_card_file_and_stops_at_a_serial_already_in_stock()
        {
            // The time of day to the millisecond makes nine digits, so each three-digit prefix
            // gives a twelve-digit serial unique to this run, for example "500" + "134502123".
            string serial = DateTime.Now.ToString("HHmmssfff");
            // The three lines use two spaces, a tab and one space as separators, so the check must
            // accept any run of whitespace between fields.
            string[] lines = { "500" + serial + "  71112222333344 " + Expiry + " 10000", "501" + serial + "\t72112222333344 " + Expiry + " 10000", "502" + serial + " 73112222333344 " + Expiry + " 10000" };
            using (Dialogs dialogs = new Dialogs())
            {
                frmImports form = Choose(dialogs, lines);
                UI.Call(form, "btnKiemTra_Click");
                Assert.Contains("Kiểm tra hoàn tất, sẵn sàng nhập kho. File có 3 dòng.", UI.Control<RichTextBox>(form, "richTextBox1").Text);
                Assert.True(UI.Control<Button>(form, "btnNhapKho").Enabled);

                UI.Call(form, "btnNhapKho_Click");
                Assert.Single(dialogs.Messages);   // the confirmation
                // Assert.Equal compares the sequences in order, so the stock must hold the cards
                // in file order as well as all three of them.
                Assert.Equal(new[] { "500", "501", "502" }.Select(p => p + serial), app.Server.Stock.Where(c => c.serial.EndsWith(serial)).Select(c => c.serial));
                Assert.All(app.Server.Stock.Where(c => c.serial.EndsWith(serial)), c => Assert.Equal("VINA10", c.product_type));
                Assert.StartsWith("Nhập kho thành công 3/3", app.Main.toolStripStatusLabel2.Text);
                string journal = File.ReadAllText(Path.Combine(app.Folder, "journal.sql"));
                // The journal must record the file path together with the count of three lines.
                Assert.Contains("'" + dialogs.FilePath + "', '3', ", journal);

                UI.Call(form, "btnChonFile_Click");
                UI.Call(form, "btnKiemTra_Click");
                UI.Call(form, "btnNhapKho_Click");
                Assert.Contains("Có lỗi khi nhập kho dòng 1", dialogs.Messages.Last());
                Assert.Contains("đã có trong kho", dialogs.Messages.Last());
                // The count stays at three, so the refused import added no card.
                Assert.Equal(3, app.Server.Stock.Count(c => c.serial.EndsWith(serial)));
            }
        }

        [Theory]
        [InlineData("100200300999 11112222333344 {0} 20000", "Mệnh giá thẻ chưa đúng, dòng 1")]
        [InlineData("100200300999 11112222333344 {0} 1000", "Mệnh giá thẻ chưa đúng, dòng 1")]
        [InlineData("100200300999 11112222333344 {0}", "File thẻ không đúng định dạng, dòng 1")]
        [InlineData("1002003009 11112222333344 {0} 10000", "Số Serial chưa đúng, dòng 1")]
        [InlineData("10020030099X 11112222333344 {0} 10000", "Số Serial chưa đúng, dòng 1")]
        [InlineData("100200300999 1111222233334A {0} 10000", "Mã nạp tiền chưa đúng, dòng 1")]
        [InlineData("100200300999 1111222233334 {0} 10000", "Mã nạp tiền chưa đúng, dòng 1")]
        [InlineData("100200300999 11112222333344 {1} 10000", "Ngày hết hạn thẻ chưa đúng, dòng 1")]
        [InlineData("100200300999 11112222333344 {0} 10000\n100200300999 21112222333344 {0} 10000", "Số serial hoặc mã nạp tiền bị trùng lặp, dòng 2")]
        [InlineData("100200300999 11112222333344 {0} 10000\n100200300998 11112222333344 {0} 10000", "Số serial hoặc mã nạp tiền bị trùng lặp, dòng 2")]
        public void A_card_file_breaking_a_rule_is_refused_at_its_line(string file, string message)
        {
            string tooSoon = DateTime.Today.AddDays(20).ToString("yyyyMMdd");
            using (Dialogs dialogs = new Dialogs())
            {
                // Two-line cases are split on '\n' into separate file lines after formatting.
                frmImports form = Choose(dialogs, string.Format(file, Expiry, tooSoon).Split('\n'));
                UI.Call(form, "btnKiemTra_Click");
                // Single means the check shows exactly one message, and it stops at the first
                // broken rule.
                Assert.StartsWith(message, dialogs.Messages.Single());
                Assert.False(UI.Control<Button>(form, "btnNhapKho").Enabled);
            }
        }
    }
}

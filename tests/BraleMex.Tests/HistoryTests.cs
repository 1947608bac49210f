/*
 * Drives the history screen of the shared logged-in program against transactions that the local
 * server seeded for daily01 with today's date. Each test opens frmHistory from the main menu and
 * calls its private handlers through UI.Call. It then checks the ListView rows, the message and
 * detail texts that Dialogs captured, the printed PDFs and the text export. Printed output is
 * found as new files under $HOME/PDF and read with the pdftotext command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Forms;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class HistoryTests
    {
        private readonly AppFixture app;
        public HistoryTests(AppFixture app) { this.app = app; }

        private PayServer.Trans Seeded(string reqtype)
        {
            // First throws if the server has no transaction of this type for daily01 dated today,
            // so the seed data must carry today's date.
            return app.Server.Transactions.First(t => t.agent.username == AppFixture.User && t.reqtype == reqtype && t.time.Date == DateTime.Today);
        }

        private static void Select(ListView list, string trace)
        {
            // Column 7 holds the trace number; every other row is deselected, which leaves only
            // the matching row selected.
            foreach (ListViewItem item in list.Items) item.Selected = item.SubItems[7].Text == trace;
        }

        [Fact]
        public void Searches_by_date_by_trace_and_for_funds_and_shows_the_detail()
        {
            frmHistory form = UI.Open<frmHistory>(app.Main, "mnuHistory_Click");
            ListView list = UI.Control<ListView>(form, "lvwHistory");
            PayServer.Trans prepaid = Seeded("prepaid");
            using (Dialogs dialogs = new Dialogs())
            {
                UI.Call(form, "btnSearch_Click");
                // Single requires exactly one row with the prepaid transaction's trace.
                string[] row = Enumerable.Range(0, list.Items.Count).Select(i => UI.Row(list, i)).Single(r => r[7] == prepaid.trace.ToString());
                Assert.Equal(new[] { "prepaid", "VINA10", "10,000", "28,800" }, row.Take(4));
                Assert.Equal("3", row[9]);
                Assert.Contains(Enumerable.Range(0, list.Items.Count), i => UI.Row(list, i)[0] == "topup");

                // A to-date set one hour before today's midnight makes the range invalid, so the
                // search is expected to show one message and clear the list.
                UI.Control<DateTimePicker>(form, "dtToDate").Value = DateTime.Today.AddHours(-1);
                UI.Call(form, "btnSearch_Click");
                // Comparing against AllMessages checks that this one message was the only one
                // shown since the Dialogs was created.
                Assert.Equal("Chọn ngày tháng không hợp lệ !", dialogs.AllMessages);
                Assert.Equal(0, list.Items.Count);

                UI.Control<RadioButton>(form, "radioByTrace").Checked = true;
                // Searching by the second card's serial must still return the whole transaction as
                // one row.
                UI.Control<TextBox>(form, "txtTrace_number").Text = prepaid.cards[1].serial;
                UI.Call(form, "btnSearch_Click");
                Assert.Equal(prepaid.trace.ToString(), UI.Row(list, 0)[7]);
                Assert.Equal(1, list.Items.Count);

                list.Items[0].Selected = true;
                UI.Call(form, "btnDetail_Click");
                // Single requires that the detail dialog was shown exactly once.
                Assert.Contains("MUA MÃ THẺ TRẢ TRƯỚC", dialogs.Details.Single());
                Assert.Contains("Số giao dịch     : " + prepaid.trace, dialogs.Details.Single());

                UI.Call(form, "btnFUND_Click");
                // After the funds search, every row's first column must read receivedfund.
                Assert.Equal(new[] { "receivedfund" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).Distinct());
            }
        }

        [Fact]
        public void A_refused_top_up_without_order_number_or_value_is_shown_and_its_receipt_built()
        {
            // This response has an empty topup_value and no order number element.
            ResponseData refused = new ResponseData("<res><reqtype>topup</reqtype><state>4</state><message>Số thuê bao không hợp lệ.</message><topup_account>0912345678</topup_account><topup_value></topup_value><transtime>20261213101500</transtime></res>");
            Utils utils = new Utils();
            // With no order number, the display line ends right after the colon.
            Assert.Contains("Số thứ tự        : " + Environment.NewLine, utils.GetDisplayTransaction("topup", refused, 0));
            Assert.Contains("Số tiền nạp : 0", utils.GetPrintTextTransaction("topup", refused, 0));
        }

        private static string[] NewPdfs(Dialogs dialogs, Action print, int count)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(folder);
            // The files present before printing are recorded so that only new ones are counted.
            string[] before = Directory.GetFiles(folder);
            print();
            // Waits up to 60000 ms for at least count new files, or stops early on a message box,
            // which the next line then treats as a failure.
            UI.WaitUntil(() => Directory.GetFiles(folder).Except(before).Count() >= count || dialogs.Messages.Count > 0, 60000);
            Assert.Empty(dialogs.Messages);
            // The extra second lets the printed files finish writing before they are read.
            System.Threading.Thread.Sleep(1000);
            return Directory.GetFiles(folder).Except(before).Select(f =>
            {
                Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + f + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child process.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }).ToArray();
        }

        [Fact]
        public void Prints_card_codes_on_thermal_and_A4_reprints_a_receipt_and_exports_the_codes()
        {
            frmHistory form = UI.Open<frmHistory>(app.Main, "mnuHistory_Click");
            ListView list = UI.Control<ListView>(form, "lvwHistory");
            PayServer.Trans prepaid = Seeded("prepaid"), topup = Seeded("topup");
            string[] codes = { "1111-2222-3333-44", "5555-6666-7777-88", "9999-0000-1111-22" };
            using (Dialogs dialogs = new Dialogs())
            {
                UI.Call(form, "btnSearch_Click");

                Select(list, prepaid.trace.ToString());
                // A thermal print of the prepaid transaction must produce three PDFs, one per card
                // code.
                string[] pages = NewPdfs(dialogs, () => UI.Call(form, "btnPrintThermal_Click"), 3);
                // codes.Single(p.Contains) fails if a page holds no code or more than one, and the
                // sorted result must equal all three codes.
                Assert.Equal(codes, pages.Select(p => codes.Single(p.Contains)).OrderBy(c => c));

                string a4 = NewPdfs(dialogs, () => UI.Call(form, "btnPrintA4_Click"), 1).Single();
                Assert.All(codes, c => Assert.Contains(c, a4));

                Select(list, topup.trace.ToString());
                string receipt = NewPdfs(dialogs, () => UI.Call(form, "btnPrintThermal_Click"), 1).Single();
                Assert.Contains("0912345678", receipt);
                Assert.Contains("50,000", receipt);

                string export = Path.Combine(app.Folder, "codes.txt");
                dialogs.FilePath = export;
                // The key handler is called directly with Ctrl+Shift+T, which must make
                // btnPrintTEXT visible.
                UI.Call(form, "frmHistory_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.T));
                Assert.True(UI.Control<Button>(form, "btnPrintTEXT").Visible);
                Select(list, prepaid.trace.ToString());
                UI.Call(form, "btnPrintTEXT_Click");
                Assert.Empty(dialogs.Messages);
                string[] lines = File.ReadAllLines(export);
                Assert.Equal("Serial\tCode\tExpDate\tFaceValue\tOrd\tTrace", lines[0]);
                // In the export, the code appears without dashes, the face value has no
                // separators, and the date is written as day/month/year; the header plus three
                // cards gives 4 lines.
                Assert.Equal(prepaid.cards[0].serial + "\t11112222333344\t31/12/2029\t10000\t" + prepaid.ord + "\t" + prepaid.trace, lines[1]);
                Assert.Equal(4, lines.Length);
            }
        }
    }
}

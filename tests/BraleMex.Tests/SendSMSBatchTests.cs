/*
 * Tests the batch SMS screen, which loads a list of phone numbers and texts from an .xls file and
 * sends one message a row. WriteList builds that file with NPOI, and TopupBatchTests uses it as
 * well. Load opens the screen and chooses the file. The first test sends three messages and checks
 * the balance, the status bar and the exported result sheet against the server's transactions. The
 * second checks that a bad number stops the load and that, with continue turned off, a failed send
 * stops the batch.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraleMex.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class SendSMSBatchTests
    {
        private readonly AppFixture app;
        public SendSMSBatchTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Writes an .xls list, one row a (phone, text) pair, as the agent would prepare it.
        /// </summary>
        public static string WriteList(string folder, params string[][] rows)
        {
            // Every value is written as a string cell, with column c of row r taken from
            // rows[r][c].
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            string file = Path.Combine(folder, "list_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xls");
            // The using block closes the stream once the workbook is written, so the screen can
            // open the file.
            using (FileStream stream = File.Create(file)) book.Write(stream);
            return file;
        }

        private frmSendSMSBatch Load(Dialogs dialogs, params string[][] rows)
        {
            frmSendSMSBatch form = UI.Open<frmSendSMSBatch>(app.Main, "mnuSendSMSBatch_Click");
            // FilePath is set before btnFile_Click so the file choice returns the new list.
            dialogs.FilePath = WriteList(app.Folder, rows);
            UI.Call(form, "btnFile_Click");
            return form;
        }

        [Fact]
        public void Sends_the_list_and_exports_the_results()
        {
            PayServer.Agent agent = app.Server.Agents.Single(a => a.username == AppFixture.User);
            double before = agent.balance;
            using (Dialogs dialogs = new Dialogs())
            {
                frmSendSMSBatch form = Load(dialogs, new[] { "0912000001", "Chào bạn 1" }, new[] { "0903000002", "Chào bạn 2" }, new[] { "0983000003", "Chào bạn 3" });
                Assert.Equal(3, UI.Control<ListView>(form, "lvwInput").Items.Count);

                UI.Call(form, "btnExecute_Click");
                Assert.Equal(3, UI.Control<ListView>(form, "lvwOutput").Items.Count);
                // Three messages cost 1500 in all, 500 each, which matches the per-row charge in
                // the export.
                Assert.Equal(before - 1500, agent.balance);
                Assert.Equal(agent.balance.ToString("N0") + " VND", app.Main.toolStripStatusLabel1.Text);
                Assert.Contains("GỬI TIN NHẮN SMS", UI.Control<RichTextBox>(form, "rtbResult").Text);

                // The last message ends with "file : " and the export path, and the split keeps
                // the text after it.
                string file = dialogs.Messages.Last().Split(new[] { "file : " }, StringSplitOptions.None)[1];
                ISheet sheet;
                // Backslashes become '/' so the path opens where '/' is the separator.
                using (FileStream stream = File.OpenRead(file.Replace('\\', '/'))) sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal("Số điện thoại", sheet.GetRow(0).GetCell(1).StringCellValue);
                // The newest three sendsms transactions are matched to rows by phone number, so
                // row order in the sheet does not matter.
                var sent = app.Server.Transactions.Where(t => t.reqtype == "sendsms").Reverse().Take(3).ToList();
                for (int r = 1; r <= 3; r++)
                {
                    IRow row = sheet.GetRow(r);
                    PayServer.Trans trans = sent.Single(t => t.topup_account == row.GetCell(1).StringCellValue);
                    Assert.Equal(500, row.GetCell(2).NumericCellValue);
                    Assert.Equal(trans.balance, row.GetCell(3).NumericCellValue);
                    // Both sides are formatted to whole seconds before comparing.
                    Assert.Equal(trans.time.ToString("dd/MM/yyyy HH:mm:ss"), row.GetCell(4).DateCellValue.Value.ToString("dd/MM/yyyy HH:mm:ss"));
                    Assert.Equal(trans.trace, (long)row.GetCell(6).NumericCellValue);
                    // The text ends with the phone's last digit, for example "0903000002" gives
                    // "Chào bạn 2".
                    Assert.Equal("Chào bạn " + trans.topup_account.Last(), row.GetCell(8).StringCellValue);
                }
            }
        }

        [Fact]
        public void An_invalid_number_stops_the_load_and_a_failed_send_stops_the_batch()
        {
            PayServer.Agent agent = app.Server.Agents.Single(a => a.username == AppFixture.User);
            double before = agent.balance;
            using (Dialogs dialogs = new Dialogs())
            {
                frmSendSMSBatch form = Load(dialogs, new[] { "0912000001", "A" }, new[] { "0123", "B" }, new[] { "0983000003", "C" });
                Assert.Equal("Dữ liệu dòng 2 chưa chính xác, vui lòng kiểm tra lại.", dialogs.Messages.Single());
                Assert.Equal(1, UI.Control<ListView>(form, "lvwInput").Items.Count);

                // Clearing the messages means the assertions below see only the second run.
                dialogs.Messages.Clear();
                form = Load(dialogs, new[] { "0912000001", "A" }, new[] { "0903000002", "B" }, new[] { "0983000003", "C" });
                // With continue turned off, the first failed send ends the batch.
                UI.Control<CheckBox>(form, "chkContinue").Checked = false;
                agent.balance = 700;   // enough for one message only
                try
                {
                    // The first send costs 500, leaving 200, so the second fails on balance and
                    // the third is never sent.
                    UI.Call(form, "btnExecute_Click");
                }
                finally
                {
                    // finally puts the balance back even if the batch throws: 200 + before − 700 =
                    // before − 500, so only the one message sent is charged.
                    agent.balance += before - 700;
                }
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Có thể có lỗi khi thực hiện gửi tin nhắn.") && m.Contains("3 - Số dư tài khoản không đủ."));
                // The output holds the sent row and the failed row, and the unsent third row stays
                // in the input.
                Assert.Equal(2, UI.Control<ListView>(form, "lvwOutput").Items.Count);
                Assert.Equal(1, UI.Control<ListView>(form, "lvwInput").Items.Count);
            }
        }
    }
}

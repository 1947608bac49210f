/*
 * Tests the batch top-up screen, which loads accounts and amounts from an .xls file and tops them
 * up on a worker thread. The results go to the list, the result text file and the server. The
 * tests wait on the thread's finish message and on the Execute button being re-enabled before
 * checking anything. A bad account must not stop the batch. Ctrl+Break must stop it early.
 * ResultFile is one file per user per day and keeps lines from earlier runs, so the test counts
 * them first and skips them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Forms;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class TopupBatchTests
    {
        private readonly AppFixture app;
        public TopupBatchTests(AppFixture app) { this.app = app; }

        private frmTopupBatch Load(Dialogs dialogs, params string[][] rows)
        {
            frmTopupBatch form = UI.Open<frmTopupBatch>(app.Main, "mnuTopupBatch_Click");
            dialogs.FilePath = SendSMSBatchTests.WriteList(app.Folder, rows);
            UI.Call(form, "btnFile_Click");
            return form;
        }

        private static string ResultFile()
        {
            // The file sits under Result beside the executable and is named for the user and
            // today's date.
            return Path.Combine(Application.StartupPath, "Result", "topupbatch_" + AppFixture.User + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
        }

        [Fact]
        public void Tops_up_the_list_writing_one_result_line_each_and_goes_on_after_a_bad_account()
        {
            PayServer.Agent agent = app.Server.Agents.Single(a => a.username == AppFixture.User);
            double before = agent.balance;
            int lines = File.Exists(ResultFile()) ? File.ReadAllLines(ResultFile()).Length : 0;
            using (Dialogs dialogs = new Dialogs())
            {
                frmTopupBatch form = Load(dialogs, new[] { "0912000011", "10000" }, new[] { "0123456789", "10000" }, new[] { "0903000012", "20000" }, new[] { "0983000013", "50000" });
                ListView input = UI.Control<ListView>(form, "lvwInput"), output = UI.Control<ListView>(form, "lvwOutput");
                Assert.Equal(new[] { "VINA", "0912000011", "10000" }, UI.Row(input, 0));
                // An account with no known prefix is given the network "UNKN" at load time but
                // stays in the list.
                Assert.Equal(new[] { "UNKN", "0123456789", "10000" }, UI.Row(input, 1));

                UI.Call(form, "btnExecute_Click");
                // The batch runs on its own thread, so the test waits up to 60 seconds for its
                // finish message, then for the button.
                UI.WaitUntil(() => dialogs.Messages.Any(m => m == "Thread nạp tiền 1 đã kết thúc."), 60000);
                UI.WaitUntil(() => UI.Control<Button>(form, "btnExecute").Enabled, 10000);

                Assert.Equal(0, input.Items.Count);
                Assert.Equal(4, output.Items.Count);
                Assert.Equal("4-Số thuê bao 0123456789 không thuộc mạng UNKN.", UI.Row(output, 1)[3]);
                // The three good rows are charged 300, 700 and 1250 less than their face values;
                // the bad account is charged nothing.
                Assert.Equal(before - 9700 - 19300 - 48750, agent.balance);
                Assert.Equal(agent.balance.ToString("N0") + " VND", app.Main.toolStripStatusLabel1.Text);
                Assert.Contains("NẠP TIỀN TRỰC TIẾP", UI.Control<RichTextBox>(form, "rtbResult").Text);

                string[] written = File.ReadAllLines(ResultFile()).Skip(lines).ToArray();
                Assert.Equal(4, written.Length);
                PayServer.Trans last = app.Server.Transactions.Last();
                // Result lines are tab-separated: account, amount, 10001, amount charged, balance,
                // time, ord, trace, "P" and the trace, status, message, an empty field and the
                // network.
                Assert.Equal(string.Join("\t", "0983000013", "50000", "10001", "48750", last.balance.ToString(), last.time.ToString("yyyyMMddHHmmss"),
                    last.ord.ToString(), last.trace.ToString(), "P" + last.trace, "0", "Nạp tiền thành công", "", "VTEL"), written[3]);
                // The failed line shows zero charged and status 4 with the server's message.
                Assert.StartsWith("0123456789\t10000\t10001\t0\t", written[1]);
                Assert.Contains("\t4\tSố thuê bao 0123456789 không thuộc mạng UNKN.\t", written[1]);
                // 10000 + 10000 + 20000 + 50000 = 90000: the notice carries the whole batch total,
                // the bad row included.
                Assert.Single(app.Server.BatchNotices.Where(n => n.reqtype == RequestType.MERCHANT_TOPUPBATCH && n.account_number2 == "90000"));
            }
        }

        [Fact]
        public void Ctrl_Break_stops_the_batch()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                frmTopupBatch form = Load(dialogs, new[] { "0912000021", "10000" }, new[] { "0912000022", "10000" }, new[] { "0912000023", "10000" });
                // A 2000 ms pause between items gives the key press time to land before the batch
                // ends; finally restores 10 so later tests are not slowed.
                GlobalVariables.SLEEP_FOREACH_TOPUPBATCH = 2000;
                try
                {
                    UI.Call(form, "btnExecute_Click");
                    // Keys.Cancel is the Break key code, and the handler is called directly with
                    // Ctrl held.
                    UI.Call(form, "frmTopupBatch_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.Cancel));
                    UI.WaitUntil(() => dialogs.Messages.Contains("Thread nạp tiền 1 đã bị dừng do bấm Ctrl + Break."), 60000);
                }
                finally
                {
                    GlobalVariables.SLEEP_FOREACH_TOPUPBATCH = 10;
                }
                UI.WaitUntil(() => UI.Control<Button>(form, "btnExecute").Enabled, 10000);
                // Fewer than three results shows the batch stopped before it finished the list.
                Assert.True(UI.Control<ListView>(form, "lvwOutput").Items.Count < 3);
            }
        }
    }
}

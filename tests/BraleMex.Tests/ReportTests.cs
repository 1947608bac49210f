/*
 * Runs the summary, detail and sales reports for today through tomorrow and compares each page
 * with the server's transactions. The run helper selects a report radio button and presses
 * Execute. It then finds the one report the server built for that call and downloads it as UTF-8
 * HTML. The expected figures come from the server's own transaction list, filtered by agent, date
 * range and, for the filtered runs, type prepaid. The type filter set partway through stays on for
 * every later run.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using BraleMex.Forms;
using Xunit;

namespace BraleMex.Tests
{
    [Collection("App")]
    public class ReportTests
    {
        private readonly AppFixture app;
        public ReportTests(AppFixture app) { this.app = app; }

        [Fact]
        public void Summary_detail_and_sales_reports_show_the_transactions_of_the_range_and_type()
        {
            frmReport form = UI.Open<frmReport>(app.Main, "mnuReport_Click");
            UI.Control<DateTimePicker>(form, "dtFromDate").Value = DateTime.Today;
            UI.Control<DateTimePicker>(form, "dtToDate").Value = DateTime.Today.AddDays(1);
            // Both bounds are inclusive, to match the range set in the two pickers.
            var today = app.Server.Transactions.Where(t => t.agent.username == AppFixture.User && t.time >= DateTime.Today && t.time <= DateTime.Today.AddDays(1)).ToList();
            var prepaid = today.Where(t => t.reqtype == "prepaid").ToList();

            using (Dialogs dialogs = new Dialogs())
            {
                Func<string, string> run = radio =>
                {
                    // Mono's WebBrowser has no engine and keeps no Url: the page the screen was sent
                    // to is the one report the stand-in built for this call.
                    var before = app.Server.Reports.Keys.ToList();
                    UI.Control<RadioButton>(form, radio).Checked = true;
                    UI.Call(form, "btnExecute_Click");
                    Assert.Empty(dialogs.Messages);
                    // Single fails if the press built no report, or more than one.
                    string url = app.Server.BaseUrl + "/report/" + app.Server.Reports.Keys.Except(before).Single();
                    return Encoding.UTF8.GetString(new WebClient().DownloadData(url));
                };

                string summary = run("radioSummary");
                // The total row must give today's transaction count and the sum of their amounts.
                Assert.Contains("<td>Tổng cộng</td><td>" + today.Count + "</td><td>" + today.Sum(t => t.amount) + "</td>", summary);
                Assert.Contains("<td>prepaid</td><td>" + prepaid.Count + "</td><td>" + prepaid.Sum(t => t.amount) + "</td>", summary);

                string detail = run("radioDetail");
                Assert.All(today, t => Assert.Contains("<td>" + t.trace + "</td>", detail));

                UI.Control<ComboBox>(form, "cboTrans_type").SelectedIndex = 0;   // "Mua mã trả trước": prepaid
                // Ticking the box turns the type filter on; it stays on for the remaining runs.
                UI.Control<CheckBox>(form, "chkTrans_type").Checked = true;
                string filtered = run("radioDetail");
                Assert.All(prepaid, t => Assert.Contains("<td>" + t.trace + "</td>", filtered));
                Assert.DoesNotContain("<td>topup</td>", filtered);
                // With the filter on, the summary has no received-fund row.
                Assert.DoesNotContain("<td>receivedfund</td>", run("radioSummary"));

                string sales = run("radioDetail2");
                Assert.All(prepaid.SelectMany(t => t.cards), c => Assert.Contains("<td>" + c.serial + "</td>", sales));
                // The sales report ends with the total number of cards sold in prepaid
                // transactions, followed by " thẻ".
                Assert.Contains("<td>" + prepaid.Sum(t => t.cards.Count) + " thẻ</td>", sales);
            }
        }
    }
}

/*
 * Reads account and value pairs from the first sheet of an Excel file into lvwInput, then turns
 * the listed rows into a queue that a ThreadTopupBatch works through on a background thread. The
 * list view is the hand-off between the two steps: btnExecute_Click parses the values again from
 * its item text, so ReadExcelFile must have filled it first. Before starting, the form reports the
 * batch through BraleMexProcess, resets the counters and hands its list views, result box and
 * execute button to the worker through static fields of TopupBatchObject. Cancelling travels
 * through GlobalVariables.PROGRAM_CANCEL, which is cleared at each start and raised by the key
 * handler.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Classes.Objects;

namespace BraleMex.Forms
{
    /// <summary>
    /// Tops up a list of accounts read from an Excel file (account, value a row) on a
    /// ThreadTopupBatch; each attempt is written to a result file. Ctrl+Break stops the batch.
    /// </summary>
    public partial class frmTopupBatch : Form
    {
        BraleMex.Classes.Utils util = new Utils();

        public frmTopupBatch()
        {
            InitializeComponent();
        }

        private void frmTopupBatch_Load(object sender, EventArgs e)
        {
            lvwInput.Items.Clear();
            lvwOutput.Items.Clear();

            // The example location is looked up through GetSysPtr only while the global is still
            // empty, so later openings of the form reuse the cached value.
            if (GlobalVariables.TOPUP_EXCEL_EXAMPLE.Length == 0)
            {
                GlobalVariables.TOPUP_EXCEL_EXAMPLE = util.GetSysPtr("TOPUP_EXCEL_EXAMPLE");
            }

            LinkLabel.Link lnk = new LinkLabel.Link();
            lnk.LinkData = GlobalVariables.TOPUP_EXCEL_EXAMPLE;
            linkExcel.Links.Add(lnk);
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();

            dlgOpen.FileName = txtFile.Text;
            dlgOpen.Filter = "Excel Files (*.xls)|*.xls|All Files (*.*)|*.*";

            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlgOpen.FileName;
                ReadExcelFile(txtFile.Text);
            }
        }

        /// <summary>
        /// Lists product, account and value of each row; the product is the telco the account's
        /// prefix belongs to. A value that is not a whole positive number stops the load.
        /// </summary>
        private void ReadExcelFile(string filename)
        {
            string[] subItems = new string[3];
            int i, value;
            ExcelUtils excel = new ExcelUtils();

            // Both lists are cleared first, so rows from a new file never mix with an earlier list
            // or its results.
            lvwInput.Items.Clear();
            lvwOutput.Items.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                DataTable dtbl = excel.GetSheetData(filename, 0);
                i = 0;
                foreach (DataRow row in dtbl.Rows)
                {
                    // The limit is checked before the row is listed, so at most MAXIMUM_EXCEL_ROWS
                    // rows are accepted; with a limit of 500, reaching row 501 shows the message
                    // and ends the load.
                    if (i >= GlobalVariables.MAXIMUM_EXCEL_ROWS)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("File có quá nhiều dữ liệu. Mỗi lần nạp tiền từ file Excel không quá " + GlobalVariables.MAXIMUM_EXCEL_ROWS.ToString() + " dòng.");
                        return;
                    }

                    // Column order here (telco, account, value) is the order btnExecute_Click
                    // reads back into TopupBatchObject.
                    subItems[1] = util.ReformatMobileNumber(row["F1"].ToString());
                    subItems[0] = util.getTelcoNameFromPrefix(subItems[1]);
                    // The column count is tested first, so F2 is never read from a one-column
                    // sheet. Commas are dropped before parsing: "10,000" gives 10000 and passes,
                    // while "0", "-5" or "10.5" stop the load and report the 1-based row number.
                    if (dtbl.Columns.Count < 2 || !int.TryParse(row["F2"].ToString().Replace(",", ""), out value) || value <= 0)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Dữ liệu dòng " + (i + 1).ToString() + " chưa chính xác, vui lòng kiểm tra lại.", MESSAGE.MESSAGE_TITLE_DEFAULT);
                        return;
                    }
                    // The value is stored in normalised form, so the later int.Parse sees plain
                    // digits only.
                    subItems[2] = value.ToString();
                    lvwInput.Items.Add(new ListViewItem(subItems));
                    i++;
                }

                // The estimate is the row count times a fixed number of seconds; for example, 120
                // rows at 5 seconds each pass 600 seconds to GetDuration.
                util.SetStatusText("Danh sách excel có " + i.ToString() + " số ĐT. Thời gian nạp dự kiến : " + util.GetDuration(i * GlobalVariables.NUMBER_OF_SECONDS_PER_TOPUP));
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the sheet is shown as its message, and the
                // cursor is still reset below.
                MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }

            this.Cursor = Cursors.Default;
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            BraleMexProcess process = new BraleMexProcess();
            Queue queue = new Queue();
            ThreadTopupBatch batch;
            Thread thread;
            TopupBatchObject topupObject;
            int totalAmount = 0;
            string resultFile;

            if (!GlobalVariables.ALREADY_LOGIN)
            {
                MessageBox.Show(MESSAGE.MUST_LOGIN);
                return;
            }

            if (lvwInput.Items.Count <= 0)
            {
                MessageBox.Show("Vui lòng chọn File Excel danh sách số điện thoại trước.", MESSAGE.MESSAGE_TITLE_DEFAULT);
                return;
            }
            if (MessageBox.Show("Bạn có chắc chắn muốn nạp tiền cho toàn bộ danh sách không ?", "Xác nhận", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Each row becomes one queued top-up; rows 10000 and 20000 give a queue of 2 and a
            // totalAmount of 30000.
            foreach (ListViewItem item in lvwInput.Items)
            {
                topupObject = new TopupBatchObject();
                topupObject.product_type = item.SubItems[0].Text;
                topupObject.topup_account = item.SubItems[1].Text;
                topupObject.topup_value = int.Parse(item.SubItems[2].Text);
                totalAmount += topupObject.topup_value;
                queue.Enqueue(topupObject);
            }

            // The name is computed once, so the notice below and the writer opened later use the
            // same file.
            resultFile = getFileName();
            try
            {
                // Any exception from this notice is swallowed, so a failed report never keeps the
                // batch from starting.
                process.MerchantTopupBatch(lvwInput.Items[0].SubItems[1].Text, queue.Count, 0, 1, txtFile.Text.Trim(), resultFile, totalAmount);
            }
            catch (Exception) { }

            // These static fields give the worker the form's controls and fresh counters, so they
            // must be set before the thread starts.
            TopupBatchObject.lvwInput = lvwInput;
            TopupBatchObject.lvwOutput = lvwOutput;
            TopupBatchObject.rtbResult = rtbResult;
            TopupBatchObject.btnExecute = btnExecute;
            TopupBatchObject.TOPUPBATCH_COUNT = queue.Count;
            TopupBatchObject.TOPUPBATCH_EXECUTING = 0;
            TopupBatchObject.ERROR_TOPUP_COUNT = 0;
            // Cleared here so that a Ctrl+Break from an earlier batch does not stop this one at
            // once.
            GlobalVariables.PROGRAM_CANCEL = false;

            rtbResult.Clear();
            lvwOutput.Items.Clear();
            btnExecute.Enabled = false;

            batch = new ThreadTopupBatch();
            batch.QUEUE_TOPUPBATCH = queue;
            batch.QueueIndex = 0;
            // Opened in append mode, so every batch by the same user on the same day adds to one
            // file. The form keeps no reference to the writer.
            batch.textFileToWrite = new StreamWriter(resultFile, true);
            thread = new Thread(batch.DoExecuteTopup);
            // A background thread, so closing the program does not wait for an unfinished batch.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The result file of today's batches: Result\topupbatch_&lt;user&gt;_&lt;yyyyMMdd&gt;.txt beside
        /// the program, one line a top-up.
        /// </summary>
        private string getFileName()
        {
            string folder = Application.StartupPath + "\\Result";
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            return folder + "\\topupbatch_" + GlobalVariables.ACCOUNT_INFO.username + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        }

        private void frmTopupBatch_KeyDown(object sender, KeyEventArgs e)
        {
            // While Ctrl is held, the Break key arrives as Keys.Cancel; Pause is accepted as well.
            if (e.Control && (e.KeyCode == Keys.Cancel || e.KeyCode == Keys.Pause))
            {
                // This only raises the shared flag and does not touch the running thread.
                GlobalVariables.PROGRAM_CANCEL = true;
            }
        }

        private void linkExcel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // LinkData is the example location set in frmTopupBatch_Load. Process.Start opens
                // it with its associated program, and any failure is shown as a message.
                System.Diagnostics.Process.Start(e.Link.LinkData as string);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}

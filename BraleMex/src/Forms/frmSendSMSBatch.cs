/*
 * Loads a spreadsheet of phone numbers and message texts into an input list, sends each message
 * through BraleMexProcess one at a time, and then writes every collected response to a new
 * spreadsheet. btnFile_Click hands the chosen path to ReadExcelFile, which fills lvwInput.
 * btnExecute_Click empties lvwInput from the bottom row up, adds each result to lvwOutput and
 * rtbResult, and stores each response in listResponse. ExportResultToExcel then reads listResponse
 * and uses getFileName to choose an unused output path. The chkContinue box is read inside the
 * send loop to decide which response states stop the batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BraleMex.Classes;

namespace BraleMex.Forms
{
    public partial class frmSendSMSBatch : Form
    {
        #region PROPERTIES

        /// <summary>
        /// Shared helper used for status text, the wait screen, duration formatting, substring and
        /// base64 handling.
        /// </summary>
        BraleMex.Classes.Utils util = new Utils();
        /// <summary>
        /// Null until the first send run, and replaced with a new list at the start of every run,
        /// so an export contains only the current run's responses.
        /// </summary>
        List<ResponseData> listResponse;

        #endregion PROPERTIES

        #region INIT FORMS

        public frmSendSMSBatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears both lists and attaches the example spreadsheet path to the link label. The path
        /// is looked up only while the cached global is empty, so later loads reuse the stored
        /// value.
        /// </summary>
        private void frmSendSMSBatch_Load(object sender, EventArgs e)
        {
            lvwInput.Items.Clear();
            lvwOutput.Items.Clear();
            this.Update();


            if (GlobalVariables.SMS_EXCEL_EXAMPLE.Length == 0)
            {
                GlobalVariables.SMS_EXCEL_EXAMPLE = util.GetSysPtr("SMS_EXCEL_EXAMPLE");
            }

            LinkLabel.Link lnk = new LinkLabel.Link();
            // The path is stored as LinkData so that linkExcel_LinkClicked can read it back and
            // open it.
            lnk.LinkData = GlobalVariables.SMS_EXCEL_EXAMPLE;
            linkExcel.Links.Add(lnk);
        }

        #endregion INIT FORMS

        #region PROCCEDURE

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();

            // Starts the dialog on the previously chosen file.
            dlgOpen.FileName = txtFile.Text;
            dlgOpen.Filter = "Excel Files (*.xls)|*.xls|All Files (*.*)|*.*";

            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlgOpen.FileName;
                // Choosing a file reloads the lists at once, which discards any rows loaded or
                // sent earlier.
                ReadExcelFile(txtFile.Text);
            }
        }

        /// <summary>
        /// Reads the first sheet, taking the phone number from column F1 and the text from column
        /// F2. Loading stops at the row limit or at the first invalid number. On either early
        /// return, rows already added stay in lvwInput and the status text is not updated.
        /// </summary>
        private void ReadExcelFile(string filename)
        {
            ListViewItem item;
            string[] subItems = new string[3];
            int i;
            Classes.ExcelUtils excel = new ExcelUtils();

            lvwInput.Items.Clear();
            lvwOutput.Items.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                DataTable dtbl = excel.GetSheetData(filename, 0);
                if (dtbl.Rows.Count > 0)
                {
                    i = 0;
                    foreach (DataRow row in dtbl.Rows)
                    {
                        // The check runs before a row is added, so at most MAXIMUM_EXCEL_ROWS rows
                        // are loaded. For example, with a limit of 100 and a 150-row sheet, rows
                        // 1–100 are listed and then the warning is shown.
                        if (i >= GlobalVariables.MAXIMUM_EXCEL_ROWS)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("File có quá nhiều dữ liệu. Mỗi lần gửi tin nhắn từ file Excel không quá " + GlobalVariables.MAXIMUM_EXCEL_ROWS.ToString() + " dòng.");
                            return;
                        }

                        subItems[0] = row["F1"].ToString();
                        // The text is passed through util.subString with 0 and 160, the same limit
                        // that is applied again just before sending.
                        subItems[1] = util.subString(row["F2"].ToString(), 0, 160);

                        if (!util.isOKMSISDN(subItems[0]))
                        {
                            this.Cursor = Cursors.Default;
                            // i counts the rows already accepted, so the failing row is reported
                            // with the 1-based number i + 1.
                            MessageBox.Show("Dữ liệu dòng " + (i + 1).ToString() + " chưa chính xác, vui lòng kiểm tra lại.", MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return;
                        }
                        item = new ListViewItem(subItems);
                        lvwInput.Items.Add(item);
                        i++;
                    }

                    // The estimate is the row count times the per-message seconds. For example, 50
                    // rows at 3 seconds each gives 150 seconds, which GetDuration formats for
                    // display.
                    util.SetStatusText("Danh sách excel có " + i.ToString() + " số ĐT. Thời gian gửi dự kiến : " + util.GetDuration(i * GlobalVariables.NUMBER_OF_SECONDS_PER_SENDSMS));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }

            // Reached after a full load or a caught exception; the early returns above reset the
            // cursor themselves.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Requires a login, a non-empty input list and a Yes confirmation. It then registers the
        /// batch once and sends the messages row by row.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            BraleMexProcess process = new BraleMexProcess();
            string string_amount;
            string string_balance;
            string msisdn;
            string sms_content;
            string message;
            int i, j, n, sum;
            ListViewItem item;
            ResponseData response;
            string[] subItems = new string[3];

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
            if (MessageBox.Show("Bạn có chắc chắn muốn gửi tin nhắn cho toàn bộ danh sách không ?", "Xác nhận", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            this.Update();

            try
            {
                listResponse = new List<ResponseData>();

                // The button stays disabled while the loop runs and is re-enabled at the end and
                // on the validation exit.
                this.btnExecute.Enabled = false;
                this.rtbResult.Clear();
                this.lvwOutput.Items.Clear();
                this.Update();

                n = lvwInput.Items.Count;

                try
                {
                    msisdn = lvwInput.Items[0].SubItems[0].Text;
                    // Called once with the first number, the row count and the file path. Any
                    // exception is swallowed so sending proceeds regardless, and its response is
                    // overwritten inside the loop.
                    response = process.MerchantTopupBatch(msisdn, n, 0, 1, txtFile.Text.Trim(), "", 0);
                }
                catch (Exception) { }

                i = 0;
                // Walks from the last row to the first, so removing row j never shifts the rows
                // still to be visited. i counts up from 1 for progress: with 3 rows, j=2 gives i=1
                // and j=0 gives i=3.
                for (j = lvwInput.Items.Count - 1; j >= 0; j--)
                {
                    i++;
                    msisdn = lvwInput.Items[j].SubItems[0].Text.Trim();
                    sms_content = lvwInput.Items[j].SubItems[1].Text.Trim();

                    // A short number or empty text ends the whole run. Rows sent before this point
                    // stay removed, and nothing is exported on this path.
                    if (msisdn.Length < 10 || sms_content.Length == 0)
                    {
                        this.Cursor = Cursors.Default;
                        this.Update();

                        util.CloseWaitScreen();
                        btnExecute.Enabled = true;
                        MessageBox.Show("Số điện thoại hoặc nội dung tin nhắn chưa đúng, vui lòng kiểm tra lại.");
                        return;
                    }

                    try
                    {
                        sms_content = util.subString(sms_content, 0, 160);

                        // The row leaves the input list before sending, so lvwInput always shows
                        // only the rows not yet attempted, even when the send then fails.
                        lvwInput.Items[j].Remove();
                        this.Update();

                        message = "Đang gửi tin nhắn (" + i.ToString() + "/" + n.ToString() + ") cho " + msisdn + "...";
                        // The remaining estimate includes the current message. For example, n=10
                        // and i=4 gives 7 messages times the per-message seconds.
                        sum = (n - i + 1) * GlobalVariables.NUMBER_OF_SECONDS_PER_SENDSMS;
                        util.ShowWaitScreen(message + Environment.NewLine + "Dự kiến còn " + util.GetDuration(sum));
                        util.SetStatusText(message);

                        response = process.SendSMS(msisdn, sms_content);
                        // State "98" hands control to ProcessKickout and returns at once, so this
                        // response is not recorded and nothing is exported.
                        if (response.state.Equals("98"))
                        {
                            util.CloseWaitScreen();
                            util.ProcessKickout();
                            return;
                        }
                        listResponse.Add(response);

                        // The values are parsed with en-US rules and formatted as N0 in the
                        // current culture. A value that is not numeric throws into the catch below
                        // after the response is already in listResponse, so it is still exported.
                        string_balance = double.Parse(response.balance, new CultureInfo("en-US")).ToString("N0");
                        string_amount = double.Parse(response.amount, new CultureInfo("en-US")).ToString("N0");

                        subItems[0] = msisdn;
                        subItems[1] = response.tracenumber;
                        subItems[2] = response.state + "-" + response.message;
                        item = new ListViewItem(subItems);
                        lvwOutput.Items.Add(item);
                        this.Update();

                        util.SetStatusBalance(string_balance);
                        rtbResult.AppendText(util.GetDisplayTransaction(response.reqtype, response, 0));
                        rtbResult.AppendText("\r\n");
                        this.Update();

                        message = "Gửi tin nhắn cho " + msisdn + " " + response.message;
                        util.SetStatusText(message);

                        // With the box checked, only state "97" stops the batch; without it, any
                        // state other than "0" stops it. break leaves the loop, but the export
                        // below still runs.
                        if (chkContinue.Checked)
                        {
                            if (response.state.Equals("97"))
                            {
                                util.CloseWaitScreen();

                                message = "Có thể có lỗi khi thực hiện gửi tin nhắn.\r\n" + response.state + " - " + response.message;
                                util.SetStatusText(message);
                                MessageBox.Show(message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        else
                        {
                            if (!response.state.Equals("0"))
                            {
                                util.CloseWaitScreen();

                                message = "Có thể có lỗi khi thực hiện gửi tin nhắn.\r\n" + response.state + " - " + response.message;
                                util.SetStatusText(message);
                                MessageBox.Show(message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        util.CloseWaitScreen();

                        message = "Có lỗi khi thực hiện giao dịch. Vui lòng kiểm tra số dư tài khoản và lịch sử giao dịch.\r\n" + ex.Message;
                        util.SetStatusText(message);
                        MessageBox.Show(message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }

                    // Thread.Sleep blocks the UI thread for this many milliseconds between sends.
                    // The explicit Update calls above are what repaint the form during the loop.
                    Thread.Sleep(GlobalVariables.SLEEP_FOREACH_SMSBATCH);
                }

                util.CloseWaitScreen();

                // A spreadsheet is written only when at least one response was collected.
                if (listResponse.Count > 0)
                {
                    ExportResultToExcel();
                }
            }
            catch (Exception ex)
            {
                util.CloseWaitScreen();

                message = "Có lỗi xảy ra trong quá trình gửi tin nhắn, vui lòng kiểm tra lại.\r\n" + ex.Message;
                util.SetStatusText(message);
                MessageBox.Show(message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }

            this.Cursor = Cursors.Default;
            this.Update();
            // The wait screen is closed again here whichever path reached this point.
            util.CloseWaitScreen();
            btnExecute.Enabled = true;
        }

        #endregion PROCCEDURE

        /// <summary>
        /// Writes a header row in row 1 and one row per response from row 2, in columns A to I. col
        /// is reset to 1 after each row, so the second response lands in row 3 with A3 set to "2".
        /// </summary>
        private void ExportResultToExcel()
        {
            if (listResponse == null || listResponse.Count == 0)
                return;

            CreateExcelDoc createExcel = new CreateExcelDoc();

            createExcel.createHeaders(1, 1, "No", "A1", "A1", 0, "GRAY", true, 10, "n");
            createExcel.createHeaders(1, 2, "Số điện thoại", "B1", "B1", 0, "GRAY", true, 20, "n");
            createExcel.createHeaders(1, 3, "Số tiền GD", "C1", "C1", 0, "GRAY", true, 15, "n");
            createExcel.createHeaders(1, 4, "Số dư", "D1", "D1", 0, "GRAY", true, 15, "n");
            createExcel.createHeaders(1, 5, "Thời gian", "E1", "E1", 0, "GRAY", true, 18, "n");
            createExcel.createHeaders(1, 6, "Số TT", "F1", "F1", 0, "GRAY", true, 8, "n");
            createExcel.createHeaders(1, 7, "Số GD", "G1", "G1", 0, "GRAY", true, 15, "n");
            createExcel.createHeaders(1, 8, "Trạng thái", "H1", "H1", 0, "GRAY", true, 50, "n");
            createExcel.createHeaders(1, 9, "Nội dung tin nhắn", "I1", "I1", 0, "GRAY", true, 50, "n");

            int i;
            int row = 2;
            int col = 1;
            i = 0;

            string nonVNChar;
            foreach (var response in listResponse)
            {
                i++;

                nonVNChar = "A" + row;
                createExcel.addData(row, col, i.ToString(), nonVNChar, nonVNChar, "");

                nonVNChar = "B" + row;
                col += 1;
                // The leading apostrophe and the "@" text format keep the number as text, so
                // leading zeros are not dropped.
                createExcel.addData(row, col, ("'" + response.topup_account), nonVNChar, nonVNChar, "@"); //Text

                nonVNChar = "C" + row;
                col += 1;
                createExcel.addData(row, col, response.amount, nonVNChar, nonVNChar, "#,##0");

                nonVNChar = "D" + row;
                col += 1;
                createExcel.addData(row, col, response.balance, nonVNChar, nonVNChar, "#,##0");

                nonVNChar = "E" + row;
                col += 1;
                // The value is written as an MM/dd/yyyy string while the cell display format is
                // dd/MM/yyyy.
                createExcel.addData(row, col, util.TransTimeToDate(response.transtime).ToString("MM/dd/yyyy HH:mm:ss"), nonVNChar, nonVNChar, "dd/MM/yyyy HH:mm:ss");

                nonVNChar = "F" + row;
                col += 1;
                createExcel.addData(row, col, response.ord, nonVNChar, nonVNChar, "");

                nonVNChar = "G" + row;
                col += 1;
                createExcel.addData(row, col, response.tracenumber, nonVNChar, nonVNChar, "");

                nonVNChar = "H" + row;
                col += 1;
                createExcel.addData(row, col, (response.state + "-" + response.message), nonVNChar, nonVNChar, "");

                nonVNChar = "I" + row;
                col += 1;
                // The stored message content is base64-decoded before it is written.
                createExcel.addData(row, col, util.base64Decode(response.sms_content), nonVNChar, nonVNChar, "");

                row++;
                col = 1;
            }

            string filename = getFileName();
            // The name is chosen only after all rows are built, and the save happens before the
            // confirmation message.
            createExcel.SaveToFile(filename);
            MessageBox.Show("Toàn bộ kết quả danh sách gửi tin đã được ghi vào file : " + filename, MESSAGE.MESSAGE_TITLE_DEFAULT);
        }

        /// <summary>
        /// Builds Excel\sms_&lt;username&gt;_&lt;yyyyMMdd&gt;.xls under the startup folder. While
        /// that name exists, it tries suffixes _1, _2 and so on; if the base name and _1 exist, _2
        /// is returned. The folder is created if missing.
        /// </summary>
        private string getFileName()
        {
            string filename;
            FileInfo file;
            DirectoryInfo d;
            int ix = 1;

            filename = Application.StartupPath + "\\Excel\\sms_" + GlobalVariables.ACCOUNT_INFO.username + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xls";

            file = new FileInfo(filename);
            while (file.Exists)
            {
                filename = Application.StartupPath + "\\Excel\\sms_" + GlobalVariables.ACCOUNT_INFO.username + "_" + DateTime.Now.ToString("yyyyMMdd") + "_" + ix + ".xls";
                file = new FileInfo(filename);
                ix++;
            }

            d = new DirectoryInfo(file.DirectoryName);
            if (!d.Exists)
                Directory.CreateDirectory(file.DirectoryName);

            return filename;
        }

        /// <summary>
        /// Only updates the status text; the checkbox value itself is read inside the send loop.
        /// </summary>
        private void chkContinue_CheckedChanged(object sender, EventArgs e)
        {
            if (chkContinue.Checked)
            {
                util.SetStatusText("Chương trình sẽ tự động gửi các số tiếp theo khi có lỗi xảy ra. Kết quả vẫn được ghi vào excel.");
            }
            else
            {
                util.SetStatusText("Khi gặp lỗi sẽ dừng quá trình gửi tin nhắn.");
            }
        }

        private void linkExcel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the example path stored at load time; any failure is shown as a message
                // box.
                System.Diagnostics.Process.Start(e.Link.LinkData as string);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}

/*
 * Shows a searchable transaction history in a list, and reprints or exports the prepaid cards of
 * the selected rows. A search looks up either one trace number or a date range through
 * BraleMexProcess. The fund button does the same with only a from-date. ViewTransactionList fills
 * lvwHistory with eleven columns, and their order binds every later handler: column 0 holds the
 * transaction type and column 7 the trace number. The detail, thermal, A4 and text handlers read
 * those two columns from the selected rows and fetch each transaction's detail again. They decrypt
 * each card code with a key derived from its serial and send the cards to a printer or a
 * tab-separated file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex;
using BraleMex.Forms;
using BraleMex.Classes.Objects;
using System.IO;

namespace BraleMex.Forms
{
    /// <summary>
    /// Its handlers call the process and printing helpers synchronously on the UI thread, so each
    /// long step first shows a wait cursor and calls Update.
    /// </summary>
    public class frmHistory : Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioByDate;
        private System.Windows.Forms.RadioButton radioByTrace;
        private System.Windows.Forms.DateTimePicker dtFromDate;
        private System.Windows.Forms.TextBox txtTrace_number;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnDetail;
        /// <summary>
        /// Detail-view list with FullRowSelect and HideSelection off. MultiSelect is left at the
        /// ListView default, which lets the print handlers act on several Ctrl- or Shift-selected
        /// rows.
        /// </summary>
        private System.Windows.Forms.ListView lvwHistory;
        private System.Windows.Forms.ColumnHeader clTrans_type;
        private System.Windows.Forms.ColumnHeader clProduct_type;
        private System.Windows.Forms.ColumnHeader clAmount;
        private System.Windows.Forms.ColumnHeader clBalance;
        private System.Windows.Forms.ColumnHeader clTrans_time;
        private System.Windows.Forms.ColumnHeader clOrd;
        private System.Windows.Forms.ColumnHeader clTrace_number;
        private System.Windows.Forms.ColumnHeader clPartner_trace;
        private System.Windows.Forms.ColumnHeader clStatus;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnPrintA4;
        private System.Windows.Forms.Button btnPrintThermal;
        private System.Windows.Forms.ColumnHeader clQuantity;
        private System.Windows.Forms.Button btnFUND;
        private System.Windows.Forms.ColumnHeader clPrice;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtToDate;
        private Label label1;
        private Button btnPrintTEXT;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmHistory()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Puts the form in date-search mode: the trace box is read-only, and the detail and print
        /// buttons stay disabled until a search returns rows.
        /// </summary>
        private void frmHistory_Load(object sender, EventArgs e)
        {
            Utils utils = new Utils();

            radioByDate.Checked = true;
            txtTrace_number.ReadOnly = true;

            btnDetail.Enabled = false;
            btnPrintThermal.Enabled = false;

            btnPrintA4.Enabled = false;

            // Today at 00:00 through tomorrow at 00:00 covers exactly the current day. The pickers
            // show dd/MM/yy HH:mm, so the user can narrow the range by hour.
            dtFromDate.Value = DateTime.Today;
            dtToDate.Value = DateTime.Today.AddDays(1);

            utils.SetStatusText("Giữ phím Ctrl hoặc phím Shift và click chuột để chọn nhiều giao dịch.");
        }

        /// <summary>
        /// Switches which inputs are live: trace mode unlocks the trace box and disables both date
        /// pickers, date mode does the reverse, and focus moves to the input now in use. Only
        /// radioByTrace is wired to this handler. That is enough because the two radios share a
        /// group box and switch together.
        /// </summary>
        private void radioByTrace_CheckedChanged(object sender, EventArgs e)
        {
            if (radioByTrace.Checked)
            {
                txtTrace_number.ReadOnly = false;
                dtFromDate.Enabled = false;
                dtToDate.Enabled = false;

                txtTrace_number.Focus();
                // Selecting the old text means typing replaces the previous trace instead of
                // appending to it.
                txtTrace_number.SelectAll();
            }
            else
            {
                txtTrace_number.ReadOnly = true;
                dtFromDate.Enabled = true;
                dtToDate.Enabled = true;

                dtFromDate.Focus();
            }
        }

        /// <summary>
        /// Maps a transaction type to the row's text colour. The three topup kinds share violet and
        /// the three fund kinds share blue; prepaid and any unlisted type fall through to black.
        /// </summary>
        private Color getColor(string trans_type)
        {
            Color color = Color.Black;

            switch (trans_type)
            {
                case "balance":
                    color = Color.Green;
                    break;

                case "topup":
                case "topupbatch":
                case "topupdata":
                    color = Color.Violet;
                    break;

                case "postpaid":
                    color = Color.Brown;
                    break;

                case "receivedfund":
                case "fundtransfer":
                case "refund":
                    color = Color.Blue;
                    break;

                case "simtransfer":
                    color = Color.Red;
                    break;

                case "prepaid":
                default:
                    color = Color.Black;
                    break;
            }

            return color;
        }

        /// <summary>
        /// Runs one search in the mode chosen by the radios and fills the list. The cursor and the
        /// search and fund buttons are restored on every exit. The two validation branches restore
        /// them before returning, and the code after the catch restores them for success, empty
        /// results and exceptions alike.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            MyHistotyResponse historyresponse;

            BraleMexProcess process = new BraleMexProcess();
            string trace_number = "";
            // The box already upper-cases input as it is typed (CharacterCasing.Upper), and Trim
            // drops stray spaces around a pasted trace.
            trace_number = txtTrace_number.Text.Trim();

            DateTime vFromDate = dtFromDate.Value;
            DateTime vToDate = dtToDate.Value;

            Cursor = Cursors.WaitCursor;
            // Update forces a repaint now, so the wait cursor and the cleared list show before the
            // blocking server call.
            Update();

            btnSearch.Enabled = false;
            btnDetail.Enabled = false;
            btnFUND.Enabled = false;

            lvwHistory.Items.Clear();
            Update();

            try
            {
                if (radioByTrace.Checked)
                {
                    // Trace lookup ignores both date pickers.
                    historyresponse = process.TranssactionHistory(trace_number);

                    if (historyresponse.rec.Count > 0)
                    {
                        btnDetail.Enabled = true;
                        btnPrintThermal.Enabled = true; 

                        btnPrintA4.Enabled = true; 
                        ViewTransactionList(historyresponse);
                    }
                    else
                    {
                        btnDetail.Enabled = false;
                        btnPrintThermal.Enabled = false; 

                        btnPrintA4.Enabled = false; 
                        MessageBox.Show("Không có dữ liệu.");
                    }
                }
                else
                {
                    // The from-date must lie between a fixed earliest date set in code and the
                    // current time, so a future start is rejected. The to-date may still be in the
                    // future, as the default of tomorrow's midnight is.
                    if (vFromDate < new DateTime(2013, 03, 01) | vFromDate > DateTime.Now)
                    {
                        MessageBox.Show("Chọn ngày tháng không hợp lệ !");
                        dtFromDate.Focus();
                        Cursor = Cursors.Default;
                        Update();

                        btnSearch.Enabled = true;
                        btnFUND.Enabled = true;

                        return;
                    }
                    // A to-date equal to the from-date passes; only a strictly earlier to-date is
                    // rejected. Focus goes to the from-picker in this case too.
                    if (vToDate < vFromDate)
                    {
                        MessageBox.Show("Chọn ngày tháng không hợp lệ !");
                        dtFromDate.Focus();
                        Cursor = Cursors.Default;
                        Update();

                        btnSearch.Enabled = true;
                        btnFUND.Enabled = true;

                        return;
                    }

                    historyresponse = process.TransactionHistory(vFromDate, vToDate);

                    if (historyresponse.rec.Count > 0)
                    {
                        btnDetail.Enabled = true;
                        btnPrintThermal.Enabled = true; 

                        btnPrintA4.Enabled = true; 
                        ViewTransactionList(historyresponse);
                    }
                    else
                    {
                        btnDetail.Enabled = false;
                        btnPrintThermal.Enabled = false; 

                        btnPrintA4.Enabled = false; 
                        MessageBox.Show("Không có dữ liệu.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the server call and from ViewTransactionList both land here. Rows
                // added before a parse error stay in the list.
                MessageBox.Show("Có lỗi xảy ra, vui lòng kiểm tra lại.\r\n" + ex.Message, 
                                MESSAGE.MESSAGE_TITLE_DEFAULT);
            }

            Cursor = Cursors.Default;
            Update();

            btnSearch.Enabled = true;
            btnFUND.Enabled = true;
        }

        /// <summary>
        /// Rebuilds lvwHistory from the response, one row per record, in the order the records
        /// arrive.
        /// </summary>
        private void ViewTransactionList(MyHistotyResponse historyresponse)
        {
            ListViewItem item;
            // The eleven slots match the eleven columns in designer order. Indices 0 and 7 are
            // read back by the detail and print handlers, so moving a column means updating those
            // reads too. The array is reused for every row, because each ListViewItem builds its
            // own subitems from it when constructed.
            string[] Str = new string[11];

            Utils utils = new Utils();

            lvwHistory.Items.Clear();

            for (int i = 0; i < historyresponse.rec.Count; i++)
            {
                Color color;
                HistotyResponse trans = historyresponse.rec[i];
                color = getColor(trans.reqtype);

                Str[0] = trans.reqtype;
                Str[1] = trans.product_type;
                // Money fields are parsed with en-US rules, so a '.' decimal point reads the same
                // on any machine. They are then shown with no decimals and the current culture's
                // group separator, e.g. "1234567" becomes "1,234,567" under en-US. A value that is
                // not a number throws and stops the fill at that row.
                Str[2] = double.Parse(trans.price, new System.Globalization.CultureInfo("en-US")).ToString("N0");
                Str[3] = double.Parse(trans.amount, new System.Globalization.CultureInfo("en-US")).ToString("N0");
                Str[4] = double.Parse(trans.balance, new System.Globalization.CultureInfo("en-US")).ToString("N0");

                Str[5] = utils.ReformatTransTime(trans.transtime);
                Str[6] = trans.ord;
                Str[7] = trans.tracenumber;
                Str[8] = trans.partnertrace;
                Str[9] = trans.quantity;
                // The status column joins the state code and the server message with a dash, e.g.
                // state 0 gives "0-" followed by the message.
                Str[10] = trans.state + "-" + trans.message;                

                item = new ListViewItem(Str);
                item.ForeColor = color;

                // Rows whose state is not "0" get a grey background on top of their type colour.
                if (!trans.state.Equals("0"))
                {
                    item.BackColor = Color.LightGray;
                }

                lvwHistory.Items.Add(item);
            }          
        }

        /// <summary>
        /// Opens the detail dialog for the first selected row only. It looks the transaction up
        /// again by the trace number in column 7 and passes the type from column 0 to the dialog.
        /// With no rows or no selection it does nothing.
        /// </summary>
        private void btnDetail_Click(object sender, EventArgs e)
        {
            frmHistoryDetail form;
            ListViewItem item;
            string trace_number, trans_type;

            ResponseData response;
            BraleMexProcess process = new BraleMexProcess();

            if (lvwHistory.Items.Count == 0) return;

            if (!(lvwHistory.SelectedItems.Count > 0)) return;

            item = lvwHistory.SelectedItems[0];
            trans_type = item.SubItems[0].Text;
            trace_number = item.SubItems[7].Text;

            Cursor = Cursors.WaitCursor;
            Update();

            try
            {
                response = process.TransactionHistoryDetail(trace_number);

                form = new frmHistoryDetail();
                form.pTrans_type = trans_type;
                form.pResponseData = response;
                // ShowDialog with this form as owner blocks until the detail form closes, so the
                // cursor reset below waits for it.
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Có lỗi trong quá trình thực hiện.\r\n" + ex.Message, 
                                MESSAGE.MESSAGE_TITLE_DEFAULT, 
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            Cursor = Cursors.Default;
            Update();
        }

        private void lvwHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void lvwHistory_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the detail handler, whose own selection check covers a double-click that
            // leaves nothing selected.
            btnDetail_Click(sender, e);
        }

        /// <summary>
        /// Reprints selected transactions on the thermal printer, either as one topup receipt or as
        /// one slip per prepaid card.
        /// </summary>
        private void btnPrintThermal_Click(object sender, EventArgs e)
        {
            ResponseData response;
            BraleMexProcess process = new BraleMexProcess();

            string strOriginTraceNumber, trans_type;
            PrepaidObject prepaidobject;
            Utils utils = new Utils();
            ResponseData.products data;
            int j, i;

            string serial, pincode, expdate;
            DWSecurity.DWSecurity Security = new DWSecurity.DWSecurity();

            if (!(lvwHistory.SelectedItems.Count > 0))
            {
                MessageBox.Show("Vui lòng chọn giao dịch trước. Chọn nhiều giao dịch bằng cách giữ Ctrl + Click chuột.",
                                MESSAGE.MESSAGE_TITLE_DEFAULT);
                return;
            }

            try
            {
                if (lvwHistory.SelectedItems.Count > 0)
                {

                    // Topup and topupdata use the first selected row alone. The origin transaction
                    // is fetched, Printer prints it as one receipt, and the method returns without
                    // looking at any other selected row.
                    trans_type = lvwHistory.SelectedItems[0].SubItems[0].Text;
                    strOriginTraceNumber = lvwHistory.SelectedItems[0].SubItems[7].Text;

                    if (trans_type.Equals("topup") | trans_type.Equals("topupdata"))
                    {
                        response = process.TransactionHistoryOrigin(strOriginTraceNumber);

                        // State "98" is handed to utils.ProcessKickout and printing stops.
                        if (response.state.Equals("98"))
                        {
                            utils.ProcessKickout();
                            return;
                        }

                        Printer printer = new Printer();
                        printer.response = response;
                        printer.PrintTopup();
                        return;
                    }
                }

                // Otherwise every selected row is visited in list order. Only prepaid rows are
                // printed; other types are skipped without a message.
                for (i = 0; i < lvwHistory.Items.Count; i++)
                {
                    // get selected items
                    if (lvwHistory.Items[i].Selected)
                    {
                        trans_type = lvwHistory.Items[i].SubItems[0].Text;
                        strOriginTraceNumber = lvwHistory.Items[i].SubItems[7].Text;

                        if (trans_type.Equals("prepaid"))
                        {
                            response = process.TransactionHistoryDetail(strOriginTraceNumber);

                            if (response.state.Equals("98"))
                            {
                                utils.ProcessKickout();
                                return;
                            }

                            // Only a detail response with state "0" yields cards; other states
                            // skip the row silently.
                            if (response.state.Equals("0"))
                            {
                                data = response._products;
                                for (j = 0; j < data.product.Count; j++)
                                {
                                    serial = data.product[j].serial;
                                    // Each card code is decrypted with a key that
                                    // utils.GenerateMD5 computes from that card's serial, then
                                    // reformatted by FormatPINCode before printing.
                                    pincode = Security.Decrypt(data.product[j].code, utils.GenerateMD5(data.product[j].serial));
                                    pincode = Security.FormatPINCode(pincode);
                                    expdate = utils.ReformatExpDate(data.product[j].expdate);

                                    // j + 1 numbers the cards 1, 2, 3 and so on within one
                                    // transaction.
                                    prepaidobject = utils.CreatePrepaidObject(response, (j + 1), serial, pincode, expdate);

                                    // A failed thermal print ends the whole run, leaving later
                                    // cards and rows unprinted.
                                    if (!utils.PrintThermal(prepaidobject)) return;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Slips printed before the error stay printed; the message only reports where the
                // run stopped.
                MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }
        }


        /// <summary>
        /// Collects the cards of every selected prepaid row into pages of
        /// GlobalVariables.PRINT_A4_SIZE. Each full page prints as soon as it fills, and the
        /// partial last page prints after the loop. This handler has no separate path for topups.
        /// </summary>
        private void btnPrintA4_Click(object sender, EventArgs e)
        {
            ResponseData response;
            BraleMexProcess process = new BraleMexProcess();

            string trace_number, trans_type;

            PrepaidObject prepaidobject;

            Utils utils = new Utils();

            string serial, pincode, expdate;

            DWSecurity.DWSecurity Security = new DWSecurity.DWSecurity();

            ResponseData.products data;
            int j;

            List<PrepaidObject> listPrepaidObjects;

            // Becomes true once any selected row returns a prepaid detail with state "0", even if
            // that detail holds no cards.
            bool buymode = false;

            if (!(lvwHistory.SelectedItems.Count > 0))
            {
                MessageBox.Show("Vui lòng chọn giao dịch trước. Chọn nhiều giao dịch bằng cách giữ Ctrl + Click chuột.",
                                MESSAGE.MESSAGE_TITLE_DEFAULT);
                return;
            }

            try
            {
                listPrepaidObjects = new List<PrepaidObject>(GlobalVariables.PRINT_A4_SIZE);

                for (int i = 0; i < lvwHistory.Items.Count; i++)
                {
                    // get selected items
                    if (lvwHistory.Items[i].Selected)
                    {
                        trans_type = lvwHistory.Items[i].SubItems[0].Text;
                        trace_number = lvwHistory.Items[i].SubItems[7].Text;                        

                        if (trans_type.Equals("prepaid"))
                        {
                            response = process.TransactionHistoryDetail(trace_number);
                            // Any state other than "0", including "98", only skips the row here.
                            if (response.state.Equals("0"))
                            {
                                buymode = true;                               

                                data = response._products;
                                for (j = 0; j < data.product.Count; j++)
                                {
                                    serial = data.product[j].serial;
                                    pincode = Security.Decrypt(data.product[j].code,
                                                               utils.GenerateMD5(data.product[j].serial));
                                    pincode = Security.FormatPINCode(pincode);
                                    expdate = utils.ReformatExpDate(data.product[j].expdate);

                                    prepaidobject = utils.CreatePrepaidObject(response, (j + 1), serial, pincode, expdate);

                                    listPrepaidObjects.Add(prepaidobject);

                                    // Example: with a page size of 10 and 23 cards across the
                                    // selection, two pages of 10 print inside the loop and the
                                    // last 3 print after it. Clearing keeps the list's capacity
                                    // for the next page.
                                    if (listPrepaidObjects.Count == GlobalVariables.PRINT_A4_SIZE)
                                    {
                                        // A failed page print returns at once, and any cards
                                        // collected later are not printed.
                                        if (!utils.PrintA4(listPrepaidObjects))
                                            return;
                                        listPrepaidObjects.Clear();
                                    }

                                }
                            }
                        }

                    }
                }

                // No selected row produced a successful prepaid detail, so nothing was printed and
                // a message says so.
                if (!buymode)
                {
                    MessageBox.Show("Không tìm thấy giao dịch mua thẻ để in !");
                    return;
                }
                else
                {
                    // In so cac tam the config trong file truoc                     
                    if (listPrepaidObjects.Count > 0)
                    {
                        if (!utils.PrintA4(listPrepaidObjects))
                        {
                            return;
                        }
                        listPrepaidObjects.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }
        }

        /// <summary>
        /// Loads the received-fund list from the from-picker's value only. The to-picker and the
        /// trace box are ignored, and no date check runs. The cursor and buttons are handled as in
        /// btnSearch_Click, but on results only the detail button is enabled.
        /// </summary>
        private void btnFUND_Click(object sender, EventArgs e)
        {

            MyHistotyResponse historyresponse;

            BraleMexProcess process = new BraleMexProcess();

            DateTime vFromDate = dtFromDate.Value;
            

            Cursor = Cursors.WaitCursor;
            Update();

            btnSearch.Enabled = false;
            btnDetail.Enabled = false;
            btnFUND.Enabled = false;

            lvwHistory.Items.Clear();
            Update();

            try
            {

                    historyresponse = process.TransactionHistoryFUND(vFromDate);

                    if (historyresponse.rec.Count > 0)
                    {
                        btnDetail.Enabled = true;
                        ViewTransactionList(historyresponse);
                    }
                    else
                    {
                        btnDetail.Enabled = false;
                        btnPrintThermal.Enabled = false;

                        btnPrintA4.Enabled = false;
                        MessageBox.Show("Không có dữ liệu.");
                    }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Có lỗi xảy ra, vui lòng kiểm tra lại.\r\n" + ex.Message,
                                MESSAGE.MESSAGE_TITLE_DEFAULT);
            }

            Cursor = Cursors.Default;
            Update();

            btnSearch.Enabled = true;
            btnFUND.Enabled = true;
        }

        private void txtTrace_number_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enter in the trace box runs a search, but only while the search button is enabled.
        /// </summary>
        private void txtTrace_number_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (btnSearch.Enabled)
                {
                    btnSearch_Click(sender, e);
                }

            }
        }

        /// <summary>
        /// KeyPreview on the form lets this handler see keys before the focused control does.
        /// Ctrl+Shift+T swaps the A4 button for the text-export button, which sits almost exactly
        /// in its place. No shown code swaps them back.
        /// </summary>
        private void frmHistory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.KeyCode == Keys.T)
            {
                btnPrintA4.Visible = false;
                btnPrintTEXT.Visible = true;
            }
        }

        /// <summary>
        /// Exports the cards of the selected prepaid rows to a tab-separated text file the user
        /// picks, one line per card after a header row.
        /// </summary>
        private void btnPrintTEXT_Click(object sender, EventArgs e)
        {
            ResponseData response;
            BraleMexProcess process = new BraleMexProcess();

            string trace_number, trans_type;

            Utils utils = new Utils();

            ResponseData.products data;
            int j, i;

            string serial, pincode, expdate;
            DWSecurity.DWSecurity Security = new DWSecurity.DWSecurity();

            SaveFileDialog fileReceipt;
            string filename;

            StreamWriter sw = null;

            string line;

            if (!(lvwHistory.SelectedItems.Count > 0))
            {
                MessageBox.Show("Vui lòng chọn giao dịch trước. Chọn nhiều giao dịch bằng cách giữ Ctrl + Click chuột.",
                                MESSAGE.MESSAGE_TITLE_DEFAULT);
                return;
            }

            fileReceipt = new SaveFileDialog();
            fileReceipt.DefaultExt = "*.txt";
            fileReceipt.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            fileReceipt.Title = "Chon file";

            if (!(fileReceipt.ShowDialog() == DialogResult.OK))
            {
                return;
            }
            filename = fileReceipt.FileName;
            utils.SetStatusText("File : " + filename);                        
            // With append set to false, StreamWriter creates the file or truncates an existing
            // one, so an earlier export at the same path is overwritten.
            sw = new StreamWriter(filename, false);
            line = "Serial\tCode\tExpDate\tFaceValue\tOrd\tTrace";
            sw.WriteLine(line);
            // Flushing after each line puts every written line on disk, including those written
            // before a later failure.
            sw.Flush();

            try
            {
                
                for (i = 0; i < lvwHistory.Items.Count; i++)
                {
                    // get selected items
                    if (lvwHistory.Items[i].Selected)
                    {
                        trans_type = lvwHistory.Items[i].SubItems[0].Text;
                        trace_number = lvwHistory.Items[i].SubItems[7].Text;

                        if (trans_type.Equals("prepaid"))
                        {
                            response = process.TransactionHistoryDetail(trace_number);

                            // The file is closed before the kickout, so it keeps the lines written
                            // so far.
                            if (response.state.Equals("98"))
                            {
                                sw.Close();
                                utils.ProcessKickout();
                                return;
                            }

                            if (response.state.Equals("0"))
                            {
                                data = response._products;
                                for (j = 0; j < data.product.Count; j++)
                                {
                                    serial = data.product[j].serial;
                                    pincode = Security.Decrypt(data.product[j].code, utils.GenerateMD5(data.product[j].serial));
                                    pincode = Security.FormatPINCode(pincode);
                                    expdate = utils.ReformatExpDate(data.product[j].expdate);
                                    // The face value comes from Config, looked up by the
                                    // response's product type, not from the card record.
                                    ProductInfo product = Config.getProductInfo(response.product_type);

                                    // One line per card in the header's order: serial, the PIN
                                    // with every '-' removed (so "1234-5678" becomes "12345678"),
                                    // expiry, face value, order number and trace number, joined by
                                    // tabs.
                                    line = data.product[j].serial + "\t" +
                                           pincode.Replace("-","") + "\t" +
                                           expdate + "\t" +
                                           product.face_value + "\t" +
                                           response.ord + "\t" + response.tracenumber;
                                    sw.WriteLine(line);
                                    sw.Flush();

                                }

                            }
                        }
                    }
                }
                // Closes the file once every selected row has been visited.
                sw.Close();
            }
            catch (Exception ex)
            {
                // Closes the file on error too, keeping the lines already flushed.
                sw.Close();
                MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer's component container. The base form is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtToDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtFromDate = new System.Windows.Forms.DateTimePicker();
            this.txtTrace_number = new System.Windows.Forms.TextBox();
            this.radioByDate = new System.Windows.Forms.RadioButton();
            this.radioByTrace = new System.Windows.Forms.RadioButton();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnDetail = new System.Windows.Forms.Button();
            this.lvwHistory = new System.Windows.Forms.ListView();
            this.clTrans_type = new System.Windows.Forms.ColumnHeader();
            this.clProduct_type = new System.Windows.Forms.ColumnHeader();
            this.clPrice = new System.Windows.Forms.ColumnHeader();
            this.clAmount = new System.Windows.Forms.ColumnHeader();
            this.clBalance = new System.Windows.Forms.ColumnHeader();
            this.clTrans_time = new System.Windows.Forms.ColumnHeader();
            this.clOrd = new System.Windows.Forms.ColumnHeader();
            this.clTrace_number = new System.Windows.Forms.ColumnHeader();
            this.clPartner_trace = new System.Windows.Forms.ColumnHeader();
            this.clQuantity = new System.Windows.Forms.ColumnHeader();
            this.clStatus = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnPrintTEXT = new System.Windows.Forms.Button();
            this.btnPrintA4 = new System.Windows.Forms.Button();
            this.btnPrintThermal = new System.Windows.Forms.Button();
            this.btnFUND = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dtToDate);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtFromDate);
            this.groupBox1.Controls.Add(this.txtTrace_number);
            this.groupBox1.Controls.Add(this.radioByDate);
            this.groupBox1.Controls.Add(this.radioByTrace);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(5, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(457, 87);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Thông tin tìm kiếm";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(275, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Đến";
            // 
            // dtToDate
            // 
            this.dtToDate.CustomFormat = "dd/MM/yy HH:mm";
            this.dtToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtToDate.Location = new System.Drawing.Point(312, 50);
            this.dtToDate.MinDate = new System.DateTime(2013, 1, 1, 0, 0, 0, 0);
            this.dtToDate.Name = "dtToDate";
            this.dtToDate.ShowUpDown = true;
            this.dtToDate.Size = new System.Drawing.Size(140, 26);
            this.dtToDate.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(103, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Từ";
            // 
            // dtFromDate
            // 
            this.dtFromDate.CustomFormat = "dd/MM/yy HH:mm";
            this.dtFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFromDate.Location = new System.Drawing.Point(133, 50);
            this.dtFromDate.MinDate = new System.DateTime(2013, 1, 1, 0, 0, 0, 0);
            this.dtFromDate.Name = "dtFromDate";
            this.dtFromDate.ShowUpDown = true;
            this.dtFromDate.Size = new System.Drawing.Size(140, 26);
            this.dtFromDate.TabIndex = 5;
            // 
            // txtTrace_number
            // 
            this.txtTrace_number.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTrace_number.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTrace_number.Location = new System.Drawing.Point(207, 18);
            this.txtTrace_number.MaxLength = 100;
            this.txtTrace_number.Name = "txtTrace_number";
            this.txtTrace_number.Size = new System.Drawing.Size(244, 26);
            this.txtTrace_number.TabIndex = 2;
            this.txtTrace_number.TextChanged += new System.EventHandler(this.txtTrace_number_TextChanged);
            this.txtTrace_number.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTrace_number_KeyDown);
            // 
            // radioByDate
            // 
            this.radioByDate.AutoSize = true;
            this.radioByDate.Location = new System.Drawing.Point(7, 56);
            this.radioByDate.Name = "radioByDate";
            this.radioByDate.Size = new System.Drawing.Size(91, 20);
            this.radioByDate.TabIndex = 3;
            this.radioByDate.TabStop = true;
            this.radioByDate.Text = "Theo ngày";
            this.radioByDate.UseVisualStyleBackColor = true;
            // 
            // radioByTrace
            // 
            this.radioByTrace.AutoSize = true;
            this.radioByTrace.Location = new System.Drawing.Point(7, 22);
            this.radioByTrace.Name = "radioByTrace";
            this.radioByTrace.Size = new System.Drawing.Size(194, 20);
            this.radioByTrace.TabIndex = 1;
            this.radioByTrace.TabStop = true;
            this.radioByTrace.Text = "Theo số GD, số thứ tự, Serial";
            this.radioByTrace.UseVisualStyleBackColor = true;
            this.radioByTrace.CheckedChanged += new System.EventHandler(this.radioByTrace_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(466, 19);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(117, 27);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "Tìm giao dịch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnDetail
            // 
            this.btnDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDetail.Location = new System.Drawing.Point(466, 46);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(117, 27);
            this.btnDetail.TabIndex = 9;
            this.btnDetail.Text = "Xem chi tiết";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // lvwHistory
            // 
            this.lvwHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clTrans_type,
            this.clProduct_type,
            this.clPrice,
            this.clAmount,
            this.clBalance,
            this.clTrans_time,
            this.clOrd,
            this.clTrace_number,
            this.clPartner_trace,
            this.clQuantity,
            this.clStatus});
            this.lvwHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwHistory.FullRowSelect = true;
            this.lvwHistory.HideSelection = false;
            this.lvwHistory.LabelWrap = false;
            this.lvwHistory.Location = new System.Drawing.Point(3, 107);
            this.lvwHistory.Name = "lvwHistory";
            this.lvwHistory.Size = new System.Drawing.Size(705, 251);
            this.lvwHistory.TabIndex = 13;
            this.lvwHistory.UseCompatibleStateImageBehavior = false;
            this.lvwHistory.View = System.Windows.Forms.View.Details;
            this.lvwHistory.SelectedIndexChanged += new System.EventHandler(this.lvwHistory_SelectedIndexChanged);
            this.lvwHistory.DoubleClick += new System.EventHandler(this.lvwHistory_DoubleClick);
            // 
            // clTrans_type
            // 
            this.clTrans_type.Text = "Loại GD";
            this.clTrans_type.Width = 110;
            // 
            // clProduct_type
            // 
            this.clProduct_type.Text = "Mã hàng";
            this.clProduct_type.Width = 100;
            // 
            // clPrice
            // 
            this.clPrice.Text = "M.Giá";
            this.clPrice.Width = 70;
            // 
            // clAmount
            // 
            this.clAmount.Text = "Số tiền GD";
            this.clAmount.Width = 80;
            // 
            // clBalance
            // 
            this.clBalance.Text = "Số dư";
            this.clBalance.Width = 100;
            // 
            // clTrans_time
            // 
            this.clTrans_time.Text = "Thời gian";
            this.clTrans_time.Width = 140;
            // 
            // clOrd
            // 
            this.clOrd.Text = "Số TT";
            // 
            // clTrace_number
            // 
            this.clTrace_number.Text = "Số GD";
            this.clTrace_number.Width = 80;
            // 
            // clPartner_trace
            // 
            this.clPartner_trace.Text = "Số GD2";
            this.clPartner_trace.Width = 100;
            // 
            // clQuantity
            // 
            this.clQuantity.Text = "SL";
            this.clQuantity.Width = 30;
            // 
            // clStatus
            // 
            this.clStatus.Text = "Trạng thái";
            this.clStatus.Width = 200;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnPrintTEXT);
            this.groupBox2.Controls.Add(this.btnPrintA4);
            this.groupBox2.Controls.Add(this.btnPrintThermal);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(582, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(111, 82);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "In lại ngay";
            // 
            // btnPrintTEXT
            // 
            this.btnPrintTEXT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintTEXT.ForeColor = System.Drawing.Color.Blue;
            this.btnPrintTEXT.Location = new System.Drawing.Point(6, 51);
            this.btnPrintTEXT.Name = "btnPrintTEXT";
            this.btnPrintTEXT.Size = new System.Drawing.Size(98, 30);
            this.btnPrintTEXT.TabIndex = 12;
            this.btnPrintTEXT.Text = "In ra TEXT";
            this.btnPrintTEXT.UseVisualStyleBackColor = true;
            this.btnPrintTEXT.Visible = false;
            this.btnPrintTEXT.Click += new System.EventHandler(this.btnPrintTEXT_Click);
            // 
            // btnPrintA4
            // 
            this.btnPrintA4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintA4.Location = new System.Drawing.Point(6, 50);
            this.btnPrintA4.Name = "btnPrintA4";
            this.btnPrintA4.Size = new System.Drawing.Size(98, 30);
            this.btnPrintA4.TabIndex = 10;
            this.btnPrintA4.Text = "In A4";
            this.btnPrintA4.UseVisualStyleBackColor = true;
            this.btnPrintA4.Click += new System.EventHandler(this.btnPrintA4_Click);
            // 
            // btnPrintThermal
            // 
            this.btnPrintThermal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintThermal.Location = new System.Drawing.Point(6, 18);
            this.btnPrintThermal.Name = "btnPrintThermal";
            this.btnPrintThermal.Size = new System.Drawing.Size(98, 30);
            this.btnPrintThermal.TabIndex = 11;
            this.btnPrintThermal.Text = "In nhiệt";
            this.btnPrintThermal.UseVisualStyleBackColor = true;
            this.btnPrintThermal.Click += new System.EventHandler(this.btnPrintThermal_Click);
            // 
            // btnFUND
            // 
            this.btnFUND.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFUND.Location = new System.Drawing.Point(466, 74);
            this.btnFUND.Name = "btnFUND";
            this.btnFUND.Size = new System.Drawing.Size(117, 27);
            this.btnFUND.TabIndex = 10;
            this.btnFUND.Text = "GD Nhận tiền";
            this.btnFUND.UseVisualStyleBackColor = true;
            this.btnFUND.Click += new System.EventHandler(this.btnFUND_Click);
            // 
            // frmHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 361);
            this.Controls.Add(this.btnFUND);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lvwHistory);
            this.Controls.Add(this.btnDetail);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmHistory";
            this.Text = "frmHistory";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmHistory_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmHistory_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Runs a prepaid card stock import screen. At load time it builds three rows of buttons from
 * Config.Dictionary_ProductInfo, and the user picks a group, then a vendor, then a denomination,
 * whose type code is kept in currProduct_type. The operator then loads a text file, whose lines
 * are normalized into FILE_IMPORT, and checks it with CardFileCorrect (per-line format, value,
 * expiry, serial and code rules, then repeats). VTEL types can also be checked with KtraTheVtel,
 * and the file is finally imported row by row through BraleMexProcess. The Check, View and Import
 * buttons are enabled step by step, and every selection change disables them again, so import
 * follows a successful check of the file currently loaded. Progress and errors are appended with
 * timestamps to richTextBox1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using BraleMex.Classes;

namespace BraleMex.Forms
{
    public partial class frmImports : Form
    {
        /// <summary>
        /// Lines of the chosen file after whitespace normalization in btnChonFile_Click; a valid
        /// line is "serial code expiry face-value" separated by single spaces. It stays null until
        /// a file has been loaded.
        /// </summary>
        private string[] FILE_IMPORT;
        /// <summary>
        /// Count of lines walked by CardFileCorrect. After a successful check it equals the number
        /// of lines and is shown in the completion message; after a failed check it is the number
        /// of the failing line.
        /// </summary>
        private int TOTAL_RECORDS;
        /// <summary>
        /// Full path returned by the open dialog. It is passed to notepad for viewing and written
        /// into the import log row.
        /// </summary>
        private string FILE_NAME_IMPORT;
        /// <summary>
        /// Type code of the selected denomination, taken from the third tag field of a price
        /// button. Empty means nothing is chosen: the three Create methods reset it, and
        /// btnChonFile_Click and btnKiemTra_Click refuse to continue while it is empty. Its text
        /// from the fifth character on is read as the face value in thousands.
        /// </summary>
        private string currProduct_type = "";
        public frmImports()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the designer's sample title and builds the group buttons, which in turn selects
        /// the PHONE group if one exists.
        /// </summary>
        private void frmImports_Load(object sender, EventArgs e)
        {
            TOTAL_RECORDS = 0;
            lblTitle.Text = "";
           
            CreateGroupControls();
        }

        /// <summary>
        /// Handles every group button: restyles them so only the clicked one is red italic, then
        /// rebuilds the vendor row for the group held in its Tag. The discount goes back to 0 and
        /// Check, Import and View are disabled, since rebuilding the row also clears the selected
        /// denomination.
        /// </summary>
        private void btnGroups_Click(object sender, EventArgs e)
        {
            Button clickedBtn = (Button)sender;
            // All dynamically made group buttons share the Name "btnGroups", so Find with that
            // name returns every one of them among the form's direct children.
            Control[] arrCtrl = this.Controls.Find("btnGroups", false);
            foreach (Button btn in arrCtrl)
            {
                btn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                btn.ForeColor = Color.Black;
            }
            clickedBtn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold | FontStyle.Italic);
            clickedBtn.ForeColor = Color.Red;
            CreateVendorControls(clickedBtn.Tag.ToString());
            txtDiscount_percent.Text = "0";
            btnKiemTra.Enabled = false;
            btnNhapKho.Enabled = false;
            btnXemFile.Enabled = false;
        }
        /// <summary>
        /// Same selection pattern for vendor buttons. The Tag "group|vendor" is split so the title
        /// shows both parts and the price column is rebuilt for that pair.
        /// </summary>
        private void btnVendors_Click(object sender, EventArgs e)
        {
            Button clickedBtn = (Button)sender;
            Control[] arrCtrl = this.Controls.Find("btnVendors", false);
            foreach (Button btn in arrCtrl)
            {
                btn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                btn.ForeColor = Color.Black;
            }
            clickedBtn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold | FontStyle.Italic);
            clickedBtn.ForeColor = Color.Red;
            string[] arrTag;
            arrTag = clickedBtn.Tag.ToString().Split(new Char[] { '|' });
            lblTitle.Text = "Nhập kho thẻ " + arrTag[0] + " - " + arrTag[1];
            CreatePriceListControls(arrTag[0], arrTag[1]);
            txtDiscount_percent.Text = "0";
            btnKiemTra.Enabled = false;
            btnNhapKho.Enabled = false;
            btnXemFile.Enabled = false;
        }

        /// <summary>
        /// Same selection pattern for denomination buttons. Tag fields are
        /// group|vendor|type_code|face_value; for example, a tag ending "|VINA100|100000" sets
        /// currProduct_type to VINA100 and shows 100,000 in the title, with the group separator of
        /// the current culture.
        /// </summary>
        private void btnPrices_Click(object sender, EventArgs e)
        {
            Button clickedBtn = (Button)sender;
            Control[] arrCtrl = this.Controls.Find("btnPrices", false);
            foreach (Button btn in arrCtrl)
            {
                btn.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                btn.ForeColor = Color.Black;
            }
            clickedBtn.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold | FontStyle.Italic);
            clickedBtn.ForeColor = Color.Red;
            string[] arrTag;
            arrTag = clickedBtn.Tag.ToString().Split(new Char[] { '|' });
            currProduct_type = arrTag[2];
            lblTitle.Text = "Nhập kho thẻ " + arrTag[1] + " mệnh giá " + int.Parse(arrTag[3]).ToString("N0") + " (" + currProduct_type + ")";
            // Fills the discount box with the configured percentage for this type, the value
            // btnNhapKho_Click later uses to compute the purchase price.
            txtDiscount_percent.Text = getDiscountPercent(currProduct_type);
            btnKiemTra.Enabled = false;
            btnNhapKho.Enabled = false;
            btnXemFile.Enabled = false;
        }

        /// <summary>
        /// Builds one flat button per top-level key of Config.Dictionary_ProductInfo, placed left
        /// to right in a single row at the top of the form, each tagged with its key.
        /// </summary>
        private void CreateGroupControls()
        {

            int iStartLeft = 2;
            int iStartTop = 2;

            int iBtnWidth, iBtnLeftPadding;
            int iButtonCount;
            iBtnLeftPadding = 2;
            currProduct_type = "";
            iButtonCount = Config.Dictionary_ProductInfo.Count;
            // The form width is shared among the buttons. For example, a 693 pixel wide form with
            // 3 groups gives 693 / 3 - 3 * 2 - 8 = 217 pixels. The dictionary must hold at least
            // one key, because the count is a divisor.
            iBtnWidth = this.Width / iButtonCount - iButtonCount * iBtnLeftPadding - 8;


            foreach (string key in Config.Dictionary_ProductInfo.Keys)
            {

                Button newBtn = new Button();
                // The shared Name is what the click handlers use to find and restyle all group
                // buttons.
                newBtn.Name = "btnGroups";
                newBtn.Text = key;
                newBtn.Click += new EventHandler(btnGroups_Click);
                newBtn.Tag = key;

                //-------------
                newBtn.Left = iStartLeft;
                newBtn.Top = iStartTop;
                newBtn.Width = iBtnWidth;
                newBtn.Height = 35;
                newBtn.FlatStyle = FlatStyle.Flat;
                newBtn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                newBtn.BackColor = Color.LightCyan;
                iStartLeft += newBtn.Width + iBtnLeftPadding;
                this.Controls.Add(newBtn);
                // The PHONE group is selected as soon as its button is created, which builds its
                // vendor row. Buttons for keys after it are added later, so that click does not
                // restyle them.
                if (key.Equals("PHONE"))
                {
                    btnGroups_Click(newBtn, EventArgs.Empty);
                }

            }


        }

        /// <summary>
        /// Replaces the vendor row at top 40 with one button per vendor of the given group that has
        /// at least one product with have_code "1". All denomination buttons are removed as well,
        /// so no stale prices remain. Each button shows Images\&lt;vendor&gt;.png from the
        /// application folder as a stretched background and carries the tag "group|vendor".
        /// </summary>
        private void CreateVendorControls(string Group_name)
        {
            int iStartLeft, iStartTop, iBtnWidth, iBtnLeftPadding;
            Utils clsUtils = new Utils();
            iStartLeft = 2;
            iStartTop = 40;
            iBtnLeftPadding = 2;
            // Clearing the type here means no file can be loaded or checked until a denomination
            // is picked again.
            currProduct_type = "";

            lblTitle.Text = "Nhập kho thẻ " + Group_name;

            //Xóa hết Vendors cũ:
            bool blExists = false;
            // Old vendor buttons are taken off the form first, then their background images and
            // the buttons themselves are disposed.
            Control[] arrCtrl = this.Controls.Find("btnVendors", false);
            foreach (Control ctrl in arrCtrl)
            {
                this.Controls.Remove(ctrl);
                ctrl.BackgroundImage.Dispose();
                ctrl.Dispose();
            }
            //Xoa hết Prices cũ: 
            arrCtrl = this.Controls.Find("btnPrices", false);
            // Denomination buttons are cleared too, because they belonged to a vendor of the
            // previous group.
            foreach (Control ctrl in arrCtrl)
            {
                this.Controls.Remove(ctrl);
                ctrl.Dispose();
            }

            // Only the entry matching Group_name is expanded; its value is cast to a vendor
            // dictionary whose values are lists of ProductInfo.
            foreach (string key in Config.Dictionary_ProductInfo.Keys)
            {
                if (key.Equals(Group_name))
                {
                    Dictionary<string, object> vendor_dict;
                    int iButtonCount;
                    vendor_dict = (Dictionary<string, object>)Config.Dictionary_ProductInfo[key];
                    iButtonCount = vendor_dict.Count;
                    iBtnWidth = this.Width / iButtonCount - iButtonCount * iBtnLeftPadding - 8;


                    foreach (string vendor_key in vendor_dict.Keys)
                    {

                        // A vendor gets a button only if some product has have_code "1". The flag
                        // is reset for each vendor, and the inner loop stops at the first match.
                        blExists = false;
                        List<ProductInfo> price_list;
                        price_list = (List<ProductInfo>)vendor_dict[vendor_key];
                        foreach (ProductInfo li in price_list)
                        {
                            if (li.have_code.Equals("1"))
                            {
                                blExists = true;
                                break;
                            }
                        }
                        if (blExists)
                        {
                            Button newBtn = new Button();
                            newBtn.Name = "btnVendors";
                            newBtn.Click += new EventHandler(btnVendors_Click);
                            newBtn.Tag = Group_name + "|" + vendor_key;
                            newBtn.Left = iStartLeft;
                            newBtn.Top = iStartTop;
                            newBtn.Width = 100;
                            newBtn.Height = 60;
                            newBtn.FlatStyle = FlatStyle.Flat;
                            newBtn.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                            newBtn.BackColor = Color.LightCyan;
                            //-------------
                            Image img = clsUtils.getImageFromFile(System.Windows.Forms.Application.StartupPath + "\\Images\\" + vendor_key + ".png");
                            newBtn.BackgroundImage = img;
                            newBtn.BackgroundImageLayout = ImageLayout.Stretch;
                            iStartLeft += newBtn.Width + iBtnLeftPadding;
                            this.Controls.Add(newBtn);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Replaces the denomination column, which starts at top 110 and stacks buttons 35 pixels
        /// high with a 2 pixel gap. Only products with have_code "1" appear, the same rule used for
        /// vendor buttons.
        /// </summary>
        private void CreatePriceListControls(string Group_name, string Vendor_name)
        {
            int iStartLeft, iStartTop, iBtnWidth, iBtnHeight, iBtnLeftPadding;
            iStartLeft = 2;
            iStartTop = 110;
            iBtnLeftPadding = 2;
            iBtnWidth = 125;
            iBtnHeight = 35;
            currProduct_type = "";

            lblTitle.Text = "Nhập kho thẻ " + Group_name + " - " + Vendor_name;

            //Xoa hết Prices cũ: 
            Control[] arrCtrl = this.Controls.Find("btnPrices", false);
            foreach (Control ctrl in arrCtrl)
            {
                this.Controls.Remove(ctrl);
                ctrl.Dispose();
            }

            foreach (string key in Config.Dictionary_ProductInfo.Keys)
            {
                if (key.Equals(Group_name))
                {
                    Dictionary<string, object> vendor_dict;
                    vendor_dict = (Dictionary<string, object>)Config.Dictionary_ProductInfo[key];
                    foreach (string vendor_key in vendor_dict.Keys)
                    {
                        if (vendor_key.Equals(Vendor_name))
                        {
                            List<ProductInfo> price_list;
                            price_list = (List<ProductInfo>)vendor_dict[vendor_key];
                            foreach (ProductInfo li in price_list)
                            {
                                if (li.have_code.Equals("1"))
                                {
                                    Button newBtn = new Button();
                                    newBtn.Name = "btnPrices";
                                    // The caption is vendor_code, a dash and the face value with
                                    // group separators; face_value must parse as an int or this
                                    // line throws.
                                    newBtn.Text = li.vendor_code + "-" + int.Parse(li.face_value).ToString("N0");
                                    newBtn.Click += new EventHandler(btnPrices_Click);
                                    // This four-field tag is the format btnPrices_Click splits;
                                    // its third field becomes currProduct_type.
                                    newBtn.Tag = Group_name + "|" + Vendor_name + "|" + li.type_code + "|" + li.face_value;
                                    newBtn.Left = iStartLeft;
                                    newBtn.Top = iStartTop;
                                    newBtn.Width = iBtnWidth;
                                    newBtn.Height = iBtnHeight;
                                    newBtn.FlatStyle = FlatStyle.Flat;
                                    newBtn.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                                    newBtn.BackColor = Color.LightCyan;
                                    newBtn.TextAlign = ContentAlignment.MiddleLeft;
                                    newBtn.ForeColor = Color.Black;
                                    // Each new button moves down by 35 + 2 pixels, so the button
                                    // at index n (from 0) sits at 110 + n * 37.
                                    iStartTop += newBtn.Height + iBtnLeftPadding;
                                    this.Controls.Add(newBtn);
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Validates FILE_IMPORT against the selected denomination and stops at the first bad line,
        /// logging it in red and showing a message box. Checks run in this order: four fields;
        /// numeric face value within 10,000..5,000,000; face value equal to the selected type;
        /// expiry at least 30 days away; serial rules; code rules. Once every line passes,
        /// KtraTrungLap looks for repeated values. Any exception inside the line loop counts as a
        /// failure and is shown as its message.
        /// </summary>
        private bool CardFileCorrect()
        {
            // Kiem tra du lieu file the
            Utils clsUtils = new Utils();
            // FILE_IMPORT must already be loaded; btnKiemTra only becomes enabled after
            // btnChonFile_Click has read a non-empty file.
            if (FILE_IMPORT.Length == 0)
            {
                MessageBox.Show("Vui lòng chọn file thẻ trước.", MESSAGE.MESSAGE_TITLE_DEFAULT);
                return false;
            }
            else
            {
                try
                {
                    TOTAL_RECORDS = 0;
                    foreach (string line in FILE_IMPORT)
                    {
                        TOTAL_RECORDS += 1;
                        // The line was normalized to single spaces when loaded, so a valid line
                        // splits into exactly four fields: serial, code, expiry date read by
                        // ToDate_yyyyMMdd, and face value.
                        string[] arrData = line.Split(new Char[] { ' ' });
                        string strErrMsg;

                        //Kiem tra du lieu 1 dong
                        if (arrData.Length != 4)
                        {
                            strErrMsg = "File thẻ không đúng định dạng, dòng " + TOTAL_RECORDS.ToString() + " : " + line;
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }
                        //Kiem tra Menh gia the:
                        if (!clsUtils.IsNumeric(arrData[3]))
                        {
                            strErrMsg = "Mệnh giá thẻ chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[3];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }
                        int iFace_value = int.Parse(arrData[3]);
                        // Both ends are inclusive: 10000 and 5000000 pass, 9999 fails.
                        if (iFace_value < 10000 | iFace_value > 5000000)
                        {
                            strErrMsg = "Mệnh giá thẻ chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[3];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }

                        //Kiem tra menh gia the co dung voi danh sach the chon
                        if (iFace_value != int.Parse(currProduct_type.Substring(4)) * 1000)
                        {
                            // Reached when the file's value differs from the selected
                            // denomination, which is the type code from its fifth character on,
                            // times 1000. For type code VINA100, Substring(4) is "100", so only
                            // lines with 100000 pass. A type code whose tail is not a number
                            // throws, and the catch below reports it.
                            strErrMsg = "Mệnh giá thẻ chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[3];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }


                        //Kiem tra Han su dung:
                        DateTime dtHSD = clsUtils.ToDate_yyyyMMdd(arrData[2]);
                        // The expiry is compared with midnight of today plus 30 days. A card
                        // expiring exactly on that date passes; one expiring a day earlier fails.
                        if (dtHSD < DateTime.Now.Date.AddDays(30))
                        {
                            strErrMsg = "Ngày hết hạn thẻ chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[2];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }

                        //Kiem tra Serial:
                        if (!IsOKSerialPINCode(currProduct_type, arrData[0], false))
                        {
                            // The serial is the first field; IsOKSerialPINCode applies the serial
                            // rules when its last argument is false.
                            strErrMsg = "Số Serial chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[0];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }
                        //Kiem tra PIN Code
                        if (!IsOKSerialPINCode(currProduct_type, arrData[1], true))
                        {
                            // The code is the second field, checked with the code rules.
                            strErrMsg = "Mã nạp tiền chưa đúng, dòng " + TOTAL_RECORDS.ToString() + " : " + arrData[1];
                            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                            richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                            MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                            return false;
                        }

                    }

                }
                catch (Exception ex)
                {
                    // Exceptions from parsing, from Substring on short fields or from the helpers
                    // end validation here, without a line number in the log.
                    MessageBox.Show(ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
                    return false;
                }

                //2. Kiem tra SERIAL, PINCODE bi trung lap trong file.
                if (KtraTrungLap())
                {
                    //3. Tra ket qua
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Returns discount_percent of the first product, in dictionary order across all groups and
        /// vendors, whose type_code equals product_type, or "0" when none matches. The two blFind
        /// checks stop the outer loops once a match is found.
        /// </summary>
        private string getDiscountPercent(string product_type)
        {
            string ret = "0";
            bool blFind = false;
            foreach (string key in Config.Dictionary_ProductInfo.Keys)
            {
                if (blFind)
                {
                    break;
                }
                Dictionary<string, object> vendor_dict;
                vendor_dict = (Dictionary<string, object>)Config.Dictionary_ProductInfo[key];
                foreach (string vendor_key in vendor_dict.Keys)
                {
                    if (blFind)
                    {
                        break;
                    }
                    List<ProductInfo> price_list;
                    price_list = (List<ProductInfo>)vendor_dict[vendor_key];
                    foreach (ProductInfo li in price_list)
                    {
                        if (li.type_code.Equals(product_type))
                        {
                            blFind = true;
                            ret = li.discount_percent;
                            break;
                        }
                    }
                }
            }
            return ret;

        }

        /// <summary>
        /// Checks a serial (isCode false) or a code (isCode true) against every configured product
        /// whose type_code equals product_type. The loops do not stop at a match, so every matching
        /// entry must accept the value. Returns false when no product has that type code, while
        /// type codes starting with TEXT skip all checks.
        /// </summary>
        private bool IsOKSerialPINCode(string product_type, string serial_pincode, bool isCode)
        {
            bool blFind = false;
            if (product_type.StartsWith("TEXT")) return true;
            foreach (string key1 in Config.Dictionary_ProductInfo.Keys)
            {
                Dictionary<string, object> vendor_dict;
                vendor_dict = (Dictionary<string, object>)Config.Dictionary_ProductInfo[key1];
                foreach (string vendor_key in vendor_dict.Keys)
                {
                    List<ProductInfo> price_list;
                    price_list = (List<ProductInfo>)vendor_dict[vendor_key];
                    foreach (ProductInfo li in price_list)
                    {
                        if (li.type_code.Equals(product_type))
                        {
                            blFind = true;

                            if (isCode)
                            {
                                //Kiem tra so luong ky tu
                                if (li.vendor_code.Equals("VINA"))
                                {
                                    // For VINA, a code passes if its length equals the configured
                                    // pincode_length or is 14. pincode_length is a string, so it
                                    // is compared with the length as text, such as "12" for a 12
                                    // character code.
                                    if (!li.pincode_length.Equals(serial_pincode.Length.ToString()))
                                    {
                                        if (serial_pincode.Length != 14)
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else if (li.vendor_code.Equals("VTEL"))
                                {
                                    // For VTEL the accepted extra length is 15; other vendors must
                                    // match pincode_length exactly.
                                    if (!li.pincode_length.Equals(serial_pincode.Length.ToString()))
                                    {
                                        if (serial_pincode.Length == 15)
                                        {//OK
                                        }
                                        else return false;
                                    }

                                }
                                else
                                {
                                    if (!li.pincode_length.Equals(serial_pincode.Length.ToString()))
                                    {
                                        return false;
                                    }
                                }
                               
                                //Kiem tra tu chi gom so
                                if (li.group_code.Equals("PHONE"))
                                {
                                    // In the PHONE group a code must be all digits, so a code
                                    // containing a letter fails even when its length is right.
                                    if (!serial_pincode.All(char.IsDigit))
                                    {
                                        return false;
                                    }
                                }


                            }
                            else
                            {
                                //Kiem tra xem co dau thap phan, tro mu 
                                if (serial_pincode.IndexOf(".") >= 0 | serial_pincode.IndexOf("E+") >= 0)
                                {
                                    // A serial containing "." or "E+" fails, which rejects values
                                    // written as a decimal or in exponent form, such as 1.23E+11.
                                    return false;
                                }

                                //Kiem tra so luong ky tu
                                if (!li.serial_length.Equals(serial_pincode.Length.ToString()))
                                {
                                    // When the serial length differs from serial_length, VINA and
                                    // VTEL still accept 14 characters and HTEL accepts 11; any
                                    // other vendor fails. Inside each branch the first half of the
                                    // test is already known to be true, so the length comparison
                                    // decides.
                                    if (li.vendor_code.Equals("VINA"))
                                    {
                                        if (!li.serial_length.Equals(serial_pincode.Length.ToString()) & serial_pincode.Length != 14)
                                        {
                                            return false;
                                        }
                                    }
                                    else if (li.vendor_code.Equals("VTEL")) //Vi Viettel 2 loai the nen phai them dieu kien
                                    {
                                        if (!li.serial_length.Equals(serial_pincode.Length.ToString()) & serial_pincode.Length != 14)
                                        {
                                            return false;
                                        }
                                    }
                                    else if (li.vendor_code.Equals("HTEL")) //Vi serial 12 hoac 11
                                    {
                                        if (!li.serial_length.Equals(serial_pincode.Length.ToString()) & serial_pincode.Length != 11)
                                        {
                                            return false;
                                        }
                                    }
                                    else return false;
                                }

                                // GAME serials: VIGA needs a letter as its second character, GANA
                                // needs all digits, and any other vendor needs a letter first.
                                // Substring needs at least two characters for VIGA and one for the
                                // others, otherwise it throws and CardFileCorrect reports the
                                // exception.
                                if (li.group_code.Equals("GAME"))
                                {
                                    if (li.vendor_code.Equals("VIGA"))
                                    {
                                        //Ky tu thu 2 phai la chu
                                        if (!(serial_pincode.Substring(1, 1).All(char.IsLetter)))
                                        {
                                            return false;
                                        }
                                    }
                                    else if (li.vendor_code.Equals("GANA"))
                                    {
                                        //Phai gom toan so
                                        if (!(serial_pincode.All(char.IsDigit)))
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        //Ky tu dau tien phai la chu
                                        if (!(serial_pincode.Substring(0, 1).All(char.IsLetter)))
                                        {
                                            return false;
                                        }
                                    }
                                }

                                //Kiem tra so Serial Vinaphone:gom toan so hoac toan chu
                                if (li.vendor_code.Equals("VINA"))
                                {
                                    // VINA serials are either all digits with length 12 or 14, or
                                    // start with three letters. A serial shorter than three
                                    // characters that is not all digits makes Substring throw.
                                    if (serial_pincode.All(char.IsDigit))
                                    {
                                        if (!(serial_pincode.Length == 12 || serial_pincode.Length == 14))
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        if (!(serial_pincode.Substring(0, 3).All(char.IsLetter)))
                                        {
                                            return false;
                                        }
                                    }

                                }
                            }
                        }
                    }

                }
            }
            // blFind is set by any matching type code, so reaching here with it true means every
            // matching entry accepted the value.
            if (!blFind) return false;
            return true;
        }
        /// <summary>
        /// Reports the first line whose first or second field already appeared in an earlier line.
        /// The two fields are tracked in separate tables, so a first field equal to another line's
        /// second field does not count as a repeat.
        /// </summary>
        private bool KtraTrungLap()
        {
            Hashtable objHashtableCode = new Hashtable();
            Hashtable objHashtableSerial = new Hashtable();

            string[] arrData;
            string strErrMsg;
            int iLine = 0;
            foreach (string line in FILE_IMPORT)
            {
                iLine += 1;
                arrData = line.Split(new Char[] { ' ' });
                try
                {
                    // Hashtable.Add throws ArgumentException when the key already exists, and that
                    // exception is the repeat signal handled below.
                    objHashtableCode.Add(arrData[0], line);
                    objHashtableSerial.Add(arrData[1], line);
                }
                catch (Exception)
                {
                    // Line numbers count from 1, matching the numbering used by CardFileCorrect.
                    strErrMsg = "Số serial hoặc mã nạp tiền bị trùng lặp, dòng " + iLine.ToString() + "; " + line;
                    richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                    richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                    MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Requires a denomination first, then reads the chosen file in full and normalizes each
        /// line in place. A non-empty file enables Check and View and disables Import, so a newly
        /// loaded file must be checked before it can be imported.
        /// </summary>
        private void btnChonFile_Click(object sender, EventArgs e)
        {
            if (currProduct_type.Length == 0)
            {
                MessageBox.Show("Vui lòng chọn mệnh giá thẻ cần nhập trước !");
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;


                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    FILE_NAME_IMPORT = dlg.FileName;
                    richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    File nhập kho : ");
                    richTextBox1.AppendText(FILE_NAME_IMPORT, Color.Blue);
                    richTextBox1.AppendText("\r\n");
                    //------------
                    TOTAL_RECORDS = 0;
                    // An empty file only shows a message and leaves the buttons as they were.
                    FILE_IMPORT = System.IO.File.ReadAllLines(FILE_NAME_IMPORT);
                    if (FILE_IMPORT.Length == 0)
                    {
                        MessageBox.Show("File vừa chon không có dữ liệu !");
                    }
                    else
                    {
                        // Each line is trimmed, non-breaking spaces and tabs become spaces, and
                        // runs of spaces collapse, so "A\t\tB  C" becomes "A B C".
                        for (int i = 0; i < FILE_IMPORT.Length; i++)
                        {
                            string strTemp = FILE_IMPORT[i].Trim();
                            strTemp = strTemp.Replace('\u00A0', ' ');
                            strTemp = strTemp.Replace('\t', ' ');
                            // Each Replace pass shortens runs of spaces, and the loop repeats
                            // until no double space is left; four spaces take two passes.
                            while (strTemp.IndexOf("  ") >= 0)
                            {
                                strTemp = strTemp.Replace("  ", " ");
                            }
                            FILE_IMPORT[i] = strTemp.Trim();
                        }

                        //------------
                        btnKiemTra.Enabled = true;
                        btnXemFile.Enabled = true;
                        btnNhapKho.Enabled = false;
                    }

                }
            }
        }

        /// <summary>
        /// Runs the full validation. For type codes starting with VTEL with the checkbox ticked, it
        /// also requires all codes to share one five-character prefix. Success enables all four
        /// step buttons, including Import, and logs the line count.
        /// </summary>
        private void btnKiemTra_Click(object sender, EventArgs e)
        {
            if (FILE_NAME_IMPORT.Length == 0)
            {
                MessageBox.Show("Vui lòng chọn file nhập thẻ trước !");
            }
            else
                if (currProduct_type.Length == 0)
                {
                    MessageBox.Show("Vui lòng chọn mệnh giá thẻ cần nhập trước !");
                }
                else
                {
                    // CardFileCorrect has already reported the failure, so nothing more is shown.
                    if (!CardFileCorrect())
                    {
                        return;
                    }

                    if (currProduct_type.StartsWith("VTEL"))
                    {
                        if (this.chkCheckPinCodeVTEL.Checked)
                        {
                            if (!KtraTheVtel())
                            {
                                return;
                            }
                        }
                    }

                    btnXemFile.Enabled = true;
                    btnChonFile.Enabled = true;
                    btnKiemTra.Enabled = true;
                    btnNhapKho.Enabled = true;
                    richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                    richTextBox1.AppendText("Kiểm tra hoàn tất, sẵn sàng nhập kho. File có " + TOTAL_RECORDS.ToString() + " dòng." + "\r\n", Color.Blue);
                }
        }

        /// <summary>
        /// Opens the chosen file in notepad and waits until notepad closes, so the form does not
        /// respond meanwhile. Start failures are logged in red.
        /// </summary>
        private void btnXemFile_Click(object sender, EventArgs e)
        {
            Process proc = null;
            try
            {
                proc = new Process();
                proc.StartInfo.FileName = "notepad";
                proc.StartInfo.Arguments = FILE_NAME_IMPORT;
                proc.Start();
                proc.WaitForExit();
            }
            catch (Exception err)
            {
                richTextBox1.AppendText("Exception Occurred : " + err.Message, Color.Red);
            }
            finally
            {
                if (proc != null) proc.Dispose();
            }
        }

        /// <summary>
        /// Imports every line of FILE_IMPORT as one stock batch after a login check and a Yes/No
        /// confirmation. Each row goes through ImportPrepaid while a wait screen shows progress.
        /// State "0" continues; state "98" closes the wait screen, calls ProcessKickout and stops;
        /// any other state logs the state and message and stops at that row, with earlier rows
        /// already sent. After the last row a single log record is written through ExecuteSQL.
        /// </summary>
        private void btnNhapKho_Click(object sender, EventArgs e)
        {
            ResponseData objResponse;
            BraleMexProcess objTask = new BraleMexProcess();
            string[] arrLine;
            string strSeri, strMaThe, strHanSuDung, strMenhGia, strChietKhau, strGiaNhap, strErrMsg;
            int iTotalLines, iCount;
            Utils clsUtils = new Utils();

            if (!GlobalVariables.ALREADY_LOGIN)
            {
                MessageBox.Show(MESSAGE.MUST_LOGIN);
                return;
            }

            DialogResult rs = MessageBox.Show("Bạn có chắc chắn muốn nhập kho " + FILE_IMPORT.Length.ToString() + " thẻ " + currProduct_type + " từ file " + FILE_NAME_IMPORT + " không?", MESSAGE.MESSAGE_TITLE_DEFAULT, MessageBoxButtons.YesNo);

            if (rs != DialogResult.Yes)
            {
                return;
            }
            // strChietKhau is the discount box text as it stands, so a value edited by the user
            // replaces the configured one.
            strMenhGia = "0";
            strChietKhau = this.txtDiscount_percent.Text;
            iTotalLines = FILE_IMPORT.Count();
            iCount = 0;
            
            // The tracenumber of this sequence call becomes the batch ID passed with every row and
            // stored as imp_id in the log record.
            objResponse = objTask.GetSequence("SEQ_TRANSACTION");
            string strIDStock = objResponse.tracenumber;
            foreach (string line in FILE_IMPORT)
            {
                iCount += 1;
                arrLine = line.Split(new Char[] { ' ' });
                strSeri = arrLine[0];
                strMaThe = arrLine[1];
                strHanSuDung = arrLine[2];
                strMenhGia = arrLine[3];
                strGiaNhap = (int.Parse(strMenhGia) - int.Parse(strMenhGia) * Convert.ToDouble(strChietKhau) / 100).ToString();
                strErrMsg = "Đang nhập kho " + iCount.ToString() + "/" + iTotalLines.ToString() + System.Environment.NewLine;
                strErrMsg += "Serial : " + strSeri;
                clsUtils.ShowWaitScreen(strErrMsg + System.Environment.NewLine);

                // Tien hanh nhap kho the
                objResponse = objTask.ImportPrepaid(currProduct_type, strSeri, strMaThe, strHanSuDung, strMenhGia, strChietKhau, strGiaNhap, strIDStock);

                // The state is tested right after each call, so stopping leaves the remaining rows
                // unsent.
                if (objResponse.state.Equals("98"))
                {
                    clsUtils.CloseWaitScreen();
                    clsUtils.ProcessKickout();
                    return;
                }
                else if (objResponse.state.Equals("0"))
                {
                    strErrMsg = "Nhập kho thành công " + iCount.ToString() + "/" + iTotalLines.ToString() + "; ID = " + objResponse.tracenumber;
                    clsUtils.SetStatusText(strErrMsg);
                }
                else
                {
                    // The wait screen is closed before the message box so the error stays visible.
                    clsUtils.CloseWaitScreen();
                    strErrMsg = "Có lỗi khi nhập kho dòng " + iCount.ToString() + System.Environment.NewLine;
                    strErrMsg += objResponse.state + " - " + objResponse.message;
                    richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
                    richTextBox1.AppendText(strErrMsg + "\r\n", Color.Red);
                    clsUtils.SetStatusText(strErrMsg);
                    MessageBox.Show(strErrMsg, MESSAGE.MESSAGE_TITLE_DEFAULT);
                    return;
                }
                
            }

             //Ghi log
            string strSQL; 
            // Each text value is wrapped in single quotes with embedded quotes doubled. records is
            // iCount, which equals the number of lines after a full pass; the statement is Base64
            // encoded before it is sent.
            strSQL = "Insert into prepaid_log (log_id, username, log_type, log_time, filename, records, ip_addr, card_price, imp_id) values ";
            strSQL += "(seq_transaction.nextval, '" + GlobalVariables.ACCOUNT_INFO.username.Replace("'", "''") + "', 'IMP', sysdate, '" + FILE_NAME_IMPORT.Replace("'", "''") + "', '" + iCount.ToString() + "', '" + (clsUtils.getIPAddress() ?? "").Replace("'", "''") + "', '" + currProduct_type.Replace("'", "''") + "', '" + (strIDStock ?? "").Replace("'", "''") + "')";
            
            objResponse = objTask.ExecuteSQL(clsUtils.base64Encode(strSQL));

            richTextBox1.AppendText("[" + DateTime.Now.ToString("dd/MM HH:mm:ss") + "]    ");
            richTextBox1.AppendText("Nhập kho thành công " + currProduct_type + " = " + iTotalLines.ToString() + " thẻ." + "\r\n", Color.DarkBlue);

            // After a completed import only file selection stays enabled, so a file must be chosen
            // and checked again before another import.
            btnNhapKho.Enabled = false;
            btnKiemTra.Enabled = false;
            btnChonFile.Enabled = true;
            btnXemFile.Enabled = false;
            clsUtils.CloseWaitScreen();
            
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ctrl+Delete clears the log box.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.Delete)
            {
                richTextBox1.Clear();
            }
        }

        /// <summary>
        /// Requires every code (second field) in the file to share the same first five characters,
        /// and stops at the first line whose prefix differs, showing that line. Each code needs at
        /// least five characters for the Substring call.
        /// </summary>
        private bool KtraTheVtel()
        {
            if (FILE_IMPORT.Length == 0)
            {
                MessageBox.Show("Vui lòng chọn file thẻ trước.", MESSAGE.MESSAGE_TITLE_DEFAULT);
                return false;
            }

            string strLoThe = "";
            int iLine = 0;
            foreach (string line in FILE_IMPORT)
            {
                iLine += 1;
                string[] arrData = line.Split(new Char[] { ' ' });
                string strCode = arrData[1].Substring(0, 5);

                // The first line only sets the reference prefix; since any difference returns at
                // once, comparing with the previous line is the same as comparing with the first.
                if (strLoThe.Length != 0)
                {
                    if (!strLoThe.Equals(strCode))
                    {
                        MessageBox.Show("Mã thẻ Viettel chưa chính xác, nếu là 2 lô thẻ khác nhau vui lòng tách làm 2 lần nhập kho.\r\nDòng " + iLine.ToString() + " nội dung : " + line);
                        return false;
                    }
                }
                strLoThe = strCode;
            }
            return true;
        }
    }
}

/*
 * A report screen where the user picks a summary, detail or goods-sales report, a date range and
 * an optional transaction type. btnExecute_Click asks BraleMexProcess for a report URL, loads it
 * into the embedded browser and, if requested, also opens it through the shell. Load sets a
 * default range from yesterday to tomorrow and fills the type list. getTransType maps the list
 * position to a server code, so the item order in LoadTransType and the case order must stay
 * aligned. A response state of "98" hands off to ProcessKickout and "0" means success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BraleMex.Classes;

namespace BraleMex.Forms
{
	/// <summary>
	/// Summary description for frmReport.
	/// </summary>
	public class frmReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioDetail;
		private System.Windows.Forms.RadioButton radioSummary;
		private System.Windows.Forms.CheckBox chkTrans_type;
		private System.Windows.Forms.ComboBox cboTrans_type;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtToDate;
		private System.Windows.Forms.DateTimePicker dtFromDate;
		private System.Windows.Forms.Button btnExecute;
		private WebBrowser webBrowser1;
		private System.Windows.Forms.Label lblVien;
		private System.Windows.Forms.RadioButton radioDetail2;
		/// <summary>
		/// When checked, a successful report URL is also opened through the shell, in addition to
		/// the embedded browser.
		/// </summary>
		private System.Windows.Forms.CheckBox chkFullScreen;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs whichever of the three report radios is checked; if none is, nothing is requested
		/// and the cursor and button are restored at once.
		/// </summary>
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			ResponseData pResponseData;
			Utils pUtils = new Utils();
			BraleMexProcess pBraleMexProcess = new BraleMexProcess();
			/// Loại giao dịch nạp tiền
			string pTrans_type = "";
			// A single Process object, used only by the branch that runs.
			System.Diagnostics.Process proc = new System.Diagnostics.Process();

			/// Kiểm tra có lựa chọn loại giao dịch không
			if (chkTrans_type.Checked)
			{
				// The type filter is sent only when its checkbox is ticked; otherwise an empty
				// string goes to the server.
				pTrans_type = getTransType();
			}

			/// Đổi biểu tượng thành WAIT
			this.Cursor =  System.Windows.Forms.Cursors.WaitCursor;
			/// Cập nhật trạng thái mouse
			this.Update();
			/// Khóa button trong khi lấy báo cáo
			this.btnExecute.Enabled=false;
			/// Bắt đầu lấy báo cáo
			try
			{
				/// Báo cáo dạng tổng hợp
				if (radioSummary.Checked)
				{
					pUtils.ShowWaitScreen();
					// The summary report sends dates as yyyyMMdd, so the time of day is dropped:
					// 05/03/24 14:30 becomes "20240305". The detail reports keep it with
					// yyyyMMddHHmmss, "20240305143000".
					pResponseData = pBraleMexProcess.SummaryReport(dtFromDate.Value.ToString("yyyyMMdd"), 
						dtToDate.Value.ToString("yyyyMMdd"), 
						pTrans_type);
					pUtils.CloseWaitScreen();
					if (pResponseData.state.Equals("98"))
					{
						pUtils.ProcessKickout();
						// Returning here skips the restore steps at the end, so the wait cursor
						// and the disabled button stay as they are.
						return;
					}
					if (pResponseData.state.Equals("0"))
					{
						
						webBrowser1.Navigate(pResponseData.url);

						if (this.chkFullScreen.Checked)
						{
							try
							{
								// With shell execute, the URL is opened by the system's default
								// handler. A failure is ignored because the report is already
								// shown in the embedded browser.
								proc.StartInfo.UseShellExecute = true;
								proc.StartInfo.FileName = pResponseData.url;
								proc.Start();	
							}
							catch(Exception)
							{

							}

						}
					}
					else
					{
						MessageBox.Show("Có lỗi khi thực hiện báo cáo.\r\n"
							+ pResponseData.message);
					}
				}
				else if (radioDetail.Checked)
				{
					pUtils.ShowWaitScreen();
					pResponseData = pBraleMexProcess.DetailReport(dtFromDate.Value.ToString("yyyyMMddHHmmss"), 
						dtToDate.Value.ToString("yyyyMMddHHmmss"),
						pTrans_type);
					pUtils.CloseWaitScreen();
					if (pResponseData.state.Equals("98"))
					{
						pUtils.ProcessKickout();
						return;
					}
					if (pResponseData.state.Equals("0"))
					{
						
						webBrowser1.Navigate(pResponseData.url);

						if (this.chkFullScreen.Checked)
						{
							try
							{
								proc.StartInfo.UseShellExecute = true;
								proc.StartInfo.FileName = pResponseData.url;
								proc.Start();	
							}
							catch(Exception)
							{
							}
							
						}
					}
					else
					{
						MessageBox.Show("Có lỗi khi thực hiện báo cáo.\r\n"
							+ pResponseData.message, MESSAGE.MESSAGE_TITLE_DEFAULT);
					}
				}
				else if (radioDetail2.Checked)
				{
					pUtils.ShowWaitScreen();
					// The goods-sales report takes no transaction type, so the filter checkbox has
					// no effect here.
					pResponseData = pBraleMexProcess.DetailReportGoods(dtFromDate.Value.ToString("yyyyMMddHHmmss"), dtToDate.Value.ToString("yyyyMMddHHmmss"));
					pUtils.CloseWaitScreen();
					if (pResponseData.state.Equals("98"))
					{
						pUtils.ProcessKickout();
						return;
					}
					if (pResponseData.state.Equals("0"))
					{
						
						webBrowser1.Navigate(pResponseData.url);

						if (this.chkFullScreen.Checked)
						{
							try
							{
								proc.StartInfo.UseShellExecute = true;
								proc.StartInfo.FileName = pResponseData.url;
								proc.Start();	
							}
							catch(Exception)
							{

							}

						}
					}
					else
					{
						MessageBox.Show("Có lỗi khi thực hiện báo cáo.\r\n"
							+ pResponseData.message, MESSAGE.MESSAGE_TITLE_DEFAULT);
					}
				}
			}
			catch (Exception ex)
			{
				// An exception may occur between ShowWaitScreen and CloseWaitScreen, so the wait
				// screen is closed again here.
				pUtils.CloseWaitScreen();
				MessageBox.Show("Có lỗi khi thực hiện báo cáo.\r\n"
					+ ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
			}

			/// Trả lại trạng thái ban đầu
			this.Cursor =  System.Windows.Forms.Cursors.Default;
			// Restores the form after success, an error message or a caught exception; only the
			// kickout path skips this.
			this.Update();
			this.btnExecute.Enabled=true;
		}

		private void frmReport_Load(object sender, System.EventArgs e)
		{
			/// Mặc định lấy từ ngày hôm qua đến ngày tiếp theo
			dtFromDate.Value = DateTime.Today.AddDays(-1);
			// DateTime.Today has a zero time, so opening on 10 March gives 9 March 00:00 to 11
			// March 00:00.
			dtToDate.Value = DateTime.Today.AddDays(1);

			LoadTransType();
		}

		private void LoadTransType()
		{

			// The position of each item is the index that getTransType turns into a server code.
			cboTrans_type.Items.Add(@"Mua mã trả trước");
			cboTrans_type.Items.Add(@"Nạp tiền trực tiếp");
			cboTrans_type.Items.Add(@"Thanh toán trả sau");
			cboTrans_type.Items.Add(@"Chuyển khoản đại lý");
			cboTrans_type.Items.Add(@"Nhận tiền từ đại lý khác");
			cboTrans_type.Items.Add(@"Vấn tin tài khoản");
			cboTrans_type.Items.Add(@"Bán Airtime");
			cboTrans_type.Items.Add(@"Nạp tiền từ file Excel");
			cboTrans_type.Items.Add(@"Hoàn tiền giao dịch");
			cboTrans_type.Items.Add(@"Nộp tiền vào tài khoản");
			cboTrans_type.Items.Add(@"Nạp Data 3G/4G/5G");

			// Setting SelectedIndex fires cboTrans_type_SelectedIndexChanged, which ticks the
			// checkbox, so the next line unticks it to start with no filter.
			cboTrans_type.SelectedIndex = 0;
			chkTrans_type.Checked = false;
		}	

		/// <summary>
		/// Maps the list position to the code sent to the server; any other index, such as -1 with
		/// nothing selected, returns "".
		/// </summary>
		private string getTransType()
		{
			string pRetVal = "";

			/// Lấy loại giao dịch nạp tiền
			switch (cboTrans_type.SelectedIndex)
			{
				case 0 :
					pRetVal = "prepaid";
					break;
				case 1 :
					pRetVal = "topup";
					break;
				case 2 :
					pRetVal = "postpaid";
					break;
				case 3 :
					pRetVal = "fundtransfer";
					break;
				case 4 :
					pRetVal = "receivedfund";
					break;
				case 5 :
					pRetVal = "balance";
					break;
				case 6 :
					pRetVal = "simtransfer";
					break;
				case 7 :
					pRetVal = "topupbatch";
					break;
				case 8 :
					pRetVal = "refund";
					break;
				case 9 :
					pRetVal = "recharge";
					break;
				case 10 :
					pRetVal = "topupdata";
					break;
			}

			return pRetVal;
		}

		/// <summary>
		/// Picking any type turns the filter on, so the user doesn't have to tick the box
		/// separately.
		/// </summary>
		private void cboTrans_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			/// Kết check loại giao dịch
			chkTrans_type.Checked = true;
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkFullScreen = new System.Windows.Forms.CheckBox();
			this.radioDetail2 = new System.Windows.Forms.RadioButton();
			this.dtToDate = new System.Windows.Forms.DateTimePicker();
			this.dtFromDate = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cboTrans_type = new System.Windows.Forms.ComboBox();
			this.chkTrans_type = new System.Windows.Forms.CheckBox();
			this.radioDetail = new System.Windows.Forms.RadioButton();
			this.radioSummary = new System.Windows.Forms.RadioButton();
			this.btnExecute = new System.Windows.Forms.Button();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.lblVien = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkFullScreen);
			this.groupBox1.Controls.Add(this.radioDetail2);
			this.groupBox1.Controls.Add(this.dtToDate);
			this.groupBox1.Controls.Add(this.dtFromDate);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cboTrans_type);
			this.groupBox1.Controls.Add(this.chkTrans_type);
			this.groupBox1.Controls.Add(this.radioDetail);
			this.groupBox1.Controls.Add(this.radioSummary);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(3, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(568, 92);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Chọn hình thức báo cáo";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// chkFullScreen
			// 
			this.chkFullScreen.AutoSize = true;
			this.chkFullScreen.Location = new System.Drawing.Point(419, 63);
			this.chkFullScreen.Name = "chkFullScreen";
			this.chkFullScreen.Size = new System.Drawing.Size(142, 20);
			this.chkFullScreen.TabIndex = 9;
			this.chkFullScreen.Text = "Xem trên trình duyệt";
			this.chkFullScreen.UseVisualStyleBackColor = true;
			// 
			// radioDetail2
			// 
			this.radioDetail2.AutoSize = true;
			this.radioDetail2.Location = new System.Drawing.Point(165, 24);
			this.radioDetail2.Name = "radioDetail2";
			this.radioDetail2.Size = new System.Drawing.Size(83, 20);
			this.radioDetail2.TabIndex = 2;
			this.radioDetail2.TabStop = true;
			this.radioDetail2.Text = "Bán hàng";
			this.radioDetail2.UseVisualStyleBackColor = true;
			// 
			// dtToDate
			// 
			this.dtToDate.CustomFormat = "dd/MM/yy HH:mm";
			this.dtToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dtToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtToDate.Location = new System.Drawing.Point(281, 60);
			this.dtToDate.MinDate = new System.DateTime(2013, 1, 1, 0, 0, 0, 0);
			this.dtToDate.Name = "dtToDate";
			this.dtToDate.ShowUpDown = true;
			this.dtToDate.Size = new System.Drawing.Size(135, 22);
			this.dtToDate.TabIndex = 8;
			// 
			// dtFromDate
			// 
			this.dtFromDate.CustomFormat = "dd/MM/yy HH:mm";
			this.dtFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dtFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtFromDate.Location = new System.Drawing.Point(72, 60);
			this.dtFromDate.MinDate = new System.DateTime(2013, 1, 1, 0, 0, 0, 0);
			this.dtFromDate.Name = "dtFromDate";
			this.dtFromDate.ShowUpDown = true;
			this.dtFromDate.Size = new System.Drawing.Size(135, 22);
			this.dtFromDate.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(210, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Đến ngày";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Từ ngày";
			// 
			// cboTrans_type
			// 
			this.cboTrans_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTrans_type.FormattingEnabled = true;
			this.cboTrans_type.Location = new System.Drawing.Point(369, 22);
			this.cboTrans_type.Name = "cboTrans_type";
			this.cboTrans_type.Size = new System.Drawing.Size(166, 24);
			this.cboTrans_type.TabIndex = 4;
			this.cboTrans_type.SelectedIndexChanged += new System.EventHandler(this.cboTrans_type_SelectedIndexChanged);
			// 
			// chkTrans_type
			// 
			this.chkTrans_type.AutoSize = true;
			this.chkTrans_type.Location = new System.Drawing.Point(255, 24);
			this.chkTrans_type.Name = "chkTrans_type";
			this.chkTrans_type.Size = new System.Drawing.Size(111, 20);
			this.chkTrans_type.TabIndex = 3;
			this.chkTrans_type.Text = "Loại giao dịch";
			this.chkTrans_type.UseVisualStyleBackColor = true;
			// 
			// radioDetail
			// 
			this.radioDetail.AutoSize = true;
			this.radioDetail.Location = new System.Drawing.Point(94, 24);
			this.radioDetail.Name = "radioDetail";
			this.radioDetail.Size = new System.Drawing.Size(65, 20);
			this.radioDetail.TabIndex = 1;
			this.radioDetail.TabStop = true;
			this.radioDetail.Text = "Chi tiết";
			this.radioDetail.UseVisualStyleBackColor = true;
			// 
			// radioSummary
			// 
			this.radioSummary.AutoSize = true;
			this.radioSummary.Location = new System.Drawing.Point(9, 22);
			this.radioSummary.Name = "radioSummary";
			this.radioSummary.Size = new System.Drawing.Size(84, 20);
			this.radioSummary.TabIndex = 0;
			this.radioSummary.TabStop = true;
			this.radioSummary.Text = "Tổng hợp";
			this.radioSummary.UseVisualStyleBackColor = true;
			// 
			// btnExecute
			// 
			this.btnExecute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnExecute.Location = new System.Drawing.Point(577, 18);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(104, 87);
			this.btnExecute.TabIndex = 1;
			this.btnExecute.Text = "&Thực hiện";
			this.btnExecute.UseVisualStyleBackColor = true;
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowser1.Location = new System.Drawing.Point(3, 111);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScriptErrorsSuppressed = true;
			this.webBrowser1.Size = new System.Drawing.Size(684, 303);
			this.webBrowser1.TabIndex = 3;
			// 
			// lblVien
			// 
			this.lblVien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblVien.BackColor = System.Drawing.Color.Transparent;
			this.lblVien.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblVien.Location = new System.Drawing.Point(2, 109);
			this.lblVien.Name = "lblVien";
			this.lblVien.Size = new System.Drawing.Size(688, 307);
			this.lblVien.TabIndex = 3;
			// 
			// frmReport
			// 
			this.AcceptButton = this.btnExecute;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 418);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.btnExecute);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblVien);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "frmReport";
			this.Text = "frmReport";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmReport_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * A dialog that registers the user for one of two extra channels, "mobile" or "wap", picked by the
 * public field pRegisterType before the form is shown. On load it relabels the controls for that
 * channel, fetches an address from the server through BraleMexProcess.GetSystemParameter to show
 * as instructions, and sets input limits; the WAP variant hides the second password row. On OK it
 * checks length and digits, asks for the current password again and compares its MD5 to
 * GlobalVariables.CURRENT_PASSWORD, then calls MobileRegister or WAPRegister and closes only when
 * the response state is "0".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Classes.Utilities;

namespace BraleMex.Forms
{
	/// <summary>
	/// Summary description for frmRegisterOtherChannel.
	/// </summary>
	public class frmRegisterOtherChannel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpChannel;
		private System.Windows.Forms.TextBox txtPIN_Secrect;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblPIN_Secrect;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword_Description;
		private System.Windows.Forms.Label lblPIN_Secrect_Description;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Read by both the Load and OK handlers and compared case-sensitively; any value other
		/// than "mobile" or "wap" makes both handlers return without doing anything.
		/// </summary>
		public string pRegisterType = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRegisterOtherChannel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Relabels the dialog for the chosen channel, then builds the instruction text from the
		/// address fetched from the server.
		/// </summary>
		private void frmRegisterOtherChannel_Load(object sender, System.EventArgs e)
		{
			ResponseData pResponseData;
			BraleMexProcess pBraleMexProcess = new BraleMexProcess();
			string pTextDescription = "";
			/// Kiểm tra loại đăng ký là WAP hay MOBILE JAVA
			switch (pRegisterType)
			{
				case "mobile":
					this.Text = "Dang ky giao dich kenh Mobile Java"; 
					grpChannel.Text = "Đăng ký giao dịch trên kênh Mobile Java"; 
					lblPIN_Secrect.Text = "Mã PIN mobile";
					lblPIN_Secrect_Description.Text = "(4 chữ số)";
					lblPassword.Text = "Mật khẩu kênh mobile";
					lblPassword_Description.Text = "(6 chữ số)";
					// If the lookup throws, pTextDescription stays empty and the instruction line
					// shows only its lead-in text with no address.
					try
					{
						/// Lấy địa chỉ để download ứng dụng Java
						pResponseData = pBraleMexProcess.GetSystemParameter("URL_MOBILE_JAVA");
						pTextDescription = pResponseData.ptr_value;
					}
					catch (Exception)
					{
					}
					break;
				case "wap":
					this.Text = "Dang ky giao dich kenh WAP";
					grpChannel.Text = "Đăng ký giao dịch trên kênh WAP";
					lblPIN_Secrect.Text = "Mã bảo mật WAP";
					lblPIN_Secrect_Description.Text = "(4 chữ số)";
					/// Lấy địa chỉ trang WAP
					try
					{
						pResponseData = pBraleMexProcess.GetSystemParameter("URL_WAP_SITE");
						pTextDescription = pResponseData.ptr_value;
					}
					catch (Exception)
					{
					}

					break;
				default :
					// An unknown type returns before MaxLength and the description are set, so the
					// designer's placeholder texts stay on screen.
					return;
			} 

			// Only "mobile" and "wap" reach this point, so the else branch is the WAP case.
			if (this.pRegisterType.Equals("mobile"))
			{
				/// Hiển thị thông điệp hướng dẫn đăng ký
				lblDescription.Text = "Từ điện thoại di động truy cập địa chỉ sau để download : " + pTextDescription;
				/// Đăng ký kênh mobile
				txtPIN_Secrect.MaxLength = 4;
				// These limits match the exact lengths btnOK_Click requires: 4 for the PIN, 6 for
				// the password.
				this.txtPassword.MaxLength = 6;
			}
			else
			{
				/// Hiển thị thông điệp hướng dẫn đăng ký
				lblDescription.Text = "Từ điện thoại di động truy cập địa chỉ sau : " + pTextDescription;
				txtPIN_Secrect.MaxLength = 4;
				// WAP registration sends only the PIN, so the password row is hidden; btnOK_Click
				// still reads txtPassword but never uses it for WAP.
				lblPassword.Visible = false;
				lblPassword_Description.Visible = false;
				txtPassword.Visible = false;
			}

		}

		/// <summary>
		/// Validation runs in a fixed order: the PIN length (per type), then digits, then for
		/// mobile the password length and digits, then confirmation of the current password. Only
		/// after all of these pass is the server called.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string pPIN_Main;
			string pPIN_Sub;
			Utils pUtils = new Utils();
			ResponseData pResponseData;
			BraleMexProcess pBraleMexProcess = new BraleMexProcess();
			/// Lấy số PIN mobile
			pPIN_Main = this.txtPIN_Secrect.Text.Trim();
			/// Lấy mật khẩu kênh mobile
			pPIN_Sub = this.txtPassword.Text.Trim();

			/// Kiểm tra loại đăng ký là WAP hay MOBILE JAVA
			switch (pRegisterType)
			{
				// Length is checked before digits, so "12a4" passes here (4 characters) and is
				// rejected later by IsNumeric.
				case "mobile":
					/// Kiểm tra tính hợp lệ của số PIN mobile
					if (pPIN_Main.Length != 4)
					{
						MessageBox.Show("Vui lòng nhập Số PIN giao dịch trên kênh Mobile", MESSAGE.MESSAGE_TITLE_DEFAULT);
						this.txtPIN_Secrect.Focus();
						return;
					}
					break;
				case "wap":
					/// Kiểm tra độ dài của mã bảo mật WAP
					if (pPIN_Main.Length != 4)
					{
						MessageBox.Show("Vui lòng nhập Mã bảo mật WAP.", MESSAGE.MESSAGE_TITLE_DEFAULT);
						this.txtPIN_Secrect.Focus();
						return;
					}
					break;
				default :
					return;
			}

			// The mobile branch exits early on each failed check; the WAP branch below does the
			// same checks with nested if/else.
			if (this.pRegisterType.Equals("mobile"))
			{
				/// Kiểm tra tính hợp lệ của số PIN mobile
				if (!pUtils.IsNumeric(pPIN_Main))
				{
					MessageBox.Show("Nhập số PIN chưa đúng, vui lòng kiểm tra lại", MESSAGE.MESSAGE_TITLE_DEFAULT);
					this.txtPIN_Secrect.Focus();
					return;
				}

				/// Kiểm tra mật khẩu nhập
				if (pPIN_Sub.Length != 6)
				{
					MessageBox.Show("Vui lòng nhập Mật khẩu giao dịch trên kênh Mobile", MESSAGE.MESSAGE_TITLE_DEFAULT);
					this.txtPassword.Focus();
					return;
				}
				/// Kiểm tra tính hợp lệ của mật khẩu
				else if (!pUtils.IsNumeric(pPIN_Sub))
				{
					MessageBox.Show("Nhập Mật khẩu chưa đúng, vui lòng kiểm tra lại", MESSAGE.MESSAGE_TITLE_DEFAULT);
					this.txtPassword.Focus();
					return;
				}

				/// Yêu cầu người dùng nhập mật khẩu giao dịch hiện tại
				InputBoxResult pInputBoxResult = InputBox.Show("Xác nhận mật khẩu hiện tại", "Xac nhan", "");
				/// Kiểm tra mật khẩu nhập có đúng là mật khẩu hiện tại
				if (!GlobalVariables.CURRENT_PASSWORD.Equals(pUtils.GenerateMD5(pInputBoxResult.Text)))
				{
					MessageBox.Show("Mật khẩu không đúng, vui lòng kiểm tra lại", MESSAGE.MESSAGE_TITLE_DEFAULT);
					return;
				}

				// State "0" means success: the server message alone is shown and the dialog
				// closes. Any other state is shown as "state - message" and the dialog stays open
				// for another try.
				try
				{
					/// Thực hiện đăng ký kênh mobile
					pResponseData = pBraleMexProcess.MobileRegister(pPIN_Main, pPIN_Sub);

					/// Kiểm tra kết quả đăng ký
					if (pResponseData.state.Equals("0"))
					{
						MessageBox.Show(@pResponseData.message, MESSAGE.MESSAGE_TITLE_DEFAULT);
						this.Close();
					}
					else
					{
						MessageBox.Show(pResponseData.state + " - " + pResponseData.message, MESSAGE.MESSAGE_TITLE_DEFAULT);
					}
				}
				catch (Exception ex)
				{
					// The same dialog stays open after an exception, so the user can retry without
					// re-entering values.
					MessageBox.Show("Có lỗi xảy ra trong quá trình đăng ký Mobile Java" + "\r\n" +
						ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				if (!pUtils.IsNumeric(pPIN_Main))
				{
					MessageBox.Show("Nhập mã bảo mật wap chưa đúng, vui lòng kiểm tra lại", MESSAGE.MESSAGE_TITLE_DEFAULT);
					this.txtPIN_Secrect.Focus();
				}
				else
				{
					/// Yêu cầu người dùng nhập mật khẩu giao dịch hiện tại
					InputBoxResult pInputBoxResult = InputBox.Show("Xác nhận mật khẩu hiện tại", "Xac nhan", "");
					/// Kiểm tra mật khẩu nhập có đúng là mật khẩu hiện tại
					if (!GlobalVariables.CURRENT_PASSWORD.Equals(pUtils.GenerateMD5(pInputBoxResult.Text)))
					{
						MessageBox.Show("Mật khẩu không đúng, vui lòng kiểm tra lại", MESSAGE.MESSAGE_TITLE_DEFAULT);
					}
					else
					{
						try
						{
							/// Đăng ký kênh WAP
							pResponseData = pBraleMexProcess.WAPRegister(pPIN_Main);
						
							/// Kiểm tra kết quả đăng ký
							MessageBox.Show(pResponseData.state + " - " + pResponseData.message, MESSAGE.MESSAGE_TITLE_DEFAULT);
							// Unlike the mobile path, the WAP path shows "state - message" for
							// every outcome, success included, before closing on "0".
							if (pResponseData.state.Equals("0"))
							{
								this.Close();
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show("Có lỗi xảy ra trong quá trình đăng ký Wap" + "\r\n" +
								ex.Message, MESSAGE.MESSAGE_TITLE_DEFAULT, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}

			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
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
			this.grpChannel = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtPIN_Secrect = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblPassword_Description = new System.Windows.Forms.Label();
			this.lblPIN_Secrect_Description = new System.Windows.Forms.Label();
			this.lblPIN_Secrect = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.grpChannel.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpChannel
			// 
			this.grpChannel.Controls.Add(this.txtPassword);
			this.grpChannel.Controls.Add(this.txtPIN_Secrect);
			this.grpChannel.Controls.Add(this.lblPassword);
			this.grpChannel.Controls.Add(this.lblDescription);
			this.grpChannel.Controls.Add(this.lblPassword_Description);
			this.grpChannel.Controls.Add(this.lblPIN_Secrect_Description);
			this.grpChannel.Controls.Add(this.lblPIN_Secrect);
			this.grpChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpChannel.Location = new System.Drawing.Point(12, 7);
			this.grpChannel.Name = "grpChannel";
			this.grpChannel.Size = new System.Drawing.Size(436, 220);
			this.grpChannel.TabIndex = 0;
			this.grpChannel.TabStop = false;
			this.grpChannel.Text = "Dang ky kenh giao dich";
			// 
			// txtPassword
			// 
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(188, 76);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(91, 26);
			this.txtPassword.TabIndex = 5;
			// 
			// txtPIN_Secrect
			// 
			this.txtPIN_Secrect.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPIN_Secrect.Location = new System.Drawing.Point(188, 32);
			this.txtPIN_Secrect.Name = "txtPIN_Secrect";
			this.txtPIN_Secrect.Size = new System.Drawing.Size(91, 26);
			this.txtPIN_Secrect.TabIndex = 2;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(17, 79);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(133, 20);
			this.lblPassword.TabIndex = 4;
			this.lblPassword.Text = "Ma bao mat WAP";
			// 
			// lblDescription
			// 
			this.lblDescription.ForeColor = System.Drawing.Color.Blue;
			this.lblDescription.Location = new System.Drawing.Point(17, 138);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(401, 72);
			this.lblDescription.TabIndex = 7;
			this.lblDescription.Text = "Ma bao mat WAP";
			// 
			// lblPassword_Description
			// 
			this.lblPassword_Description.AutoSize = true;
			this.lblPassword_Description.Location = new System.Drawing.Point(285, 79);
			this.lblPassword_Description.Name = "lblPassword_Description";
			this.lblPassword_Description.Size = new System.Drawing.Size(133, 20);
			this.lblPassword_Description.TabIndex = 6;
			this.lblPassword_Description.Text = "Ma bao mat WAP";
			// 
			// lblPIN_Secrect_Description
			// 
			this.lblPIN_Secrect_Description.AutoSize = true;
			this.lblPIN_Secrect_Description.Location = new System.Drawing.Point(285, 35);
			this.lblPIN_Secrect_Description.Name = "lblPIN_Secrect_Description";
			this.lblPIN_Secrect_Description.Size = new System.Drawing.Size(133, 20);
			this.lblPIN_Secrect_Description.TabIndex = 3;
			this.lblPIN_Secrect_Description.Text = "Ma bao mat WAP";
			// 
			// lblPIN_Secrect
			// 
			this.lblPIN_Secrect.AutoSize = true;
			this.lblPIN_Secrect.Location = new System.Drawing.Point(17, 35);
			this.lblPIN_Secrect.Name = "lblPIN_Secrect";
			this.lblPIN_Secrect.Size = new System.Drawing.Size(133, 20);
			this.lblPIN_Secrect.TabIndex = 1;
			this.lblPIN_Secrect.Text = "Ma bao mat WAP";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(355, 234);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(93, 26);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(256, 234);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(93, 26);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmRegisterOtherChannel
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(462, 271);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpChannel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegisterOtherChannel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dang ky cac kenh giao dich";
			this.Load += new System.EventHandler(this.frmRegisterOtherChannel_Load);
			this.grpChannel.ResumeLayout(false);
			this.grpChannel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

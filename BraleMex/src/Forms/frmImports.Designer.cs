namespace BraleMex.Forms
{
    partial class frmImports
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnChonFile = new System.Windows.Forms.Button();
            this.btnKiemTra = new System.Windows.Forms.Button();
            this.btnNhapKho = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDiscount_percent = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.btnXemFile = new System.Windows.Forms.Button();
            this.chkCheckPinCodeVTEL = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Red;
            this.lblTitle.Location = new System.Drawing.Point(130, 106);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(340, 20);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Mua mã thẻ VINA mệnh giá 100,000 VND";
            // 
            // btnChonFile
            // 
            this.btnChonFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChonFile.Location = new System.Drawing.Point(134, 135);
            this.btnChonFile.Name = "btnChonFile";
            this.btnChonFile.Size = new System.Drawing.Size(117, 34);
            this.btnChonFile.TabIndex = 2;
            this.btnChonFile.Text = "1. Chọn File >>";
            this.btnChonFile.UseVisualStyleBackColor = true;
            this.btnChonFile.Click += new System.EventHandler(this.btnChonFile_Click);
            // 
            // btnKiemTra
            // 
            this.btnKiemTra.Enabled = false;
            this.btnKiemTra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnKiemTra.Location = new System.Drawing.Point(253, 135);
            this.btnKiemTra.Name = "btnKiemTra";
            this.btnKiemTra.Size = new System.Drawing.Size(117, 34);
            this.btnKiemTra.TabIndex = 2;
            this.btnKiemTra.Text = "2. Kiểm tra >>";
            this.btnKiemTra.UseVisualStyleBackColor = true;
            this.btnKiemTra.Click += new System.EventHandler(this.btnKiemTra_Click);
            // 
            // btnNhapKho
            // 
            this.btnNhapKho.Enabled = false;
            this.btnNhapKho.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNhapKho.Location = new System.Drawing.Point(371, 135);
            this.btnNhapKho.Name = "btnNhapKho";
            this.btnNhapKho.Size = new System.Drawing.Size(117, 34);
            this.btnNhapKho.TabIndex = 2;
            this.btnNhapKho.Text = "3. Nhập kho";
            this.btnNhapKho.UseVisualStyleBackColor = true;
            this.btnNhapKho.Click += new System.EventHandler(this.btnNhapKho_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(491, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Chiết khấu";
            // 
            // txtDiscount_percent
            // 
            this.txtDiscount_percent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDiscount_percent.Location = new System.Drawing.Point(575, 139);
            this.txtDiscount_percent.Name = "txtDiscount_percent";
            this.txtDiscount_percent.Size = new System.Drawing.Size(86, 26);
            this.txtDiscount_percent.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(662, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 20);
            this.label2.TabIndex = 5;
            this.label2.Text = "%";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.Color.Silver;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(134, 207);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(555, 266);
            this.richTextBox1.TabIndex = 9;
            this.richTextBox1.Text = "";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            // 
            // btnXemFile
            // 
            this.btnXemFile.Enabled = false;
            this.btnXemFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnXemFile.Location = new System.Drawing.Point(134, 171);
            this.btnXemFile.Name = "btnXemFile";
            this.btnXemFile.Size = new System.Drawing.Size(117, 34);
            this.btnXemFile.TabIndex = 2;
            this.btnXemFile.Text = "Xem file";
            this.btnXemFile.UseVisualStyleBackColor = true;
            this.btnXemFile.Click += new System.EventHandler(this.btnXemFile_Click);
            // 
            // chkCheckPinCodeVTEL
            // 
            this.chkCheckPinCodeVTEL.AutoSize = true;
            this.chkCheckPinCodeVTEL.Checked = true;
            this.chkCheckPinCodeVTEL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCheckPinCodeVTEL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCheckPinCodeVTEL.Location = new System.Drawing.Point(275, 178);
            this.chkCheckPinCodeVTEL.Name = "chkCheckPinCodeVTEL";
            this.chkCheckPinCodeVTEL.Size = new System.Drawing.Size(253, 20);
            this.chkCheckPinCodeVTEL.TabIndex = 10;
            this.chkCheckPinCodeVTEL.Text = "Kiểm tra liên tục pincode với thẻ Viettel";
            this.chkCheckPinCodeVTEL.UseVisualStyleBackColor = true;
            // 
            // frmImports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 476);
            this.Controls.Add(this.chkCheckPinCodeVTEL);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDiscount_percent);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnXemFile);
            this.Controls.Add(this.btnNhapKho);
            this.Controls.Add(this.btnKiemTra);
            this.Controls.Add(this.btnChonFile);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmImports";
            this.Text = "frmImports";
            this.Load += new System.EventHandler(this.frmImports_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnChonFile;
        private System.Windows.Forms.Button btnKiemTra;
        private System.Windows.Forms.Button btnNhapKho;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDiscount_percent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button btnXemFile;
        private System.Windows.Forms.CheckBox chkCheckPinCodeVTEL;
    }
}

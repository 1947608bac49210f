using System;
using System.Windows.Forms;
using BraleMex.Classes;

namespace BraleMex.Forms
{
    /// <summary>
    /// Shows one transaction of the history in full. pTrans_type and pResponseData must be set
    /// before the form is shown.
    /// </summary>
    public class frmHistoryDetail : Form
    {
        private System.Windows.Forms.TextBox txtDetail;
        private System.Windows.Forms.Button btnClose;

        public string pTrans_type = "";
        public ResponseData pResponseData;

        public frmHistoryDetail()
        {
            InitializeComponent();
        }

        private void frmHistoryDetail_Load(object sender, EventArgs e)
        {
            Utils utils = new Utils();
            // pResponseData must be set before the form loads. State "0" shows the formatted
            // transaction; any other state shows only its code and message.
            if (pResponseData.state.Equals("0"))
            {
                txtDetail.Text = utils.GetDisplayTransaction(pTrans_type, pResponseData, 0);
            }
            else
            {
                txtDetail.Text = pResponseData.state + " - " + pResponseData.message;
            }
            txtDetail.SelectionStart = 0;
        }

        private void InitializeComponent()
        {
            this.txtDetail = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtDetail
            // 
            this.txtDetail.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDetail.Location = new System.Drawing.Point(8, 8);
            this.txtDetail.Multiline = true;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetail.Size = new System.Drawing.Size(470, 300);
            this.txtDetail.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(385, 316);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(93, 26);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Đóng";
            // 
            // frmHistoryDetail
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(486, 350);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHistoryDetail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chi tiet giao dich";
            this.Load += new System.EventHandler(this.frmHistoryDetail_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Builds a fixed 420×90 tool window filled by one bold, centred label; its Manual start position
 * leaves placement to whoever shows it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraleMex.Forms
{
    /// <summary>
    /// The "please wait" box that Utils.ShowWaitScreen shows over the main window.
    /// </summary>
    public class frmWaiting : Form
    {
        public Label lblTitle;

        public frmWaiting()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Đang xử lý, vui lòng chờ...";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmWaiting
            // 
            this.ClientSize = new System.Drawing.Size(420, 90);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWaiting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Thông báo";
            this.ResumeLayout(false);
        }
    }
}

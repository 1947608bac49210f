using System.Drawing;
using System.Windows.Forms;

namespace BraleMex.Classes.Utilities
{
    /// <summary>
    /// What the user typed in an InputBox; empty when the box was cancelled.
    /// </summary>
    public class InputBoxResult
    {
        public string Text = "";
    }

    /// <summary>
    /// A modal box that asks for one line of text.
    /// </summary>
    public static class InputBox
    {
        public static InputBoxResult Show(string prompt, string title, string defaultResponse)
        {
            InputBoxResult result = new InputBoxResult();
            // Disposing the form also disposes its controls, so the typed text is copied out
            // before the using block ends.
            using (Form form = new Form())
            {
                Label lblPrompt = new Label();
                TextBox txtInput = new TextBox();
                Button btnOK = new Button();
                Button btnCancel = new Button();

                lblPrompt.Text = prompt;
                lblPrompt.SetBounds(9, 12, 360, 20);
                txtInput.Name = "txtInput";
                txtInput.Text = defaultResponse;
                txtInput.SetBounds(12, 36, 356, 20);
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                btnOK.SetBounds(212, 68, 75, 25);
                btnCancel.Text = "Cancel";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.SetBounds(293, 68, 75, 25);

                form.Name = "InputBox";
                form.Text = title;
                form.ClientSize = new Size(380, 104);
                form.Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;

                // Enter acts as OK and Esc as Cancel through AcceptButton and CancelButton. Any
                // result other than OK, including closing the window, leaves Text empty. An OK
                // with empty input therefore looks the same as a cancel.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    result.Text = txtInput.Text;
                }
            }
            return result;
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace BraleMex.Classes
{
    public static class RichTextBoxExtensions
    {
        /// <summary>
        /// Appends text at the end of the box in the given colour, leaving the colour of later
        /// text as it was.
        /// </summary>
        public static void AppendText(this RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }
    }
}

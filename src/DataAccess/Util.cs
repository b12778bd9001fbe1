/*
 * Shows a modal message box with an OK button and either the error icon or the information icon,
 * laid out right to left with an empty caption, and returns the button the user pressed.
 */
using System.Windows.Forms;

namespace DataAccess
{
    public class Util
    {
        public static DialogResult ShowBox(string Text)
        {
            return MessageBox.Show(Text, "", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }
        public static DialogResult ShowInfoBox(string Text)
        {
            return MessageBox.Show(Text, "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }
    }
}

/*
 * Holds four static strings, empty at start, for the key's password and serial and their new
 * values, shared by every caller. TinyError shows the key's error number in a right-to-left error
 * box with Retry and Cancel buttons. It returns true only when the user picks Retry.
 */
using System.Windows.Forms;

namespace RenroVel
{
    public class TinyDongle
    {
        public static string Password = "";
        public static string PasswordNew = "";
        public static string SerialNumber = "";
        public static string SerialNumberNew = "";

        /// <summary>Tells the user the key's error; true to try again.</summary>
        public static bool TinyError(ref int ErrorCode)
        {
            return MessageBox.Show("خطای قفل سخت افزاری: " + ErrorCode, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading) == DialogResult.Retry;
        }
    }
}

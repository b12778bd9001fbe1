/*
 * Holds shared constants: the separator, Farsi error texts shown to the user, the name of the
 * dongle's Windows service that Util.RestartTinyService restarts, and the prefix and separator
 * used in log text.
 */
namespace RenroVel
{
    public class Rule
    {
        public const string SplitChar = "-";
        public const string ErrorSerial = "سریال وارد شده صحیح نیست";
        public const string ErrorVal = "کد تایید وارد شده صحیح نیست";
        public const string Err_TempSerialCodeNotWork = "این سریال هنوز فعال نشده است لطفا بعدا تلاش نمایید";
        public const string DongleService = "SCT";
        public const string iLog = "Activation: ";
        public const string iSeper = " | ";
    }

    /// <summary>Answers of ActivateBySerial that no status number or activation result can equal.</summary>
    public class ErrorCode
    {
        public const string SpendSerial = "#SpendSerial";
        public const string NoUsed = "#NoUsed";
    }
}

/*
 * Reads program settings from HKEY_LOCAL_MACHINE. The static ProgramGroup chooses the group whose
 * Path GetApplicationPath returns. GetDongle joins the stored dongle values with CheckSerial's
 * registration flag for that key. A missing key or value gives an empty result, not null.
 */
using Microsoft.Win32;

namespace RenroVel
{
    /// <summary>
    /// A program group keeps its install folder ("Path") and database names ("DBList") under
    /// software\RenroVel\group; a product key's dongle, if any, under software\TeltevelActivation\key\Dongle.
    /// </summary>
    public class Regedit
    {
        public static string ProgramGroup = "";

        private static RegistryKey GroupKey(string group)
        {
            return Registry.LocalMachine.OpenSubKey(@"software\RenroVel\" + group);
        }
        private static string Value(RegistryKey k, string name)
        {
            // A missing value gives "", so callers never receive null.
            return (k.GetValue(name) ?? "").ToString();
        }

        public static string GetApplicationPath()
        {
            RegistryKey k = GroupKey(ProgramGroup);
            return k == null ? "" : Value(k, "Path");
        }

        public static string[] GetRegistryDBList(string group)
        {
            RegistryKey k = GroupKey(group);
            // DBList must be a multi-string value; a value of any other kind, a missing value or a
            // missing group gives an empty array.
            return (k == null ? null : k.GetValue("DBList") as string[]) ?? new string[0];
        }

        public static Dongle GetDongle(string xKey)
        {
            RegistryKey k = Registry.LocalMachine.OpenSubKey(@"software\TeltevelActivation\" + xKey + @"\Dongle");
            // With no Dongle key, an empty dongle is returned, marked as not in use and not
            // registered.
            if (k == null)
                return new Dongle("", "", 0, false, false, "", "");
            int errorCode = 0;
            // An ErrorCode that is missing or not a number leaves the code at 0.
            int.TryParse(Value(k, "ErrorCode"), out errorCode);
            string serial = Value(k, "Serial");
            // The fourth argument is true just when a Serial value is stored, which marks the
            // dongle as in use.
            return new Dongle(serial, Value(k, "Kind"), errorCode, serial != "", CheckSerial.GetIsRegistered(xKey),
                Value(k, "PI"), Value(k, "PK"));
        }
    }
}

/*
 * Records and checks product activation data for this machine under HKLM\software in a single
 * activation subkey, which holds one child subkey per product key. The Check and Validate methods
 * compute Activation.GetHash over a product's English name joined with a computer or dongle
 * serial, compare it with an activation code, and return the matching entry from Util.Products or
 * null. The Set/Get pairs store the serial, activation code, machine IDs, limits and a registered
 * flag, with most limits passed through Activation.Encrypt and Decrypt. Call SetActivationCode
 * before the other per-product setters, because it clears the product key's existing values.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;

namespace RenroVel
{
    public class CheckSerial
    {
        /// <summary>
        /// Walks every known product and returns the first whose hash of name plus ComputerSerial
        /// equals the code with dashes removed and upper-cased. Both sorts are stable, so products
        /// are visited by Product_ descending, with Level descending breaking ties. Returns null
        /// when nothing matches.
        /// </summary>
        public static ProductInfo CheckLevelByActivationCode(string ActivationCode, string ComputerSerial, string ProductName)
        {
            foreach (var item in Util.Products.OrderByDescending(x => x.Level).OrderByDescending(x=> x.Product_))
            {
                var A = Activation.GetHash(item.EngName + ComputerSerial);
                if (ActivationCode.Replace("-", "").ToUpper() == A)
                {
                    return item;
                }
                else if (ProductName == "AccountingPro" && ActivationCode.Replace("-", "").Substring(0, 14) == A.Substring(0, 14))
                {
                    return item;
                }
            }
            return null;
        }
           /// <summary>
           /// Checks the activation code already stored in the registry against the hash of the
           /// product name and this machine's (or dongle's) serial. Returns null when no product
           /// matches both the dongle mode and the name, or when the stored code does not match.
           /// </summary>
           public static ProductInfo ValidateActivation(Dongle d, string ProductName)
        {
            var s = Util.GetComputerOrDongleSerial(d);
            // Any is tested first so that First below cannot throw on a missing product.
            if (!Util.Products.Any(x => x.UseDongle == d.UseDongle && x.EngName == ProductName))
                return null;
            var p = Util.Products.First(x => x.UseDongle == d.UseDongle && x.EngName == ProductName);
            var a = Activation.GetHash(p.EngName + s);
            // The stored code has its dashes already removed by GetActivationCode, and both sides
            // are upper-cased so letter case does not matter.
            var ac = GetActivationCode(p.EngName, p.Key);
            if (ac.ToUpper() == a.ToUpper())
                return p;
            else if (ProductName == "AccountingPro" && ac.Replace("-", "").Substring(0, 14) == a.Substring(0, 14))
            {
                return p;
            }
            return null;
        }
        /// <summary>
        /// Like CheckLevelByActivationCode, but limited to products with this key and dongle mode,
        /// and the serial comes from the server or the dongle instead of a parameter. ProductKey
        /// and ProductName select candidates; b is not read.
        /// </summary>
        public static ProductInfo CheckLevelFromService(string ActivationCode, Dongle d, string ProductKey, BackupTimer b, string ProductName)
        {
            // An empty code returns null at once, before any serial lookup or Substring call can
            // fail.
            if (ActivationCode == "")
                return null;
            string s = "";
            // Without a dongle the serial comes from the network service's server computer, so a
            // client validates against the server's machine.
            if (!d.UseDongle)
                s = Util.NetService.GetComputerSerialOfServer();
            else
                s = d.DongleSerial;
            foreach (var item in Util.Products.Where(x => x.UseDongle == d.UseDongle && x.Key == ProductKey).OrderByDescending(x => x.Level).OrderByDescending(x=> x.Product_))
            {
                var A = Activation.GetHash(item.EngName + s);
                // Only the text from index 8 onward is compared, upper-cased, so the first eight
                // characters of the code are not checked; a code shorter than 8 characters makes
                // Substring throw.
                if (ActivationCode.Substring(8).ToUpper() == A.ToUpper().Substring(8))
                {
                    return item;
                }
                else if (ProductName == "AccountingPro" && ActivationCode.Replace("-", "").Substring(0, 14) == A.Substring(0, 14))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Writes the serial as value CS, creating the activation subkey first if needed; the
        /// serial is stored exactly as passed, dashes included.
        /// </summary>
        public static void SetComputerSerial(string ComputerSerial)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            p.SetValue("CS", ComputerSerial);
        }
        /// <summary>
        /// Reads CS with its dashes removed; returns "" when the subkey or value is missing or when
        /// any registry access fails.
        /// </summary>
        public static string GetComputerSerial()
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                if (p.OpenSubKey("TeltevelActivation") == null)
                    return "";
                return (p.OpenSubKey("TeltevelActivation").GetValue("CS") ?? "").ToString().Replace("-", "");
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Deletes the hostName value under &lt;productKey&gt;\CpuIDs, creating any missing keys on
        /// the way. cpuid is not used. DeleteValue throws if no value has that name.
        /// </summary>
        public static void RemoveComputerIDs(string cpuid, string hostName, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            var p1 = p.OpenSubKey("TeltevelActivation", true);
            if (p1 == null)
            {
                p.CreateSubKey("TeltevelActivation");
                p1 = p.OpenSubKey("TeltevelActivation", true);
            }
            var p2 = p1.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p1.CreateSubKey(xProductKey);
                p2 = p1.OpenSubKey(xProductKey, true);
            }
            var p3 = p2.OpenSubKey("CpuIDs", true);
            if (p3 == null)
            {
                p2.CreateSubKey("CpuIDs");
                p3 = p2.OpenSubKey("CpuIDs", true);
            }
            p3.DeleteValue(hostName);
        }
        /// <summary>
        /// Records a machine under &lt;productKey&gt;\CpuIDs as a value named by the host name
        /// holding the CPU id. Calling again for the same host overwrites it.
        /// </summary>
        public static void SetComputerIDs(string cpuid, string HostName, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            var p1 = p.OpenSubKey("TeltevelActivation", true);
            if (p1 == null)
            {
                p.CreateSubKey("TeltevelActivation");
                p1 = p.OpenSubKey("TeltevelActivation", true);
            }
            var p2 = p1.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p1.CreateSubKey(xProductKey);
                p2 = p1.OpenSubKey(xProductKey, true);
            }
            var p3 = p2.OpenSubKey("CpuIDs", true);
            if (p3 == null)
            {
                p2.CreateSubKey("CpuIDs");
                p3 = p2.OpenSubKey("CpuIDs", true);
            }
            // A failure to write the value is swallowed, so the caller gets no sign that nothing
            // was stored.
            try
            {
                p3.SetValue(HostName, cpuid);
            }
            catch
            { }
        }
        /// <summary>
        /// Stores the code without dashes under a value named after the product. An existing
        /// product-key subkey is emptied first, so only one code is kept per key.
        /// </summary>
        internal static void SetActivationCode(string ActivationCode, string ProductName, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            else
            {
                // Deleting every value also removes CC, CPC, AM, RL, PL and IR, which is why the
                // other setters must run after this one.
                foreach (var item in p2.GetValueNames())
                    p2.DeleteValue(item);
            }
            try
            {
                p2.SetValue(ProductName, ActivationCode.Replace("-", ""));
            }
            catch
            { }
        }
        /// <summary>
        /// Builds one string per product-key subkey in the form "name code cc key". Empty fields
        /// stay empty, so the string may have adjacent spaces. Returns null if the activation
        /// subkey is missing or any access fails.
        /// </summary>
        public static List<string> GetActivatedProducts()
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                p = p.OpenSubKey("TeltevelActivation");
                if (p == null)
                {
                    return null;
                }
                var l = new List<string>();
                foreach (var item in p.GetSubKeyNames())
                {
                    // Opening for write is not needed to read values, but a failure here is caught
                    // and makes the whole result null.
                    var p2 = p.OpenSubKey(item, true);
                    string pName = "";
                    string ac = "";
                    string cc = "";
                    foreach (var n in p2.GetValueNames())
                    {
                        // A value counts as the activation code when its name matches a product in
                        // Util.Products; if several match, the last one read wins.
                        if (Util.Products.Any(x => x.EngName == n))
                        {
                            pName = n;
                            ac = (p2.GetValue(n) ?? "").ToString();
                        }
                        else if (n.ToUpper() == "CC")
                            cc = p2.GetValue(n).ToString();
                    }
                    l.Add(pName + " " + ac + " " + cc + " " + item);
                }
                return l;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first value whose name starts with ProductName, with dashes removed, or ""
        /// when anything is missing or fails. A null ProductName becomes "", which matches any
        /// value name, including CC or IR.
        /// </summary>
        public static string GetActivationCode(string ProductName, string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                p = p.OpenSubKey("TeltevelActivation");
                if (p == null)
                {
                    return "";
                }
                p = p.OpenSubKey(xProductKey, true);
                if (p == null)
                {
                    return "";
                }
                if (!p.GetValueNames().Any(x => x.StartsWith(ProductName ?? "")))
                {
                    return "";
                }
                var k = p.GetValueNames().First(x => x.StartsWith(ProductName ?? ""));
                var ac = (p.GetValue(k) ?? "").ToString().Replace("-", "");
                return ac;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Encrypts the count with Activation.Encrypt and writes it as value CC under the product
        /// key, creating the keys as needed.
        /// </summary>
        public static void SetComputerCount(string ComputerCount, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            string l = Activation.Encrypt(ComputerCount);
            p2.SetValue("CC", l);
        }
        /// <summary>
        /// Defaults to "1" when the activation subkey or CC value is missing, or on any exception.
        /// The decrypted text is parsed as an int: "5" gives "5", while text that does not parse
        /// gives "0".
        /// </summary>
        public static string GetComputerCount(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return "1";
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    // If creating the missing subkey fails, the catch returns "1"; if it succeeds,
                    // the new key has no CC value, so the result is "1" as well.
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("CC") == null)
                    return "1";
                var l = p3.GetValue("CC").ToString();
                string m = Activation.Decrypt(l);
                int _n = 0;
                int.TryParse(m, out _n);
                return _n.ToString();
            }
            catch
            {
                return "1";
            }
        }
        /// <summary>
        /// Same as SetComputerCount but stores the encrypted count as value CPC.
        /// </summary>
        public static void SetCompanyCount(string CompanyCount, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            string l = Activation.Encrypt(CompanyCount);
            p2.SetValue("CPC", l);
        }
        /// <summary>
        /// Same defaults and parsing as GetComputerCount, read from CPC.
        /// </summary>
        public static string GetCompanyCount(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return "1";
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("CPC") == null)
                    return "1";
                var l = p3.GetValue("CPC").ToString();
                string m = Activation.Decrypt(l);
                int _n = 0;
                int.TryParse(m, out _n);
                return _n.ToString();
            }
            catch
            {
                return "1";
            }
        }
        /// <summary>
        /// Stores the encrypted module string as value AM, without parsing it.
        /// </summary>
        public static void SetActiveModules(string ActiveModules, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            string l = Activation.Encrypt(ActiveModules);
            p2.SetValue("AM", l);
        }
        /// <summary>
        /// Returns "1" when the activation subkey is missing but "" when the AM value is missing or
        /// an exception occurs. Otherwise it returns the decrypted text without parsing it.
        /// </summary>
        public static string GetActiveModules(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return "1";
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("AM") == null)
                    return "";
                var l = p3.GetValue("AM").ToString();
                return Activation.Decrypt(l);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Stores the encrypted record limit as value RL.
        /// </summary>
        public static void SetRecordLimit(string RecordLimit, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            string l = Activation.Encrypt(RecordLimit);
            p2.SetValue("RL", l);
        }
        /// <summary>
        /// Uses the same defaults as GetActiveModules: "1" without the activation subkey, ""
        /// without RL or on error, and otherwise the decrypted text unparsed.
        /// </summary>
        public static string GetRecordLimit(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return "1";
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("RL") == null)
                    return "";
                var l = p3.GetValue("RL").ToString();
                return Activation.Decrypt(l);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Stores the encrypted price limit as value PL.
        /// </summary>
        public static void SetPriceLimit(string PriceLimit, string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            string l = Activation.Encrypt(PriceLimit);
            p2.SetValue("PL", l);
        }
        /// <summary>
        /// Follows the pattern of GetRecordLimit, reading PL.
        /// </summary>
        public static string GetPriceLimit(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return "1";
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("PL") == null)
                    return "";
                var l = p3.GetValue("PL").ToString();
                return Activation.Decrypt(l);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Marks the product key as registered by writing the plain string "True" as value IR,
        /// without encryption.
        /// </summary>
        public static void SetIsRegistered(string xProductKey)
        {
            var p = Registry.LocalMachine.OpenSubKey("software", true);
            if (p.OpenSubKey("TeltevelActivation") == null)
                p.CreateSubKey("TeltevelActivation");
            p = p.OpenSubKey("TeltevelActivation", true);
            var p2 = p.OpenSubKey(xProductKey, true);
            if (p2 == null)
            {
                p.CreateSubKey(xProductKey);
                p2 = p.OpenSubKey(xProductKey, true);
            }
            p2.SetValue("IR", "True");
        }
        /// <summary>
        /// Returns false when anything is missing or fails. bool.TryParse ignores case, so "True"
        /// or "true" gives true, and any other text gives false.
        /// </summary>
        public static bool GetIsRegistered(string xProductKey)
        {
            try
            {
                var p = Registry.LocalMachine.OpenSubKey("software");
                var p2 = p.OpenSubKey("TeltevelActivation");
                if (p2 == null)
                {
                    return false;
                }
                var p3 = p2.OpenSubKey(xProductKey, true);
                if (p3 == null)
                {
                    p2.CreateSubKey(xProductKey);
                    p3 = p2.OpenSubKey(xProductKey);
                }
                if (p3.GetValue("IR") == null)
                    return false;
                bool l = false;
                bool.TryParse(p3.GetValue("IR").ToString(), out l);
                return l;
            }
            catch
            {
                return false;
            }
        }
    }
}

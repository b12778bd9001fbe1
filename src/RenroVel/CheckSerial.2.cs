/*
 * Checks product activation codes against Activation.GetHash of a product's EngName joined with a
 * machine or dongle serial, and keeps activation data under HKLM\SOFTWARE\TeltevelData. That key
 * holds a PCID value and one subkey per product key. Each product-key subkey holds the dashless
 * activation code under the product name, the encrypted values UserCounts, CompanyCounts and
 * PurchasedModules, and a Cpusk subkey that maps host names to cpu ids. ValidateActivation reads
 * the stored code back through GetActivationCode, so it only succeeds after SetActivationCode has
 * stored a code for that product's Key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace RenroVel
{
    public class CheckSerial
    {
        /// <summary>
        /// Tries the products in Util.Products one at a time and returns the first one whose hash
        /// of EngName plus ComputerSerial equals the code with dashes removed and letters
        /// uppercased, or null if none match. Because the first match wins, the iteration order
        /// produced by the sort decides which product is returned when several match.
        /// </summary>
        public static ProductInfo CheckLevelByActivationCode(string ActivationCode, string ComputerSerial, string ProductName)
        {
            foreach (ProductInfo p in Util.Products.OrderByDescending(x => x.Level).OrderByDescending(x => x.Product_))
            {
                // The hash is recomputed for each candidate because the product's EngName is part
                // of the hashed input.
                string h = Activation.GetHash(p.EngName + ComputerSerial);
                if (ActivationCode.Replace("-", "").ToUpper() == h)
                    return p;
                else if (ProductName == "KF" && ActivationCode.Replace("-", "").Substring(0, 14) == h.Substring(0, 14))
                {
                    // For product "KF" only the first 14 dashless characters have to equal the
                    // first 14 characters of the hash; Substring throws if either string is
                    // shorter than 14.
                    return p;
                }
            }
            return null;
        }
        /// <summary>
        /// Reads the code stored under the first product that matches both the dongle mode and
        /// ProductName, rebuilds the expected hash from the current computer or dongle serial, and
        /// returns that product only if the two agree.
        /// </summary>
        public static ProductInfo ValidateActivation(Dongle d, string ProductName)
        {
            string ComputerSerial = Util.GetComputerOrDongleSerial(d);
            // This check keeps the First call below from throwing when no product matches.
            if (!Util.Products.Any(x => x.UseDongle == d.UseDongle && (x.EngName == ProductName)))
                return null;
            ProductInfo p1 = Util.Products.First(x => x.UseDongle == d.UseDongle && (x.EngName == ProductName));
            string h = Activation.GetHash(p1.EngName + ComputerSerial);
            string a = GetActivationCode(p1.EngName, p1.Key);
            // The comparison ignores case, and GetActivationCode already returns the stored code
            // without dashes.
            if (a.ToUpper() == h.ToUpper())
            {
                return p1;
            }
            else if (ProductName == "KF" && a.Replace("-", "").Substring(0, 14) == h.Substring(0, 14))
            {
                return p1;
            }
            else
                return null;
        }
        /// <summary>
        /// Works like CheckLevelByActivationCode, but the candidates are limited to the dongle mode
        /// and ProductKey. The serial comes from the server through Util.NetService when no dongle
        /// is used, and from the dongle otherwise.
        /// </summary>
        public static ProductInfo CheckLevelFromService(String ActivationCode, Dongle d, String ProductKey, BackupTimer b, string ProductName)
        {
            // An empty code is rejected before any Substring call is made on it.
            if (ActivationCode == "")
                return null;
            string ComputerSerial = "";
            if (!d.UseDongle)
                ComputerSerial = Util.NetService.GetComputerSerialOfServer();
            else
                ComputerSerial = d.DongleSerial;
            foreach (ProductInfo p in Util.Products.Where(x => x.UseDongle == d.UseDongle && x.Key == ProductKey).OrderByDescending(x => x.Level).OrderByDescending(x => x.Product_))
            {
                string h = Activation.GetHash(p.EngName + ComputerSerial);
                // Only characters from index 8 onward are compared, so two codes that differ only
                // in their first eight characters give the same result. Dashes are not removed
                // here, so the comparison is by position on the code as passed in.
                if (ActivationCode.Substring(8).ToUpper() == h.ToUpper().Substring(8))
                    return p;
                else if (ProductName == "KF" && ActivationCode.Replace("-", "").Substring(0, 14) == h.Substring(0, 14))
                {
                    return p;
                }
            }
            return null;
        }
        /// <summary>
        /// Stores the serial as the PCID value, creating TeltevelData if it is missing. The key is
        /// reopened writable because the result of CreateSubKey is not kept.
        /// </summary>
        public static void SetComputerSerial(String ComputerSerial)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key.OpenSubKey("TeltevelData") == null)
                key.CreateSubKey("TeltevelData");
            key = key.OpenSubKey("TeltevelData", true);
            key.SetValue("PCID", ComputerSerial);
        }
        /// <summary>
        /// Returns the stored PCID with dashes removed, or "" when the key or value is missing or
        /// any exception occurs.
        /// </summary>
        public static string GetComputerSerial()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                if (key.OpenSubKey("TeltevelData") == null)
                    return "";
                return (key.OpenSubKey("TeltevelData").GetValue("PCID") ?? "").ToString().Replace("-", "");
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Deletes the host-name entry that SetComputerIDs writes under
        /// TeltevelData\&lt;productKey&gt;\Cpusk, first creating each missing level of that path.
        /// </summary>
        public static void RemoveComputerIDs(string cpuid, string hostName, string xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            RegistryKey skey = key.OpenSubKey("TeltevelData", true);
            if (skey == null)
            {
                RegistryKey g = key.CreateSubKey("TeltevelData");
                skey = key.OpenSubKey("TeltevelData");
            }
            RegistryKey pkey = skey.OpenSubKey(xProductKey, true);
            if (pkey == null)
            {
                RegistryKey g = skey.CreateSubKey(xProductKey);
                pkey = skey.OpenSubKey(xProductKey);
            }
            RegistryKey key_6 = pkey.OpenSubKey("Cpusk", true);
            if (key_6 == null)
            {
                RegistryKey g = pkey.CreateSubKey("Cpusk");
                key_6 = pkey.OpenSubKey("Cpusk");
            }
            key_6.DeleteValue(hostName);
        }
        /// <summary>
        /// Records cpuid under the host name in TeltevelData\&lt;productKey&gt;\Cpusk. Each missing
        /// level is created and then reopened writable, and an exception from the final write is
        /// swallowed.
        /// </summary>
        public static void SetComputerIDs(string cpuid, string HostName, string xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            RegistryKey skey = key.OpenSubKey("TeltevelData", true);
            if (skey == null)
            {
                RegistryKey g = key.CreateSubKey("TeltevelData");
                skey = key.OpenSubKey("TeltevelData", true);
            }
            RegistryKey pkey = skey.OpenSubKey(xProductKey, true);
            if (pkey == null)
            {
                skey.CreateSubKey(xProductKey);
                pkey = skey.OpenSubKey(xProductKey, true);
            }
            RegistryKey key_6 = pkey.OpenSubKey("Cpusk", true);
            if (key_6 == null)
            {
                pkey.CreateSubKey("Cpusk");
                key_6 = pkey.OpenSubKey("Cpusk", true);
            }
            try
            {
                key_6.SetValue(HostName, cpuid);
            }
            catch { }
        }
        /// <summary>
        /// Stores the dashless code under ProductName in the product-key subkey, creating
        /// TeltevelData and the subkey when they are missing.
        /// </summary>
        internal static void SetActivationCode(String ActivationCode, String ProductName, String xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key.OpenSubKey("TeltevelData") == null)
                key.CreateSubKey("TeltevelData");
            key = key.OpenSubKey("TeltevelData", true);
            RegistryKey key1 = key.OpenSubKey(xProductKey, true);
            if (key1 == null)
                key1 = key.CreateSubKey(xProductKey);
            else
            {
                // Every value is deleted first, including UserCounts, CompanyCounts and
                // PurchasedModules, so those setters have to run after this one. Subkeys such as
                // Cpusk are not values and remain.
                foreach (string s in key1.GetValueNames())
                    key1.DeleteValue(s);
            }
            try
            {
                key1.SetValue(ProductName, ActivationCode.Replace("-", ""));
            }
            catch { }
        }
        /// <summary>
        /// Builds one "name~value~usercounts~productKey" string per product-key subkey. Returns
        /// null when TeltevelData is missing or any step throws. For example, a subkey P1 holding
        /// the value KF = "ABC" yields "KF~ABC~~P1".
        /// </summary>
        public static List<String> GetActivatedProducts()
        {
            try
            {
                RegistryKey key_ = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                key_ = key_.OpenSubKey("TeltevelData");
                if (key_ == null)
                    return null;
                List<String> l = new List<String>();
                foreach (String xProductKey in key_.GetSubKeyNames())
                {
                    RegistryKey key1_ = key_.OpenSubKey(xProductKey, true);
                    string CPUName = "";
                    string UserCounts = "";
                    string ActiveModules = "";
                    foreach (String pnm in key1_.GetValueNames())
                    {
                        // A value name that equals a product EngName gives both the name and its
                        // stored value; if several value names match, the last one enumerated
                        // wins.
                        if (Util.Products.Any(p => p.EngName == pnm))
                        {
                            CPUName = pnm;
                            ActiveModules = (key1_.GetValue(pnm) ?? "").ToString();
                        }
                        else if (pnm.ToUpper() == "UserCounts")
                            UserCounts = key1_.GetValue(pnm).ToString();
                    }
                    l.Add(CPUName + "~" + ActiveModules + "~" + UserCounts + "~" + xProductKey);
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
        /// when any level is missing or an error occurs. The match is by prefix, so "K" would also
        /// find "KF", and a null ProductName acts like "" and matches any value name.
        /// </summary>
        public static String GetActivationCode(String ProductName, String xProductKey)
        {
            try
            {
                RegistryKey key_ = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                key_ = key_.OpenSubKey("TeltevelData");
                if (key_ == null)
                    return "";
                key_ = key_.OpenSubKey(xProductKey, true);
                if (key_ == null)
                    return "";
                if (!key_.GetValueNames().Any(x => x.StartsWith(ProductName ?? "")))
                    return "";
                String CPUNAME = key_.GetValueNames().First(x => x.StartsWith(ProductName ?? ""));
                return (key_.GetValue(CPUNAME) ?? "").ToString().Replace("-", "");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Stores the count encrypted by Activation.Encrypt as UserCounts, creating the keys it
        /// needs; GetComputerCount reverses this.
        /// </summary>
        public static void SetComputerCount(String ComputerCount, string xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key.OpenSubKey("TeltevelData") == null)
                key.CreateSubKey("TeltevelData");
            key = key.OpenSubKey("TeltevelData", true);
            RegistryKey key1 = key.OpenSubKey(xProductKey, true);
            if (key1 == null)
                key1 = key.CreateSubKey(xProductKey);
            string CryptedCount = Activation.Encrypt(ComputerCount);
            key1.SetValue("UserCounts", CryptedCount);
        }

        /// <summary>
        /// Returns "0" when any key or the UserCounts value is missing or any step throws.
        /// Otherwise it decrypts the stored value and parses it as an integer.
        /// </summary>
        public static String GetComputerCount(string xProductKey)
        {
            try
            {
                RegistryKey key_ = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey key_1 = key_.OpenSubKey("TeltevelData");
                if (key_1 == null)
                    return "0";
                RegistryKey key1_2 = key_1.OpenSubKey(xProductKey, true);
                if (key1_2 == null)
                {
                    key1_2 = key_1.CreateSubKey(xProductKey);
                }
                if (key1_2.GetValue("UserCounts") == null)
                    return "0";
                String CryptedCount = key1_2.GetValue("UserCounts").ToString();
                String DecCount = Activation.Decrypt(CryptedCount);
                int c;
                // TryParse leaves c at 0 on failure, so a decrypted "12" returns "12", "007"
                // returns "7" and "x" returns "0".
                Int32.TryParse(DecCount, out c);
                return c.ToString();
            }
            catch
            {
                return "0";
            }
        }
        /// <summary>
        /// Does the same as SetComputerCount but under the value name CompanyCounts.
        /// </summary>
        public static void SetCompanyCount(String CompanyCount, string xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key.OpenSubKey("TeltevelData") == null)
                key.CreateSubKey("TeltevelData");
            key = key.OpenSubKey("TeltevelData", true);
            RegistryKey key1 = key.OpenSubKey(xProductKey, true);
            if (key1 == null)
                key1 = key.CreateSubKey(xProductKey);
            string CryptedCount = Activation.Encrypt(CompanyCount);
            key1.SetValue("CompanyCounts", CryptedCount);
        }

        /// <summary>
        /// Mirrors GetComputerCount for CompanyCounts, with the same "0" fallbacks and integer
        /// normalisation.
        /// </summary>
        public static String GetCompanyCount(string xProductKey)
        {
            try
            {
                RegistryKey key_ = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey key_1 = key_.OpenSubKey("TeltevelData");
                if (key_1 == null)
                    return "0";
                RegistryKey key1_2 = key_1.OpenSubKey(xProductKey, true);
                if (key1_2 == null)
                {
                    key1_2 = key_1.CreateSubKey(xProductKey);
                }
                if (key1_2.GetValue("CompanyCounts") == null)
                    return "0";
                String CryptedCount = key1_2.GetValue("CompanyCounts").ToString();
                String DecCount = Activation.Decrypt(CryptedCount);
                int c;
                Int32.TryParse(DecCount, out c);
                return c.ToString();
            }
            catch
            {
                return "0";
            }
        }
        /// <summary>
        /// Stores the modules string encrypted by Activation.Encrypt as PurchasedModules.
        /// </summary>
        public static void SetActiveModules(String ActiveModules, string xProductKey)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key.OpenSubKey("TeltevelData") == null)
                key.CreateSubKey("TeltevelData");
            key = key.OpenSubKey("TeltevelData", true);
            RegistryKey key1 = key.OpenSubKey(xProductKey, true);
            if (key1 == null)
                key1 = key.CreateSubKey(xProductKey);
            string CryptedModules = Activation.Encrypt(ActiveModules);
            key1.SetValue("PurchasedModules", CryptedModules);
        }
        /// <summary>
        /// Returns the decrypted PurchasedModules string without parsing it. A missing TeltevelData
        /// key returns "0", while a missing value or any exception returns "".
        /// </summary>
        public static String GetActiveModules(string xProductKey)
        {
            try
            {
                RegistryKey key_ = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey key_1 = key_.OpenSubKey("TeltevelData");
                if (key_1 == null)
                    return "0";
                RegistryKey key1_2 = key_1.OpenSubKey(xProductKey, true);
                if (key1_2 == null)
                {
                    key1_2 = key_1.CreateSubKey(xProductKey);
                }
                if (key1_2.GetValue("PurchasedModules") == null)
                    return "";
                String ActiveModules = key1_2.GetValue("PurchasedModules").ToString();
                return Activation.Decrypt(ActiveModules);
            }
            catch
            {
                return "";
            }
        }
    }
}

/*
 * Reads and writes licence state for the program under the registry key
 * HKLM\SYSTEM\CurrentControlSet\Control\ConditionerV5, and matches activation codes against hashes
 * of a product's EngName joined to a computer or dongle serial. The ConditionerV5 key holds the
 * machine serial in the value "Active", plus one subkey per product key. Each product-key subkey
 * holds the activation code under the product's name, the encrypted ComputerCount, CompanyCount
 * and ActiveModules values, and a Computers subkey that maps host names to CPU ids. The check
 * methods pick a product from Util.Products, and ValidateActivation rereads the stored code
 * through GetActivationCode.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using InterfaceParsGuidLib;
using System;
using System.Linq;
namespace RenroVel
{
    public class CheckSerial
    {

        public CheckSerial()
        {
           
        }
        /// <summary>
        /// Returns the first product whose hash of EngName plus ComputerSerial equals the code with
        /// dashes removed and upper-cased, or null if none match. The second OrderByDescending
        /// becomes the primary sort, and LINQ ordering is stable, so products are tried by Product_
        /// descending, then Level descending. For "NonDongle", a match on only the first 14
        /// characters is enough; a code shorter than 14 characters after removing dashes makes
        /// Substring throw.
        /// </summary>
        public static ProductInfo CheckLevelByActivationCode(string ActivationCode, string ComputerSerial, string ProductName)
        {


            foreach (var item in Util.Products.OrderByDescending(x => x.Level).OrderByDescending(x => x.Product_ ))
            {
                string s = Activation.GetHash(item.EngName + ComputerSerial);

                if (ActivationCode.Replace("-", "").ToUpper() == s){
                    return item;
                }
                else if (ProductName=="NonDongle" && ActivationCode.Replace("-","").Substring(0,14)==s.Substring(0,14))
                {
                    return item;
                }

            }
                return null;
        }
        /// <summary>
        /// Finds the product matching the dongle mode and ProductName, then compares the code
        /// stored in the registry for that product's Key with the freshly computed hash. Comparison
        /// is case-insensitive here, and the "NonDongle" rule again accepts a 14-character prefix
        /// match.
        /// </summary>
        public static ProductInfo ValidateActivation(Dongle d,string ProductName)
        {
            string ComputerSerial = Util.GetComputerOrDongleSerial(d);
            // A missing product returns null before First is called, so First cannot throw here.
            if (!Util.Products.Any(x => x.UseDongle == d.UseDongle && x.EngName == ProductName)) return null;
            ProductInfo pf = Util.Products.First(x => x.UseDongle == d.UseDongle && x.EngName == ProductName);

            string s = Activation.GetHash(pf.EngName + ComputerSerial);

            string t = GetActivationCode(pf.EngName, pf.Key);
            if (t.ToUpper() == s.ToUpper()) return pf;
            else if (ProductName == "NonDongle" && t.Replace("-", "").Substring(0, 14) == s.Substring(0, 14))
            {
                return pf;
            }
            else return null;
        }
        /// <summary>
        /// Validates a code against a server's serial, or against the dongle serial when a dongle
        /// is used, trying only products with this dongle mode and ProductKey.
        /// </summary>
        public static ProductInfo CheckLevelFromService(string ActivationCode, Dongle d,string ProductKey,BackupTimer b,string ProductName)
        {

            // Only the empty string is rejected; a null ActivationCode would fail later at
            // Substring.
            if (ActivationCode == "") return null;
            string ComputerSerial = "";
            if(!d.UseDongle)
                ComputerSerial = Util.NetService.GetComputerSerialOfServer();
            else
            {
                ComputerSerial = d.DongleSerial;
            }
            foreach (var item in Util.Products.Where(x=>x.UseDongle ==d.UseDongle && x.Key == ProductKey).OrderByDescending(x => x.Level).OrderByDescending(x => x.Product_))
            {
                string s = Activation.GetHash(item.EngName + ComputerSerial);

                // The first 8 characters are ignored, so codes differing only there still match; a
                // code shorter than 8 characters throws.
                if (ActivationCode.Substring(8).ToUpper() == s.ToUpper().Substring(8))
                {
                    return item;
                }
                else if (ProductName == "NonDongle" && ActivationCode.Replace("-", "").Substring(0, 14) == s.Substring(0, 14))
                {
                    return item;
                }
            }


            return null;
        }
        /// <summary>
        /// Stores the serial as given, dashes included; GetComputerSerial strips them on read.
        /// Needs write access to HKLM, and any failure reaches the caller.
        /// </summary>
        public static void SetComputerSerial(string ComputerSerial)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            if (regKey.OpenSubKey("ConditionerV5") == null)
                regKey.CreateSubKey("ConditionerV5");

            regKey = regKey.OpenSubKey("ConditionerV5", true);
            regKey.SetValue(@"Active", ComputerSerial);

        }
        /// <summary>
        /// Returns "" when the key or value is missing or on any exception, so callers cannot tell
        /// "not set" from "unreadable".
        /// </summary>
        public static string GetComputerSerial()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");

                if (regKey.OpenSubKey("ConditionerV5") == null)
                    return "";

                return (regKey.OpenSubKey("ConditionerV5").GetValue(@"Active") ?? "").ToString().Replace("-","");
            }
            catch { return ""; }
        }
        /// <summary>
        /// Builds the ConditionerV5\xProductKey\Computers path if absent, then deletes the host's
        /// entry. RegistryKey.DeleteValue(string) throws when the value does not exist, and nothing
        /// here catches it.
        /// </summary>
        public static void RemoveComputerIDs(string cpuid, string hostName, string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);
            RegistryKey regKey2 = regKey.OpenSubKey("ConditionerV5", true);
            if (regKey2 == null)
            {
                regKey.CreateSubKey("ConditionerV5");
                regKey2 = regKey.OpenSubKey("ConditionerV5", true);
             }
           
            RegistryKey regKey3 = regKey2.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey2.CreateSubKey(xProductKey);
                regKey3 = regKey2.OpenSubKey(xProductKey, true);
            }

            RegistryKey regKey4 = regKey3.OpenSubKey("Computers", true);

            if (regKey4 == null)
            {
                regKey3.CreateSubKey("Computers");
                regKey4 = regKey3.OpenSubKey("Computers", true);
            }

                regKey4.DeleteValue(hostName);
                return ;
        }
        /// <summary>
        /// Records HostName -&gt; cpuid under the product's Computers subkey, creating each missing
        /// level first. A failure in SetValue is swallowed, but failures while opening keys are
        /// not.
        /// </summary>
        public static void SetComputerIDs(string cpuid, string HostName,string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            RegistryKey regKey2 = regKey.OpenSubKey("ConditionerV5", true);
            if (regKey2 == null)
            {
                regKey.CreateSubKey("ConditionerV5");

                regKey2 = regKey.OpenSubKey("ConditionerV5", true);
            }

            RegistryKey regKey3 = regKey2.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey2.CreateSubKey(xProductKey);
                regKey3 = regKey2.OpenSubKey(xProductKey, true);
            }

            RegistryKey regKey4 = regKey3.OpenSubKey("Computers", true);

            if (regKey4 == null)
            {
                regKey3.CreateSubKey("Computers");

                regKey4 = regKey3.OpenSubKey("Computers", true);
            }
            try
            {
                regKey4.SetValue(HostName, cpuid);
            }
            catch { }
           

        }

        /// <summary>
        /// Every existing value in the product-key subkey is deleted before the code is written.
        /// That includes ComputerCount, CompanyCount and ActiveModules, so those setters must run
        /// after this one to keep their values.
        /// </summary>
        internal static void SetActivationCode(string ActivationCode,string ProductName, string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            if (regKey.OpenSubKey("ConditionerV5") == null)
                regKey.CreateSubKey("ConditionerV5");

            regKey = regKey.OpenSubKey("ConditionerV5", true);
          

            RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey.CreateSubKey(xProductKey);
                regKey3 = regKey.OpenSubKey(xProductKey,true);
            }
            else
            {
                string[] Values = regKey3.GetValueNames();
                foreach (string s in Values)
                    regKey3.DeleteValue(s);
            }

            
            try
            {
                // The code is stored without dashes under the product name, which is the entry
                // GetActivationCode later finds by prefix.
                regKey3.SetValue(ProductName, ActivationCode.Replace("-", ""));
            }
            catch { }
        }
        /// <summary>
        /// Builds one "name|value|ComputerCount|subkey" string per subkey of ConditionerV5. Name is
        /// a value name that equals some product's EngName, and value is that value's data. Returns
        /// null if the key is missing or on any error.
        /// </summary>
        public static List<string> GetActivatedProducts()
        {
            try
            {
                
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");
                regKey = regKey.OpenSubKey("ConditionerV5");
                if (regKey == null) return null;
                List<string> l = new List<string>();
                foreach (string value in regKey.GetSubKeyNames())
                {
                    // Opened writable, so a caller without write access ends up in the catch and
                    // gets null.
                    RegistryKey regKey3 = regKey.OpenSubKey(value, true);
                    string ActivationCode = "";
                    string ComputerCount = "";
                    string CompanyCount = "";
                    foreach (var item in regKey3.GetValueNames())
                    {

                        if (Util.Products.Any(x => x.EngName == item))
                        {
                            // If several value names match products, the last one enumerated wins.
                            ActivationCode = item;
                            CompanyCount = (regKey3.GetValue(item) ?? "").ToString();
                        }
                        else if (item.ToUpper() ==  "COMPUTERCOUNT")
                            ComputerCount = regKey3.GetValue(item).ToString();
                    }
                    // Fields left empty stay "", e.g. "||X|KeyA" for a subkey holding only
                    // ComputerCount "X".
                    l.Add(ActivationCode + "|" + CompanyCount + "|" + ComputerCount+"|"+value);
                }
                return l;

            }
            catch { return null; }
        }
        /// <summary>
        /// Returns the data of the first value whose name starts with ProductName, without dashes.
        /// A null ProductName becomes "", which matches any name. Returns "" when a key or match is
        /// missing, or on error.
        /// </summary>
        public static string GetActivationCode(string ProductName, string xProductKey)
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");
                regKey = regKey.OpenSubKey("ConditionerV5");

                if (regKey == null)
                    return "";

                regKey = regKey.OpenSubKey(xProductKey, true);

                if (regKey == null)
                    return "";

             
                if (!regKey.GetValueNames().Any(x=>x.StartsWith(ProductName??"")))
                    return "";
                string key = regKey.GetValueNames().First(x => x.StartsWith(ProductName ?? ""));


                return (regKey.GetValue(key) ?? "").ToString().Replace("-","");

            }
            catch { return ""; }
        }
        /// <summary>
        /// Encrypts the count with Activation.Encrypt and writes it as ComputerCount, creating
        /// ConditionerV5 and the product-key subkey as needed.
        /// </summary>
        public static void SetComputerCount(string ComputerCount,string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            if (regKey.OpenSubKey("ConditionerV5") == null)
            {
                RegistryKey k = regKey.CreateSubKey("ConditionerV5");

            }

            regKey = regKey.OpenSubKey("ConditionerV5", true);


            RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey.CreateSubKey(xProductKey);

                regKey3 = regKey.OpenSubKey(xProductKey, true);
            }

            string encryptedkey =Activation.Encrypt(ComputerCount);

            regKey3.SetValue("ComputerCount", encryptedkey);

        }
      
        /// <summary>
        /// Decrypts ComputerCount and reparses it. A missing key or value, non-numeric text, or any
        /// exception, such as missing permissions, yields "0". For example, decrypted "12" returns
        /// "12", and "abc" returns "0".
        /// </summary>
        public static string GetComputerCount(string xProductKey)
        {
            try
            {
              
                
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");
                regKey = regKey.OpenSubKey("ConditionerV5");

                if (regKey == null)
                    return "0";

                RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);

                if (regKey3 == null)
                {
                    regKey.CreateSubKey(xProductKey);

                    regKey3 = regKey.OpenSubKey(xProductKey);

                }
                if (regKey3.GetValue("ComputerCount") == null)
                    return "0";
                string encrypteds = regKey3.GetValue("ComputerCount").ToString();
                string decrypteds = Activation.Decrypt(encrypteds);
                int chisused = 0;
                // TryParse leaves 0 on failure, so the result is always a valid integer string.
                int.TryParse(decrypteds, out chisused);
                return chisused.ToString();
               
            }
            catch
            {return "0"; }
        }

        /// <summary>
        /// Same layout as SetComputerCount, but writes the encrypted value CompanyCount.
        /// </summary>
        public static void SetCompanyCount(string CompanyCount, string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            if (regKey.OpenSubKey("ConditionerV5") == null)
            {
                RegistryKey k = regKey.CreateSubKey("ConditionerV5");

            }

            regKey = regKey.OpenSubKey("ConditionerV5", true);


            RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey.CreateSubKey(xProductKey);

                regKey3 = regKey.OpenSubKey(xProductKey, true);
            }

            string encryptedkey = Activation.Encrypt(CompanyCount);

            regKey3.SetValue("CompanyCount", encryptedkey);

        }


            /// <summary>
            /// Mirrors GetComputerCount for CompanyCount: a decrypted text that is not an integer,
            /// or any failure, gives "0".
            /// </summary>
            public static string GetCompanyCount(string xProductKey)
        {
            try
            {
             

                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");
                    regKey = regKey.OpenSubKey("ConditionerV5");

                if (regKey == null)
                    return "0";

                RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);

                if (regKey3 == null)
                {
                    regKey.CreateSubKey(xProductKey);

                    regKey3 = regKey.OpenSubKey(xProductKey);

                }
                if (regKey3.GetValue("CompanyCount") == null)
                    return "0";
                string encrypteds = regKey3.GetValue("CompanyCount").ToString();
                string decrypteds = Activation.Decrypt(encrypteds);
                int chisused = 0;
                int.TryParse(decrypteds, out chisused);
                return chisused.ToString();
               
            }
            catch
            {return "0"; }
        }
        /// <summary>
        /// Stores the module list encrypted as ActiveModules in the product-key subkey; the text is
        /// kept as given, with no parsing.
        /// </summary>
        public static void SetActiveModules(string ActiveModules,string xProductKey)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control", true);

            if (regKey.OpenSubKey("ConditionerV5") == null)
            {
                RegistryKey k = regKey.CreateSubKey("ConditionerV5");

            }

            regKey = regKey.OpenSubKey("ConditionerV5", true);


            RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);
            if (regKey3 == null)
            {
                regKey.CreateSubKey(xProductKey);

                regKey3 = regKey.OpenSubKey(xProductKey, true);
            }

            string encryptedkey = Activation.Encrypt(ActiveModules);

            regKey3.SetValue("ActiveModules", encryptedkey);
        }
        /// <summary>
        /// Returns the decrypted text without parsing. A missing ConditionerV5 key returns "0",
        /// while a missing value or an exception returns "", so callers see two different "nothing"
        /// results.
        /// </summary>
        public static string GetActiveModules(string xProductKey)
        {
            try
            {
              

                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");
                    regKey = regKey.OpenSubKey("ConditionerV5");

                if (regKey == null)
                    return "0";

                RegistryKey regKey3 = regKey.OpenSubKey(xProductKey, true);

                if (regKey3 == null)
                {
                    regKey.CreateSubKey(xProductKey);

                    regKey3 = regKey.OpenSubKey(xProductKey);

                }
                if (regKey3.GetValue("ActiveModules") == null)
                    return "";
                string encrypteds = regKey3.GetValue("ActiveModules").ToString();

                return  Activation.Decrypt(encrypteds);
               
               
            }
            catch
            {return ""; }
        }
    }
}

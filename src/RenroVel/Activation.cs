/*
 * Hashes and encrypts text and gives this machine's serial and the configured visitor code.
 * GetHash keeps the first half of an MD5 digest as hex. GetComputerSerial reuses the serial stored
 * through CheckSerial or makes one from that hash of the machine name. Encrypt and Decrypt share
 * one TripleDES setup whose key is the MD5 of fixed text.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace RenroVel
{
    public class Activation
    {
        /// <summary>16 upper-case hex characters: the first 8 bytes of the MD5 of the text.</summary>
        public static string GetHash(string Text)
        {
            // Only 8 of the 16 digest bytes are kept, each written as two hex digits, so bytes
            // 0x1F and 0xA0 start the result with "1FA0".
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(Text)).Take(8).Select(b => b.ToString("X2")));
        }

        /// <summary>One upper-case hex character: the low half of the byte.</summary>
        public static string GetHexString(byte HashByte)
        {
            // Only the low four bits are kept: 0xAB % 16 = 11 gives "B".
            return (HashByte % 16).ToString("X");
        }

        /// <summary>
        /// Each call builds a new TripleDES with the same key and IV, so text from Encrypt decrypts
        /// with Decrypt; the caller must dispose it.
        /// </summary>
        private static SymmetricAlgorithm Cipher()
        {
            TripleDES des = TripleDES.Create();
            using (MD5 md5 = MD5.Create())
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes("TeltevelActivation"));
            des.IV = new byte[8];
            return des;
        }

        public static string Encrypt(string Text)
        {
            using (SymmetricAlgorithm des = Cipher())
            {
                byte[] b = Encoding.UTF8.GetBytes(Text);
                // The result is the Base64 of the cipher bytes, padded by the algorithm's default
                // mode to whole 8-byte blocks.
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }

        public static string Decrypt(string Text)
        {
            using (SymmetricAlgorithm des = Cipher())
            {
                // Text that is not valid Base64 throws FormatException here, and cipher bytes that
                // do not decrypt with this key fail in TransformFinalBlock.
                byte[] b = Convert.FromBase64String(Text);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }

        /// <summary>
        /// This machine's 8-character serial: made once from the machine's name and kept in the registry.
        /// </summary>
        public static string GetComputerSerial()
        {
            string s = CheckSerial.GetComputerSerial();
            // Only a stored value of exactly 8 characters is reused; anything else is remade from
            // the machine name.
            if (s.Length == 8)
                return s;
            s = GetHash(Environment.MachineName).Substring(0, 8);
            // A failure to store is ignored: the serial is still returned, and since it is a hash
            // of the name, the next call makes the same value again.
            try
            {
                CheckSerial.SetComputerSerial(s);
            }
            catch (Exception) { }
            return s;
        }

        public static string GetVisitorCode()
        {
            // A missing VisitorCode setting gives "" rather than null.
            return ConfigurationManager.AppSettings["VisitorCode"] ?? "";
        }
    }
}

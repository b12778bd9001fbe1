/*
 * Holds the state of a hardware dongle and turns the dongle's data partition into RSA-encrypted
 * blocks. An instance is built empty, from separate values, or from an eight-element string array.
 * Both ReadDongle overloads take the same path for the two Tiny interop types: a version gate,
 * initialization, a login with the stored password and then the alternate one, then reading up to
 * 149 bytes, splitting them into 100-byte blocks, encrypting each block with the caller's public
 * key, and recording the client serial in CL. They share the static TinyDongle.Password, which
 * each successful login overwrites, and they report the outcome as an integer code.
 */
using System;
using System.Linq;
using AxTINYLib;
using TINYLib;
using System.Security.Cryptography;
using System.Collections;
using App.Resources;


namespace RenroVel
{
    /// <summary>
    /// Dongle class
    /// </summary>
    public class Dongle
    {
        /// <summary>
        /// داده های رمزنگاری شده
        /// </summary>           
        public System.Collections.ArrayList EncryptedData;
        /// <summary>
        /// سریال دانگل
        /// </summary>        
        public string DongleSerial;
        /// <summary>
        /// نوع دانگل
        /// </summary>        
        public string DongleKind;
        /// <summary>
        /// کد  خطا
        /// </summary>       
        public int ErrorCode;
        /// <summary>
        /// استفاده شود یا خیر
        /// </summary>       
        public bool UseDongle;
        /// <summary>
        /// كد فعال سازی
        /// </summary>       
        public string PI;
        /// <summary>
        /// وضعیت فعال سازی
        /// </summary>        
        public bool IsActivated;
        /// <summary>
        /// اعتبار مجوز موجود در دانگل
        /// </summary>        
        public bool IsValid;
        /// <summary>
        /// کد عمومی
        /// </summary>        
        public string PK;
        /// <summary>
        /// لیست مجوز های دانگل
        /// </summary>       
        public System.Collections.ArrayList CL = new System.Collections.ArrayList();

        /// <summary>
        /// Add new Dongle
        /// </summary>
        public Dongle()
        {

        }

        /// <summary>
        /// Add new Dongle
        /// </summary>
        /// <param name="dongleSerial">Dongle serial number</param>
        /// <param name="dongleKind">Dongle kind</param>
        /// <param name="errorCode">Error code</param>
        /// <param name="useDongle">Use dongle or not</param>
        /// <param name="isActivated">Dongle activeted or not</param>
        /// <param name="pi">PI</param>
        /// <param name="pk">PK</param>
        public Dongle(string dongleSerial, string dongleKind, int errorCode, bool useDongle, bool isActivated, string pi, string pk)
        {
            // IsValid stays false and EncryptedData stays null; CL is already an empty list from
            // its initializer.
            DongleSerial = dongleSerial;
            PI = pi;
            DongleKind = dongleKind;
            ErrorCode = errorCode;
            UseDongle = useDongle;
            IsActivated = isActivated;
            PK = pk;
        }

        /// <summary>
        /// Add new Dongle
        /// </summary>
        /// <param name="array">String Array</param>
        public Dongle(string[] array)
        {
            // The array needs at least eight elements, and its order differs from the
            // seven-argument constructor: PI comes second and IsValid is eighth.
            DongleSerial = array[0];
            PI = array[1];
            DongleKind = array[2];
            // int.Parse and bool.Parse throw on malformed text; bool.Parse accepts "true"/"false"
            // in any letter case, with surrounding whitespace.
            ErrorCode = int.Parse(array[3]);
            UseDongle = bool.Parse(array[4]);
            IsActivated = bool.Parse(array[5]);
            PK = array[6];
            IsValid = bool.Parse(array[7]);
        }

        /// <summary>
        /// Read Dongle Data
        /// </summary>
        /// <param name="tiny">Tiny object</param>
        /// <param name="RSA">PublicKey</param>
        public int ReadDongle(AxTINYLib.AxTiny tiny, string RSA, string C, ref string TinyKind)
        {

            // Any failure reading or parsing the version is ignored, and the read goes on. Only
            // a version below the table string's returns 40.
            try
            {
                string version = tiny.Version;
                if (
                    new Version(version) < new Version(EmbeddedStringTable.ReadString(60)))
                {
                    return 40;
                }
            }
            catch { }
            // Initialize is set only if it is still false, and this happens before the first error
            // code is read.
            if (tiny.Initialize == false)
                tiny.Initialize = true;
            try
            {
                // Any nonzero code at this point is reported as 1, not as the device's own code,
                // and TinyKind is left unchanged.
                int err = tiny.TinyErrCode;
                if (err != 0)
                {

                    return 1;
                }

                // TinyKind starts as table string 71 and changes only when the alternate password
                // is accepted.
                TinyKind = EmbeddedStringTable.ReadString(71);

                // Error code 2 after logging in with the stored password starts a retry with
                // PasswordNew. If the retry fails, NetWorkINIT is cleared and the device's own
                // error code is returned.
                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;
                if (tiny.TinyErrCode == 2)
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew; ;
                    tiny.ShowTinyInfo = true;
                    err = tiny.TinyErrCode;
                    if (err != 0)
                    {
                        tiny.NetWorkINIT = false;
                        return err;
                    }
                    // Swaps TinyKind to string 86 if it still equals string 71, otherwise back to
                    // string 71.
                    TinyKind = TinyKind == EmbeddedStringTable.ReadString(71) ? EmbeddedStringTable.ReadString(86) : EmbeddedStringTable.ReadString(71);
                }
                // Stores whichever password was accepted, so the next read from either overload
                // tries it first.
                TinyDongle.Password = tiny.UserPassWord;

                // Only the low byte of each character is kept, so a character above 255 loses its
                // high byte.
                string dataPartition = tiny.DataPartition;
                if (dataPartition.Length > 149) {
                    dataPartition = dataPartition.Substring(0, 149);
                }
                byte[] DataPartition = new byte[dataPartition.Length];

                for (int i = 0; i < dataPartition.Length; i++)
                {
                    DataPartition[i] = (byte)(dataPartition[i]);
                }

                byte[] Data = DataPartition;

                // Splits Data into fixed 100-byte blocks, zero-padded. 149 bytes give two blocks:
                // bytes 0..99, then 100..148 plus 51 zeros. Exactly 100 bytes give one block.
                // Empty data gives one all-zero block.
                ArrayList dataArrays = new ArrayList();
                int iCount = 0;
                byte[] Data100 = new byte[100];
                for (int i = 0; (i <= Data.Length); i++)
                {
                    // At the top of an outer pass, once i has moved past 100 * iCount and bytes
                    // remain, the full block is stored and a new one begins. The last block, full
                    // or partial, is stored by the end check below instead.
                    if (i > 100 * iCount && i < Data.Length)
                    {
                        iCount += 1;
                        dataArrays.Add(Data100);
                        Data100 = new byte[100];

                    }
                    for (int j = 0; j < 100; j++)
                    {
                        // When i reaches Data.Length, the current block is stored and the inner
                        // loop ends. The outer loop's i++ then makes i exceed Data.Length, which
                        // stops it.
                        if (i + 1 > Data.Length)
                        {
                            dataArrays.Add(Data100);
                            break;
                        }
                        Data100[j] = Data[i];
                        // i is not advanced at j == 99 because the outer loop's i++ does it, so
                        // the next block starts at the next unread byte.
                        if (j != 99)
                            i += 1;
                    }
                }
                EncryptedData = new ArrayList();
                for (int i = 0; i < dataArrays.Count; i++)
                {


                    // Each block is encrypted separately with PKCS#1 v1.5 padding, since OAEP is
                    // off. That padding allows key bytes minus 11, so a 1024-bit key takes 117
                    // bytes and a 100-byte block fits. If encryption fails, RSAEncrypt returns
                    // null and null is stored in the list.
                    byte[] dataEncrypted = RSAEncrypt((byte[])dataArrays[i], RSA, false);

                    EncryptedData.Add(dataEncrypted);
                }
                // A client serial is added to CL once, and duplicates are skipped. A null C passes
                // the empty check and can be added as null.
                if (C != "")

                    if (!(CL.Contains(C)))
                    {
                        CL.Add(C);
                    }
            }
            catch (Exception)
            {
                // An exception in the read, split or encryption steps returns 5. EncryptedData
                // keeps any blocks already added.
                return 5;
            }
            // The possible results are 40 for a version below the required one, 1 for an initial
            // device error, the device's code after a failed retry, 5 for an exception, and 0 for
            // success.
            return 0;
        }

        /// <summary>
        /// Read Dongle Data
        /// </summary>
        /// <param name="tiny">Tiny object</param>
        /// <param name="RSA">PublicKey</param>
        /// <param name="C">Serial of Client</param>
        /// <param name="TinyKind">TinyKind ref value</param>
        public int ReadDongle(TINYLib.Tiny tiny, string RSA, string C, ref string TinyKind)
        {
            // Same version gate as the ActiveX overload above: a version that cannot be read or
            // parsed is ignored.
            try
            {
                string version = tiny.Version;
                if (
                    new Version(version) < new Version(EmbeddedStringTable.ReadString(60)))
                {
                    return 40;
                }
            }
            catch { }
            // From here on, the steps, side effects and return codes match the ActiveX overload
            // line for line.
            if (tiny.Initialize == false)
                tiny.Initialize = true;
            try
            {
                int err = tiny.TinyErrCode;
                if (err != 0)
                {

                    return 1;
                }

                TinyKind = EmbeddedStringTable.ReadString(71);

                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;
                if (tiny.TinyErrCode == 2)
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew; ;
                    tiny.ShowTinyInfo = true;
                    err = tiny.TinyErrCode;
                    if (err != 0)
                    {
                        tiny.NetWorkINIT = false;
                        return err;
                    }
                    TinyKind = TinyKind == EmbeddedStringTable.ReadString(71) ? EmbeddedStringTable.ReadString(86) : EmbeddedStringTable.ReadString(71);
                }
                TinyDongle.Password = tiny.UserPassWord;

                string dataPartition = tiny.DataPartition;
                if (dataPartition.Length > 149)
                    dataPartition = dataPartition.Substring(0, 149);
                byte[] DataPartition = new byte[dataPartition.Length];
                for (int i = 0; i < dataPartition.Length; i++)
                {
                    DataPartition[i] = (byte)(dataPartition[i]);
                }

                byte[] Data = DataPartition;

                ArrayList dataArrays = new ArrayList();
                int iCount = 0;
                byte[] Data100 = new byte[100];
                // Same 100-byte zero-padded split as above: 149 bytes give two blocks and empty
                // data gives one zero block.
                for (int i = 0; (i <= Data.Length); i++)
                {
                    if (i > 100 * iCount && i < Data.Length)
                    {
                        iCount += 1;
                        dataArrays.Add(Data100);
                        Data100 = new byte[100];

                    }
                    for (int j = 0; j < 100; j++)
                    {
                        if (i + 1 > Data.Length)
                        {
                            dataArrays.Add(Data100);
                            break;
                        }
                        Data100[j] = Data[i];
                        if (j != 99)
                            i += 1;
                    }
                }
                EncryptedData = new ArrayList();
                for (int i = 0; i < dataArrays.Count; i++)
                {
                    byte[] dataEncrypted = RSAEncrypt((byte[])dataArrays[i], RSA, false);
                    EncryptedData.Add(dataEncrypted);
                }
                if (C != "")
                    if (!(CL.Contains(C)))
                    {
                        CL.Add(C);
                    }

            }
            catch (Exception)
            {
                return 5;
            }
            return 0;
        }



        /// <summary>
        /// A new provider is created for every block and loads the key from its XML form. A
        /// CryptographicException, for example when the data is too long for the key, is written to
        /// the console and null is returned. Other exceptions reach the caller.
        /// </summary>
        private byte[] RSAEncrypt(byte[] dataToEncrypt, string RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    RSA.FromXmlString(RSAKeyInfo);
                    byte[] encryptedData = RSA.Encrypt(dataToEncrypt, DoOAEPPadding);
                    return encryptedData;
                }
            }
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }


        /// <summary>
        /// Maps error numbers 0 through 10 to their own table strings. Any other value, including a
        /// negative one, maps to string 586.
        /// </summary>
        private static string GET_SUITABLE_PM(int iErrorNbr)
        {
            switch (iErrorNbr)
            {
                case 0:
                    return EmbeddedStringTable.ReadString(241);
                case 1:
                    return EmbeddedStringTable.ReadString(260);
                case 2:
                    return EmbeddedStringTable.ReadString(285);
                case 3:
                    return EmbeddedStringTable.ReadString(324);
                case 4:
                    return EmbeddedStringTable.ReadString(345);
                case 5:
                    return EmbeddedStringTable.ReadString(370);
                case 6:
                    return EmbeddedStringTable.ReadString(403);
                case 7:
                    return EmbeddedStringTable.ReadString(436);
                case 8:
                    return EmbeddedStringTable.ReadString(477);
                case 9:
                    return EmbeddedStringTable.ReadString(520);
                case 10:
                    return EmbeddedStringTable.ReadString(553);
                default:
                    return EmbeddedStringTable.ReadString(586);
            }
        }
    }


}

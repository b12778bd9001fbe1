/*
 * Reads a Tiny hardware dongle through either the ActiveX wrapper or the COM object, then
 * RSA-encrypts its data partition. Both ReadDongle overloads follow the same steps. They reject
 * drivers below a minimum version, initialize, and log in with the shared TinyDongle password,
 * retrying with the alternate one on error 2. Then they copy up to 149 bytes of the partition, cut
 * them into 100-byte blocks, and encrypt each block with the key given as RSA XML. Results go to
 * EncryptedData and ClientList. The integer returned is a status code that GetMessage maps to text
 * for 0 through 10.
 */
using System;
using System.Text;
using AxTINYLib;
using TINYLib;
using System.Security.Cryptography;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Management;
using System.Security.AccessControl;
using System.Data.SqlClient;
using System.Data;
using Ionic.Zip;
using System.Windows.Forms;
using DataAccess;

namespace RenroVel
{
    public class Dongle
    {
        #region Public Vars :
        /// <summary>
        /// Holds one ciphertext per 100-byte block of the last read, in block order. A block whose
        /// encryption raised a CryptographicException is stored as null.
        /// </summary>
        public ArrayList EncryptedData;
        public string DongleSerial;
        public string DongleKind;
        public int ErrorCode;
        public bool UseDongle;
        public string ProductInfo;
        public bool IsActivated;
        public bool IsValid;
        public string ProductKey;
        /// <summary>
        /// Collects the distinct non-empty C values passed to ReadDongle on this instance. It is
        /// never cleared here.
        /// </summary>
        public ArrayList ClientList = new ArrayList();
        #endregion

        #region Constructors :
        public Dongle() { }
        /// <summary>
        /// IsValid keeps its default of false and EncryptedData stays null.
        /// </summary>
        public Dongle(string dongleSerial, string dongleKind, int errorCode, bool useDongle,bool isActivated, string pi, string pk)
        {
            this.DongleSerial = dongleSerial;
            this.ProductInfo = pi;
            this.DongleKind = dongleKind;
            this.ErrorCode = errorCode;
            this.UseDongle = useDongle;
            this.IsActivated = isActivated;
            this.ProductKey = pk;
        }
        /// <summary>
        /// Expects at least eight fields in this order: serial, product info, kind, error code,
        /// use-dongle, activated, product key, valid. Fewer fields throw IndexOutOfRangeException,
        /// and text the Parse calls reject throws FormatException.
        /// </summary>
        public Dongle(string[] array)
        {
            this.DongleSerial = array[0];
            this.ProductInfo = array[1];
            this.DongleKind = array[2];
            this.ErrorCode = int.Parse(array[3]);
            this.UseDongle = bool.Parse(array[4]);
            this.IsActivated = bool.Parse(array[5]);
            this.ProductKey = array[6];
            this.IsValid = bool.Parse(array[7]);
        }
        #endregion

        #region Methods :
        /// <summary>
        /// Returns 0 on success and 40 when the driver version is below the minimum. It returns 1
        /// when the dongle reports an error before login, the dongle's own code when the retry
        /// password fails, and 5 when an exception is thrown after initialization.
        /// </summary>
        public int ReadDongle(AxTINYLib.AxTiny tiny, string RSA, string C, ref string TinyKind)
        {
            // An exception while reading or parsing the version is swallowed, and the read goes
            // on as if the check passed.
            try
            {
                // Version needs at least two dot-separated numbers and compares them field by
                // field, so 1.10 counts as newer than 1.9.
                if (new Version(tiny.Version) < new Version(Resources.GetString(60)))
                {
                    return 40;
                }
            }
            catch { }

            // Initialization is done here, before any other dongle property is read.
            if (!tiny.Initialize) tiny.Initialize = true;
            try
            {
                int errcode = tiny.TinyErrCode;
                if (errcode != 0)
                {
                    return 1;
                }

                TinyKind = Resources.GetString(71);
                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;
                // Only error 2 triggers the retry with PasswordNew. Any other nonzero code after
                // this login falls through, and the read continues.
                if (tiny.TinyErrCode == 2)
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew;
                    tiny.ShowTinyInfo = true;
                    errcode = tiny.TinyErrCode;
                    if (errcode != 0)
                    {
                        tiny.NetWorkINIT = false;
                        return errcode;
                    }
                    // TinyKind still holds the value set above, so on this path it ends as the
                    // other kind string.
                    TinyKind = (TinyKind == Resources.GetString(71)) ? Resources.GetString(86) : Resources.GetString(71);
                }

                // Stores whichever password worked in the shared static, so the next read on any
                // Dongle tries it first.
                TinyDongle.Password = tiny.UserPassWord;
                string p = tiny.DataPartition;
                // Capping at 149 characters means at most two 100-byte blocks are produced.
                if (p.Length > 149)
                    p = p.Substring(0, 149);
                byte[] DataPartition = new Byte[p.Length];
                for (int c = 0; c < p.Length; c++)
                {
                    // Only the low 8 bits of each character are kept, so a character above 255
                    // loses its high byte.
                    DataPartition[c] = (byte)p[c];
                }

                byte[] tst = DataPartition;
                //encrypt data sect
                ArrayList Arry100Array = new ArrayList();
                int count = 0;
                byte[] tempArray = new byte[100];
                // Splits the data into 100-byte blocks, and the last block is zero-padded. For 149
                // bytes you get bytes 0..99, then bytes 100..148 plus 51 zeros. For 50 bytes you
                // get one block, and for 0 bytes one all-zero block.
                for (int index = 0; index <= DataPartition.Length; index++)
                {
                    if (index > 100 * count && index < DataPartition.Length)
                    {
                        count++;
                        Arry100Array.Add(tempArray);
                        tempArray = new byte[100];
                    }
                    for (int tempArrayIndex = 0; tempArrayIndex < 100; tempArrayIndex++)
                    {
                        if (index + 1 > DataPartition.Length)
                        {
                            int a1 = Arry100Array.Add(tempArray);
                            break;
                        }
                        tempArray[tempArrayIndex] = DataPartition[index];
                        if (!(tempArrayIndex == (100 - 1))) index++;
                    }
                }

                // EncryptedData is replaced only after the split finishes, so an exception thrown
                // earlier leaves the previous result in place.
                EncryptedData = new ArrayList();
                for (int i = 0; i < Arry100Array.Count; i++)
                {
                    // Passing false selects PKCS#1 v1.5 padding, which allows at most the key size
                    // in bytes minus 11. A 100-byte block therefore needs a modulus of at least
                    // 111 bytes (888 bits).
                    byte[] temp = rsaEncrypt(((byte[])Arry100Array[i]), RSA, false);
                    int a2 = EncryptedData.Add(temp);
                }

                // An empty C is not recorded, and a value already in the list is not added twice.
                if (C != "")
                {
                    if (!ClientList.Contains(C))
                    {
                        int add = ClientList.Add(C);
                    }
                }
            }
            catch (Exception ex)
            {
                return 5;
            }
            return 0;
        }

        /// <summary>
        /// Same steps and return codes as the AxTiny overload, but for the COM Tiny object.
        /// </summary>
        public int ReadDongle(TINYLib.Tiny tiny, string RSA, string C, ref string TinyKind)
        {
            try
            {

                if (new Version(tiny.Version) < new Version(Resources.GetString(60)))
                {
                    return 40;
                }
            }
            catch { }

            if (!tiny.Initialize) tiny.Initialize = true;
            try
            {
                int errcode = tiny.TinyErrCode;
                if (errcode != 0)
                {
                    return 1;
                }

                TinyKind = Resources.GetString(71);
                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;


                // The retry with PasswordNew happens only on error 2. Other nonzero codes continue
                // to the data read.
                if (tiny.TinyErrCode == 2)
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew;
                    tiny.ShowTinyInfo = true;
                    errcode = tiny.TinyErrCode;
                    if (errcode != 0)
                    {
                        tiny.NetWorkINIT = false;
                        return errcode;
                    }
                    TinyKind = (TinyKind == Resources.GetString(71)) ? Resources.GetString(86) : Resources.GetString(71);
                }


                TinyDongle.Password = tiny.UserPassWord;
                string p = tiny.DataPartition;
                if (p.Length > 149)
                    p = p.Substring(0, 149);
                byte[] DataPartition = new Byte[p.Length];
                for (int c = 0; c < p.Length; c++)
                {
                    DataPartition[c] = (byte)p[c];
                }

                byte[] tst = DataPartition;
                //encrypt data sect
                ArrayList Arry100Array = new ArrayList();
                int count = 0;
                byte[] tempArray = new byte[100];
                // Uses the same block split as the other overload. With exactly 100 bytes, the
                // outer check fails at index 100 because 100 is not below the length, so the inner
                // break adds the full block. With 101 bytes, the outer check adds it instead.
                for (int index = 0; index <= DataPartition.Length; index++)
                {
                    // Runs once index has passed the end of the current block and data remains. It
                    // stores the filled block and starts a fresh zeroed one.
                    if (index > 100 * count && index < DataPartition.Length)
                    {
                        count++;
                        Arry100Array.Add(tempArray);
                        tempArray = new byte[100];
                    }
                    for (int tempArrayIndex = 0; tempArrayIndex < 100; tempArrayIndex++)
                    {
                        // Runs when the data is used up. It stores the partly filled block with
                        // its zero tail, and the outer index++ then ends the loop.
                        if (index + 1 > DataPartition.Length)
                        {
                            int a1 = Arry100Array.Add(tempArray);
                            break;
                        }
                        tempArray[tempArrayIndex] = DataPartition[index];
                        // The last slot does not advance index, because the outer loop's index++
                        // does. This keeps each block starting at a multiple of 100.
                        if (!(tempArrayIndex == (100 - 1))) index++;
                    }
                }

                EncryptedData = new ArrayList();
                for (int i = 0; i < Arry100Array.Count; i++)
                {
                    byte[] temp = rsaEncrypt(((byte[])Arry100Array[i]), RSA, false);
                    int a2 = EncryptedData.Add(temp);
                }

                if (C != "")
                {
                    if (!ClientList.Contains(C))
                    {
                        int add = ClientList.Add(C);
                    }
                }
            }
            catch (Exception ex)
            {
                return 5;
            }
            return 0;
        }


        /// <summary>
        /// Loads the key from XML and encrypts one block. A CryptographicException is written to
        /// the console and yields null, and any other exception type goes up to ReadDongle's catch,
        /// which returns 5.
        /// </summary>
        private byte[] rsaEncrypt(byte[] DataToEncrypt, string xmlString, bool doOAEPPadding)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(xmlString);
                    return rsa.Encrypt(DataToEncrypt, doOAEPPadding);
                }
            }
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        #endregion
        /// <summary>
        /// Maps status codes 0 through 10 to resource text. Any other value, including the 40 from
        /// the version check, gets the default message.
        /// </summary>
        private static string GetMessage(int ErrorCode)
        {
            switch (ErrorCode)
            {
                case 0:
                    return Resources.GetString(241);
                case 1:
                    return Resources.GetString(260);
                case 2:
                    return Resources.GetString(285);
                case 3:
                    return Resources.GetString(324);
                case 4:
                    return Resources.GetString(345);
                case 5:
                    return Resources.GetString(370);
                case 6:
                    return Resources.GetString(403);
                case 7:
                    return Resources.GetString(436);
                case 8:
                    return Resources.GetString(477);
                case 9:
                    return Resources.GetString(520);
                case 10:
                    return Resources.GetString(553);
                default:
                    return Resources.GetString(586);
            }
        }
    }

}

/*
 * Reads a hardware key's data area, cuts it into 100-byte blocks and RSA-encrypts each block with
 * a caller-supplied XML public key, keeping the results in EncryptedData. The two ReadDongle
 * overloads run the same steps, one on the Windows Forms ActiveX wrapper and one on the plain COM
 * object. Each checks the driver version, initializes the key and logs in with
 * TinyDongle.Password, falling back to TinyDongle.PasswordNew. The password that works is written
 * back to TinyDongle.Password, so later calls try it first. The constructors carry a key's serial,
 * kind, error code and flags between callers.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using AxTINYLib;
using System.Management;
using System.Threading;
using System.Security.Cryptography;
using System.Collections;
using System.Net.Sockets;



namespace RenroVel
{
    public class Dongle
    {
        /// <summary>
        /// One byte[] per 100-byte block, in block order, rebuilt on each successful read; an entry
        /// is null if RSAEncrypt failed for that block.
        /// </summary>
        public ArrayList EncryptedData;
        public string DongleSerial;
        public string DongleKind;
        public int ErrorCode;
        public bool UseDongle;
        public string PI;
        public bool IsActivated;
        public bool IsValid;
        public string PK;
        /// <summary>
        /// Returns 0 on success, 40 if the driver is too old, 1 if the key reports an error after
        /// initializing, the key's error code if both passwords fail, and 5 for any exception after
        /// the version check.
        /// </summary>
        public int ReadDongle(AxTINYLib.AxTiny tiny,string RSA,string C,ref string TinyKind)
        {
            try
            {
                // The version is compared as numbers; if reading or parsing it throws, the check
                // is skipped and the read goes on.
                if (new Version(tiny.Version) < new Version("4.7.4"))
                {

                    return 40;
                }


            }
            catch
            {
            }

            if (!tiny.Initialize)
                tiny.Initialize = true;

            try
            {
                int iRetVal = tiny.TinyErrCode;

                //May TinyProto be Installed but still doesn't Initialized!
                //In This Case TinyProto Doesn't Return Any Error!
                //Just After Running In It Lock Getting NetWork TCP Port!
                if (iRetVal != 0)
                    return 1;
                    

                TinyKind = "TinyHID";

                // The code reads TinyErrCode right after setting ShowTinyInfo and treats 2 as a
                // rejected password.
                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;
                if (tiny.TinyErrCode == 2) // bad password
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew;
                    tiny.ShowTinyInfo = true;
                    iRetVal = tiny.TinyErrCode;
                    //if the new password does not work
                    if (iRetVal != 0)
                    {
                        // Networking is turned off before returning the error from the second
                        // login.
                        tiny.NetWorkINIT = false;
                        return iRetVal;
                    }
                    // TinyKind was set to "TinyHID" just above, so this path always reports
                    // "TinyHIDPlus".
                    TinyKind = TinyKind == "TinyHID" ? "TinyHIDPlus" : "TinyHID";
                }

                TinyDongle.Password = tiny.UserPassWord;
                // At most 149 characters are kept, and each keeps only its low byte when cast.
                string str = tiny.DataPartition;
                if (str.Length>149)
                    str=str.Substring(0, 149);
                byte[] chR = new byte[str.Length];
                for (int i = 0; i < str.Length; i++)
                {
                    chR[i] = (byte)str[i];
                }
                ArrayList CBA = new ArrayList();
                int j = 0;
                byte[] DataBlock = new byte[100];
                // Splits chR into 100-byte blocks, padding the last with zeros. With 149 bytes,
                // the inner loop fills bytes 0 to 99 and leaves i at 99; the outer i++ makes it
                // 100, which passes 100*j, so block one is added. Bytes 100 to 148 then fill block
                // two, which is added when i reaches 149. An empty partition gives one all-zero
                // block.
                for (int i = 0; i <= chR.Length; i++)
                {
                    if (i > (100 * j) && i < chR.Length)
                    {
                        j++;
                        CBA.Add(DataBlock);
                        DataBlock = new byte[100];
                    }
                    for (int k = 0; k < 100; k++)
                    {
                        if (i + 1 > chR.Length)
                        {
                            CBA.Add(DataBlock);
                            break;
                        }
                        DataBlock[k] = chR[i];
                        if (k != 99)
                            i++;
                    }
                }


                EncryptedData = new ArrayList();
                for (int i = 0; i < CBA.Count; i++)
                {
                    // Each block is encrypted separately with PKCS#1 v1.5 padding, so the key's
                    // modulus must be at least 111 bytes to fit 100 bytes of data.
                    byte[] BAE = RSAEncrypt((byte[])CBA[i], RSA, false);
                    EncryptedData.Add(BAE);
                }

                // C goes into CL only after every block has been encrypted, and only once.
                if(C!="")
                {
                    if(!CL.Contains(C))
                    {
                        CL.Add(C);
                    }
                }

            }
            catch (Exception)
            {
                return 5;
            }
            return 0;
        }
        /// <summary>
        /// Distinct non-empty C values from successful reads, shared by both overloads.
        /// </summary>
        public ArrayList CL=new ArrayList();


        /// <summary>
        /// Same steps as the AxTiny overload, applied to the COM object directly.
        /// </summary>
        public int ReadDongle(TINYLib.Tiny tiny, string RSA, string C, ref string TinyKind)
        {
            try
            {
                if (new Version(tiny.Version) < new Version("4.7.4"))
                {

                    return 40;
                }


            }
            catch
            {
            }

            if (!tiny.Initialize)
                tiny.Initialize = true;

            try
            {
                int iRetVal = tiny.TinyErrCode;

                //May TinyProto be Installed but still doesn't Initialized!
                //In This Case TinyProto Doesn't Return Any Error!
                //Just After Running In It Lock Getting NetWork TCP Port!
                if (iRetVal != 0)
                    return 1;


                TinyKind = "TinyHID";

                tiny.UserPassWord = TinyDongle.Password;
                tiny.ShowTinyInfo = true;
                if (tiny.TinyErrCode == 2) // bad password
                {
                    tiny.UserPassWord = TinyDongle.PasswordNew;
                    tiny.ShowTinyInfo = true;
                    iRetVal = tiny.TinyErrCode;
                    //if the new password does not work
                    if (iRetVal != 0)
                    {
                        tiny.NetWorkINIT = false;
                        return iRetVal;
                    }
                    TinyKind = TinyKind == "TinyHID" ? "TinyHIDPlus" : "TinyHID";
                }

                TinyDongle.Password = tiny.UserPassWord;
                string str = tiny.DataPartition;
                if (str.Length > 149)
                    str = str.Substring(0, 149);
                byte[] chR = new byte[str.Length];
                for (int i = 0; i < str.Length; i++)
                {
                    chR[i] = (byte)str[i];
                }
                ArrayList CBA = new ArrayList();
                int j = 0;
                byte[] DataBlock = new byte[100];
                for (int i = 0; i <= chR.Length; i++)
                {
                    if (i > (100 * j) && i < chR.Length)
                    {
                        j++;
                        CBA.Add(DataBlock);
                        DataBlock = new byte[100];
                    }
                    for (int k = 0; k < 100; k++)
                    {
                        if (i + 1 > chR.Length)
                        {
                            CBA.Add(DataBlock);
                            break;
                        }
                        DataBlock[k] = chR[i];
                        if (k != 99)
                            i++;
                    }
                }


                EncryptedData = new ArrayList();
                for (int i = 0; i < CBA.Count; i++)
                {
                    byte[] BAE = RSAEncrypt((byte[])CBA[i], RSA, false);
                    EncryptedData.Add(BAE);
                }

                if (C != "")
                {
                    if (!CL.Contains(C))
                    {
                        CL.Add(C);
                    }
                }

            }
            catch (Exception)
            {
                return 5;
            }
            return 0;
        }


        /// <summary>
        /// RSAKeyInfo is an RSA key in the XML format read by FromXmlString. A
        /// CryptographicException, raised for example when the data is too long for the key, is
        /// written to the console and yields null.
        /// </summary>
        private byte[] RSAEncrypt(byte[] dataToEncrypt,string RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    RSA.FromXmlString(RSAKeyInfo);
                    return RSA.Encrypt(dataToEncrypt, DoOAEPPadding);
                }
            }
            catch (CryptographicException ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Maps a key error number to a name; any number outside 0 to 10 gives "Unknown  Error".
        /// </summary>
        private static string GET_SUITABLE_PM(int iErrorNbr)
        {
            switch (iErrorNbr)
            {
                case 0:
                    return "ErrorNone";
                case 1:
                    return "LockNotFound";
                case 2:
                    return "ErrorMissingKeyUser";

                case 3:
                    return "LockChange";
                case 4:
                    return "ErrorWriting";

                case 5:
                    return "ErrorNetworkInit";
                case 6:
                    return "ErrorSendRecieve";
                case 7:
                    return "ErrorLoginPermission";
                case 8:
                    return "ErrorActiveXListening";

                case 9:
                    return "ErrorInvalidData";

                case 10:
                    return "ErrorInvalidLock";
                default:
                    return "Unknown  Error";

            }

        }

        public Dongle()
        {
        }

        /// <summary>
        /// IsValid is not set here and stays false.
        /// </summary>
        public Dongle(string dongleSerial, string dongleKind, int errorCode, bool useDongle, bool isActivated,string pi,string pk)
        {
            this.DongleSerial = dongleSerial;
            this.PI = pi;
            this.DongleKind = dongleKind;
            this.ErrorCode = errorCode;
            this.UseDongle = useDongle;
            this.IsActivated = isActivated;
            this.PK = pk;
        }

        /// <summary>
        /// Expects at least eight strings in the order serial, PI, kind, error code, use flag,
        /// activated flag, PK, valid flag. Fewer elements, or text that int.Parse or bool.Parse
        /// rejects, throws.
        /// </summary>
        public Dongle(string[] array)
        {
            this.DongleSerial = array[0];
            this.PI = array[1];
            this.DongleKind = array[2];
            this.ErrorCode = int.Parse(array[3]);
            this.UseDongle = bool.Parse(array[4]);
            this.IsActivated = bool.Parse(array[5]);
            this.PK = array[6];
            this.IsValid = bool.Parse(array[7]);
        }
    }

}

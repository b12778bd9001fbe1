/*
 * Runs Dongle.ReadDongle on a key described by a text file written through Env.AttachKey, with the
 * COM (TINYLib.Tiny) and ActiveX (AxTINYLib.AxTiny) overloads, and checks its return codes.
 * ReadDongle gets only the public half of the RSA pair as XML. Block decrypts what it leaves in
 * EncryptedData, which the tests expect to be 100-byte blocks of ASCII data padded with zero
 * bytes. The last test builds a Dongle from its '$'-separated fields.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RenroVel;
using Xunit;

namespace Security.Tests
{
    /// <summary>Dongle.ReadDongle on the stand-in key, both overloads, and the Dongle's fields.</summary>
    public class DongleTests : Env
    {
        /// <summary>
        /// One 1024-bit key pair shared by every test in the class: ReadDongle is given
        /// ToXmlString(false), the public part, and Block decrypts with the private part.
        /// </summary>
        static readonly RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);
        /// <summary>
        /// 149 characters cycling a to z: one full 100-byte block plus 49 bytes, so the second
        /// block carries 51 bytes of zero padding.
        /// </summary>
        static readonly string Data = new string(Enumerable.Range(0, 149).Select(i => (char)('a' + i % 26)).ToArray());

        static byte[] Block(Dongle d, int i)
        {
            // Decrypts entry i of EncryptedData with PKCS#1 v1.5 padding, since fOAEP is false;
            // the cast throws if the entry is not a byte array.
            return Rsa.Decrypt((byte[])d.EncryptedData[i], false);
        }

        [Fact]
        public void ReadDongle_Com_FallsBackToPasswordNewAndEncryptsTheDataIn100ByteBlocks()
        {
            // The key's data holds more than 149 characters, and the blocks below expect only the
            // first 149 to be read.
            AttachKey("TK-4455", "new", Data + "ignored past 149");
            // Password does not match the key but PasswordNew does: ReadDongle is expected to
            // succeed and to leave Password set to the one that worked.
            TinyDongle.Password = "old";
            TinyDongle.PasswordNew = "new";
            Dongle d = new Dongle();
            string kind = "";
            Assert.Equal(0, d.ReadDongle(new TINYLib.Tiny(), Rsa.ToXmlString(false), "C1", ref kind));
            Assert.Equal("TinyHIDPlus", kind);
            Assert.Equal("new", TinyDongle.Password);
            Assert.Equal(2, d.EncryptedData.Count);
            Assert.Equal(Encoding.ASCII.GetBytes(Data.Substring(0, 100)), Block(d, 0));
            Assert.Equal(Encoding.ASCII.GetBytes(Data.Substring(100)).Concat(new byte[51]), Block(d, 1));
            Assert.Equal(new object[] { "C1" }, d.CL.ToArray());
        }

        [Fact]
        public void ReadDongle_ActiveX_LogsInWithPassword()
        {
            AttachKey("TK-4455", "old", "abc");
            TinyDongle.Password = "old";
            Dongle d = new Dongle();
            string kind = "";
            Assert.Equal(0, d.ReadDongle(new AxTINYLib.AxTiny(), Rsa.ToXmlString(false), "", ref kind));
            Assert.Equal("TinyHID", kind);
            Assert.Equal(Encoding.ASCII.GetBytes("abc").Concat(new byte[97]), Block(d, 0));
            Assert.Empty(d.CL);
        }

        [Fact]
        public void ReadDongle_ErrorCodes()
        {
            string kind = "";
            string rsa = Rsa.ToXmlString(false);
            // With no key file attached, the call returns 1.
            Assert.Equal(1, new Dongle().ReadDongle(new TINYLib.Tiny(), rsa, "", ref kind));

            // A key reporting 4.7.3 is refused with 40, while 4.7.10 is accepted with both
            // overloads; ordinal string comparison would order these two the other way.
            AttachKey("TK-4455", "pw", "abc", "4.7.3");
            Assert.Equal(40, new Dongle().ReadDongle(new AxTINYLib.AxTiny(), rsa, "", ref kind));
            AttachKey("TK-4455", "pw", "abc", "4.7.10");
            TinyDongle.Password = "pw";
            Assert.Equal(0, new Dongle().ReadDongle(new AxTINYLib.AxTiny(), rsa, "", ref kind));
            Assert.Equal(0, new Dongle().ReadDongle(new TINYLib.Tiny(), rsa, "", ref kind));

            AttachKey("TK-4455", "pw", "abc");
            TinyDongle.Password = "x";
            TinyDongle.PasswordNew = "y";
            // Neither Password nor PasswordNew matches the key's password, so the result is 2.
            Assert.Equal(2, new Dongle().ReadDongle(new AxTINYLib.AxTiny(), rsa, "", ref kind));

            TinyDongle.Password = "pw";
            // With the right password, a public key string that is not RSA XML gives 5.
            Assert.Equal(5, new Dongle().ReadDongle(new TINYLib.Tiny(), "not a key", "", ref kind));
        }

        [Fact]
        public void Dongle_ParsesItsEightFields()
        {
            // Eight fields in this order: the fourth is parsed as an int and the fifth, sixth and
            // eighth as bools.
            Dongle d = new Dongle("TK-4455$P1$TinyHID$10$True$False$KEY1$True".Split('$'));
            Assert.Equal(new object[] { "TK-4455", "P1", "TinyHID", 10, true, false, "KEY1", true },
                new object[] { d.DongleSerial, d.PI, d.DongleKind, d.ErrorCode, d.UseDongle, d.IsActivated, d.PK, d.IsValid });
            // Fewer than eight fields throws, and a non-numeric fourth field throws
            // FormatException.
            Assert.ThrowsAny<Exception>(() => new Dongle("TK-4455$P1$TinyHID".Split('$')));
            Assert.Throws<FormatException>(() => new Dongle("TK$P1$TinyHID$x$True$False$K$True".Split('$')));
        }
    }
}

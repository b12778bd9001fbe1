/*
 * Writes a product's activation values through the CheckSerial setters and reads them back. It
 * checks the raw registry to show that the computer count is not stored as written, and that the
 * getters fall back to defaults when values are missing or unreadable. The last test feeds wrong
 * codes to each licence check and expects null every time. Env deletes the activation tree before
 * each test, so each test starts with nothing stored.
 */
using System;
using Microsoft.Win32;
using RenroVel;
using Xunit;

namespace Security.Tests
{
    /// <summary>CheckSerial's registry store of activations and its licence checks.</summary>
    public class StoreTests : Env
    {
        [Fact]
        public void Store_RoundTripsCodesCountsModulesAndLimits()
        {
            BackupTimer.ReadRenroVelProducts();
            CheckSerial.SetActivationCode("0123-4567-89AB-CDEF", "Chaharbagh2", "AC");
            CheckSerial.SetComputerCount("5", "AC");
            CheckSerial.SetCompanyCount("2", "AC");
            CheckSerial.SetActiveModules("m1", "AC");
            CheckSerial.SetRecordLimit("1000", "AC");
            CheckSerial.SetPriceLimit("250", "AC");
            CheckSerial.SetIsRegistered("AC");
            CheckSerial.SetComputerIDs("bios1", "host1", "AC");

            // The dashes in the stored code are dropped: it reads back as 16 hex characters.
            Assert.Equal("0123456789ABCDEF", CheckSerial.GetActivationCode("Chaharbagh2", "AC"));
            Assert.Equal("5", CheckSerial.GetComputerCount("AC"));
            Assert.Equal("2", CheckSerial.GetCompanyCount("AC"));
            Assert.Equal("m1", CheckSerial.GetActiveModules("AC"));
            Assert.Equal("1000", CheckSerial.GetRecordLimit("AC"));
            Assert.Equal("250", CheckSerial.GetPriceLimit("AC"));
            Assert.True(CheckSerial.GetIsRegistered("AC"));
            // The raw CC value differs from "5", so the count is stored in another form and
            // GetComputerCount turns it back.
            Assert.NotEqual("5", Registry.LocalMachine.OpenSubKey(@"software\TeltevelActivation\AC").GetValue("CC"));

            // Each entry of GetActivatedProducts joins the product name, the code, the raw CC
            // value and the subkey with single spaces.
            string cc = (string)Registry.LocalMachine.OpenSubKey(@"software\TeltevelActivation\AC").GetValue("CC");
            // Mono's registry keeps key names in lower case.
            Assert.Equal(new[] { "Chaharbagh2 0123456789ABCDEF " + cc + " AC" }, CheckSerial.GetActivatedProducts(), StringComparer.OrdinalIgnoreCase);

            // A new code replaces the product's values.
            CheckSerial.SetActivationCode("FFFF", "Chaharbagh1", "AC");
            // Storing a code under a different product name leaves the earlier product with an
            // empty code and puts the computer count back to its default of 1.
            Assert.Equal("", CheckSerial.GetActivationCode("Chaharbagh2", "AC"));
            Assert.Equal("1", CheckSerial.GetComputerCount("AC"));
        }

        [Fact]
        public void Store_GivesDefaultsWhenNothingOrGarbageIsKept()
        {
            // With no activation tree at all, the product list is null and the getters fall back
            // to a count of 1, modules "1", not registered and an empty code.
            Assert.Null(CheckSerial.GetActivatedProducts());
            Assert.Equal("1", CheckSerial.GetComputerCount("AC"));
            Assert.Equal("1", CheckSerial.GetActiveModules("AC"));
            Assert.False(CheckSerial.GetIsRegistered("AC"));
            Assert.Equal("", CheckSerial.GetActivationCode("Chaharbagh1", "AC"));

            // Once the AC subkey exists but is empty, the modules default changes from "1" to "".
            RegistryKey k = Registry.LocalMachine.CreateSubKey(@"software\TeltevelActivation\AC");
            Assert.Equal("", CheckSerial.GetActiveModules("AC"));
            Assert.Equal("", CheckSerial.GetRecordLimit("AC"));
            // Values the getters cannot read give the same results as missing ones: CC and CPC
            // read as "1", and AM reads as "".
            k.SetValue("CC", "not encrypted");
            k.SetValue("CPC", "AAAAAAAAAAA=");
            k.SetValue("AM", "not encrypted");
            Assert.Equal("1", CheckSerial.GetComputerCount("AC"));
            Assert.Equal("1", CheckSerial.GetCompanyCount("AC"));
            Assert.Equal("", CheckSerial.GetActiveModules("AC"));
        }

        [Fact]
        public void LicenceChecks_RefuseWrongCodes()
        {
            BackupTimer.ReadRenroVelProducts();
            // This machine's own serial, so the code is the only thing that is wrong.
            string serial = Activation.GetComputerSerial();
            Assert.Null(CheckSerial.CheckLevelByActivationCode("0123-4567-89AB-CDEF", serial, "Chaharbagh1"));
            Assert.Null(CheckSerial.CheckLevelByActivationCode("0123-4567-89AB-CDEF", serial, "AccountingPro"));

            // A Dongle built from empty strings, 0 and false.
            Dongle computer = new Dongle("", "", 0, false, false, "", "");
            Assert.Null(CheckSerial.ValidateActivation(computer, "Chaharbagh1"));
            // A stored code that does not fit this computer still gives null, and so does a
            // product name that is not loaded.
            CheckSerial.SetActivationCode("0123456789ABCDEF", "Chaharbagh1", "AC");
            Assert.Null(CheckSerial.ValidateActivation(computer, "Chaharbagh1"));
            Assert.Null(CheckSerial.ValidateActivation(computer, "NoSuchProduct"));

            Dongle key = new Dongle("TK-4455", "TinyHID", 0, true, false, "", "");
            BackupTimer b = new BackupTimer();
            // CheckLevelFromService is expected to return null both for an empty code and for a
            // wrong one, whether it is given the key Dongle or the empty one.
            Assert.Null(CheckSerial.CheckLevelFromService("", key, "AC", b, "Chaharbagh1"));
            Assert.Null(CheckSerial.CheckLevelFromService("0123456789ABCDEF", key, "AC", b, "Chaharbagh1"));
            Assert.Null(CheckSerial.CheckLevelFromService("0123456789ABCDEF", computer, "AC", b, "Chaharbagh1"));
        }
    }
}

/*
 * Drives the activation window through Ui. Each test opens a tab with its button handler, fills
 * boxes, runs a handler, and compares the message boxes it shows with the expected texts. No
 * server answers, so every activation attempt ends in a refusal. The tests check which refusal
 * comes first: missing name and mobile, a bad serial or check character, no connection, or a wrong
 * code. Check and ValidSerial rebuild the window's check characters, so a test can build a serial
 * that passes them.
 */
using System.Linq;
using System.Windows.Forms;
using RenroVel;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Each test builds its own window through Ui.Run on a fresh Env state.
    /// </summary>
    public class WindowTests : Env
    {
        /// <summary>
        /// The window's texts for "a serial cannot be fetched now, try later", "enter the name and
        /// mobile number" and "activation error, the serial entered is wrong"; WrongCode is matched
        /// only as a prefix because the box adds more after it.
        /// </summary>
        const string NoConnection = "در حال حاضر امکان دریافت سریال نیست لطفا بعدا تلاش نمایید";
        const string NameAndMobile = "نام و شماره تلفن همراه را درج نمایید";
        const string WrongCode = "خطا در فعالسازی! سریال وارد شده صحیح نیست";

        static TabControl Tabs(frmActivate f) { return Ui.Get<TabControl>(f, "tabActivation"); }

        /// <summary>A check character: the low hex digit of the text's character sum.</summary>
        static string Check(string text)
        {
            // Sums the UTF-16 code units, keeps the low byte and passes it to GetHexString: for
            // "ABCD1234" the sum is 266 + 202 = 468, and 468 % 256 = 212.
            return Activation.GetHexString((byte)(text.Sum(c => (int)c) % 256));
        }

        /// <summary>A product serial as CheckSerialInput accepts it: 8 characters, the product's checksum and two check characters.</summary>
        static string ValidSerial(string g, string checksum)
        {
            // h2 covers the eight characters, the checksum and h1, so changing any of them changes
            // h2.
            string h1 = Check(g);
            string h2 = Check(g + checksum + h1);
            // ValidSerial("ABCD1234", "A1") gives "ABCD-1234-A1" followed by h1 and h2.
            return g.Substring(0, 4) + "-" + g.Substring(4) + "-" + checksum + h1 + h2;
        }

        [Fact]
        public void Start_OpensWithItsTabsAndTheDongleSerial()
        {
            frmActivate.DongleSerial = "DS-0001";
            Ui.Run(f =>
            {
                // The four pages are expected in exactly this order, compared by reference.
                Assert.Equal(new[] { "tabStart", "tabDongle", "tabSerial", "tabComputer" }.Select(n => Ui.Get<TabPage>(f, n)),
                    Tabs(f).TabPages.Cast<TabPage>());
                Assert.Equal("DS-0001", Ui.Get<MaskedTextBox>(f, "txtDongleSerial").Text);
                // Ui.Run loaded the products and set ServerIP before it built the window.
                Assert.NotEmpty(Util.Products);
                Assert.NotEqual("", Util.ServerIP);
            });
        }

        [Fact]
        public void StartButtons_MoveToTheDongleSerialAndComputerTabs()
        {
            Ui.Run(f =>
            {
                // button8, button6 and button5 open the computer, dongle and serial tabs in turn.
                Ui.Click(f, "button8_Click");
                Assert.Same(Ui.Get<TabPage>(f, "tabComputer"), Tabs(f).SelectedTab);
                Ui.Click(f, "button6_Click");
                Assert.Same(Ui.Get<TabPage>(f, "tabDongle"), Tabs(f).SelectedTab);
                Ui.Click(f, "button5_Click");
                Assert.Same(Ui.Get<TabPage>(f, "tabSerial"), Tabs(f).SelectedTab);
            });
        }

        [Fact]
        public void DongleTab_ReadsTheAttachedKeysSerial()
        {
            // Only PasswordNew matches the key; opening the dongle tab is expected to copy the
            // key's serial into the box and into frmActivate.DongleSerial.
            AttachKey("TK-4455", "secret");
            TinyDongle.PasswordNew = "secret";
            Ui.Run(f =>
            {
                Ui.Click(f, "button6_Click");
                Assert.Equal("TK-4455", Ui.Get<MaskedTextBox>(f, "txtDongleSerial").Text);
                Assert.Equal("TK-4455", frmActivate.DongleSerial);
            });
        }

        [Fact]
        public void DongleTab_WithNoKeyTheBoxStaysEmpty()
        {
            Ui.Run(f =>
            {
                // Env attached no key, so reading finds none and the box keeps the empty
                // DongleSerial that Env set.
                Ui.Click(f, "cmdReadDongle_Click");
                Assert.Equal("", Ui.Get<MaskedTextBox>(f, "txtDongleSerial").Text);
            });
        }

        [Fact]
        public void DongleTab_ActivateByInternetNeedsNameAndMobileAndIsRefused()
        {
            Ui.Run(f =>
            {
                Ui.Click(f, "button6_Click");
                // PayBazar handles activation on the dongle and serial tabs: by internet it asks
                // for name and mobile first, then reports that no serial can be fetched.
                Assert.Equal(new[] { NameAndMobile }, Ui.Click(f, "PayBazar"));
                Ui.Set(f, "txtDongleName", "Ali");
                Ui.Set(f, "txtDongleMobile", "09120000000");
                Assert.Equal(new[] { NoConnection }, Ui.Click(f, "PayBazar"));
            });
        }

        [Fact]
        public void DongleTab_ActivateByAWrongCodeIsRefused()
        {
            Ui.Run(f =>
            {
                Ui.Click(f, "button6_Click");
                // In SMS mode, a code that does not fit this computer is refused and nothing is
                // stored for the product.
                Ui.Get<RadioButton>(f, "rDongleSms").Checked = true;
                Ui.Set(f, "txtDongleCode", "0123456789ABCDEF");
                Assert.StartsWith(WrongCode, Ui.Click(f, "PayBazar").Single());
                Assert.Equal("", CheckSerial.GetActivationCode("Chaharbagh1", "AC"));
            });
        }

        [Fact]
        public void SmsCode_ItsCheckCharacterIsCheckedBeforeTheActivationCode()
        {
            // For "0123456789ABCD" the sum is 525 + 266 = 791, whose low byte is 23; wrong is any
            // digit other than the right check character.
            string md = "0123456789ABCD";
            string check = Check(md);
            string wrong = check == "0" ? "1" : "0";
            Ui.Run(f =>
            {
                Ui.Click(f, "button6_Click");
                Ui.Get<RadioButton>(f, "rDongleSms").Checked = true;
                Ui.Set(f, "txtDongleCode", "0123456789ABCDEF");
                Ui.Set(f, "txtDongleNetCode", md + wrong + "0");
                // A wrong check character is caught first and shows Rule.ErrorVal; with the right
                // one, the window gets as far as the activation code and refuses it.
                Assert.Equal(new[] { Rule.ErrorVal }, Ui.Click(f, "PayBazar"));
                Ui.Set(f, "txtDongleNetCode", md + check + "0");
                Assert.StartsWith(WrongCode, Ui.Click(f, "PayBazar").Single());
            });
        }

        [Fact]
        public void SerialTab_ShowChecksTheChecksumAndShowsTheRequestCode()
        {
            Ui.Run(f =>
            {
                Ui.Click(f, "button5_Click");
                Ui.Set(f, "txtSerial", ValidSerial("ABCD1234", "A1"));
                Assert.Empty(Ui.Click(f, "cmdShow_Click"));
                string request = Ui.Get<TextBox>(f, "txtDecSerial").Text;
                // The request is expected to start with the computer serial, a dash after its
                // fourth character, then "-ABCD-1234-AC": 22 characters, so the computer serial
                // has 22 - 13 - 1 = 8 characters, and two more follow it for 24 in all.
                Assert.Equal(frmActivate.ComputerSerial.Insert(4, "-") + "-ABCD-1234-AC", request.Substring(0, 22));
                Assert.Equal(24, request.Length);

                Ui.Set(f, "txtDecSerial", "");
                // This serial does not pass the checks, so ErrorSerial is shown and the request
                // box stays empty.
                Ui.Set(f, "txtSerial", "ABCD-1234-A100");
                Assert.Equal(new[] { Rule.ErrorSerial }, Ui.Click(f, "cmdShow_Click"));
                Assert.Equal("", Ui.Get<TextBox>(f, "txtDecSerial").Text);
            });
        }

        [Fact]
        public void SerialTab_ActivateStandsBehindTheChecksum()
        {
            Ui.Run(f =>
            {
                Ui.Click(f, "button5_Click");
                Ui.Set(f, "txtSerial", "ABCD-1234-A100");
                // The serial is checked before name and mobile: a bad serial gets ErrorSerial even
                // while both boxes are empty.
                Assert.Equal(new[] { Rule.ErrorSerial }, Ui.Click(f, "PayBazar"));

                Ui.Set(f, "txtSerial", ValidSerial("ABCD1234", "DU"));
                Assert.Equal(new[] { NameAndMobile }, Ui.Click(f, "PayBazar"));
                Ui.Set(f, "txtSerialName", "Ali");
                Ui.Set(f, "txtSerialMobile", "09120000000");
                Assert.Equal(new[] { NoConnection }, Ui.Click(f, "PayBazar"));

                // Without internet the typed code is checked and refused.
                Ui.Get<RadioButton>(f, "rWithoutInternet").Checked = true;
                Ui.Set(f, "txtSerialCode", "0123456789ABCDEF");
                Assert.StartsWith(WrongCode, Ui.Click(f, "PayBazar").Single());
            });
        }

        [Fact]
        public void ComputerTab_SerialKindFillsTheSerialBox()
        {
            AttachKey("TK-4455", "secret");
            TinyDongle.PasswordNew = "secret";
            Ui.Run(f =>
            {
                Ui.Click(f, "button8_Click");
                Assert.Equal("TK-4455", Ui.Get<TextBox>(f, "txtComputerSerial").Text);

                // Checking rUseComputer clears WithDongle and replaces the key's serial in the box
                // with one built from the computer serial.
                Ui.Get<RadioButton>(f, "rUseComputer").Checked = true;
                Assert.False(frmActivate.WithDongle);
                string serial = Ui.Get<TextBox>(f, "txtComputerSerial").Text;
                // For the 8-character computer serial this is 4 + 1 + 4 + 3 = 12 characters; h2
                // covers those and h1.
                string plain = frmActivate.ComputerSerial.Insert(4, "-") + "-AC";
                string h1 = Check(plain);
                string h2 = Check(plain + h1);
                Assert.Equal(plain + h1 + h2, serial);
            });
        }

        [Fact]
        public void ComputerTab_ActivateByInternetOrByAWrongCodeIsRefused()
        {
            Ui.Run(f =>
            {
                Ui.Click(f, "button8_Click");
                Ui.Get<RadioButton>(f, "rUseComputer").Checked = true;
                // By internet, the computer tab reports that the system may have no internet
                // access.
                Assert.Equal(new[] { "خطا در فعالسازی ممکن است سیستم شما به اینترنت دسترسی نداشته باشد" }, Ui.Click(f, "cmdActivateComputer_Click"));

                Ui.Get<RadioButton>(f, "rComputerSms").Checked = true;
                Ui.Set(f, "txtComputerCode", "0123456789ABCDEF");
                Assert.StartsWith(WrongCode, Ui.Click(f, "cmdActivateComputer_Click").Single());
            });
        }

        [Fact]
        public void Cancel_ClosesTheWindow()
        {
            Ui.Run(f =>
            {
                // DoEvents runs the pending window messages before Visible is read.
                Ui.Get<Button>(f, "btnCancel").PerformClick();
                Application.DoEvents();
                Assert.False(f.Visible);
            });
        }
    }
}

/*
 * Runs a tabbed licensing dialog that identifies this install by a USB dongle serial (read through
 * the axTiny1 ActiveX host) or by a computer serial built from Activation.GetComputerSerial. It
 * activates either online through the payment web service client or offline from codes the user
 * types in. Tab changes and radio buttons set the static WithDongle and DongleSerial first; the
 * activate buttons then read them, together with the selected tab, to choose which inputs the
 * Buyer, Serial and code properties return. ActivateBySerial, CheckActivation and CheckLevel query
 * the dsPay table adapters and build the same colon-separated result
 * ("name:code:computers:companies:modules") that CheckSerial parses before it stores the license
 * values and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management;
using System.Linq;
using RenroVel.DataSets;
using dsPayTableAdapters = RenroVel.DataSets.dsPayTableAdapters;

namespace RenroVel
{
    public partial class frmActivate : Form
    {
        /// <summary>
        /// Stores the program name and product kind; ProductKindX is later sent to ActivateOnline
        /// by the computer tab.
        /// </summary>
        public frmActivate(string curProgram,int ProductKind_)
        {
            InitializeComponent();
            curProgramX = curProgram;
            ProductKindX = ProductKind_;
            // WithExpire is only ever set by its false initializer, so with the code as it stands
            // this condition is always true and the buy tab is removed before the form is shown.
            if (!WithExpire) tabActivation.TabPages.Remove(tabBuy);
        }
        string curProgramX = "";
        bool WithExpire = false;
        int ProductKindX = 1;
        /// <summary>
        /// Static flag that is true only during the pause in CheckSerial between storing the
        /// activation data and closing the form.
        /// </summary>
        public static bool xDurringActivation = false;
        public string BuyerName
        {
            get
            {
                // Tab index 1 is the dongle tab and index 2 is the serial tab, in designer order;
                // the buy tab is compared by reference because it may have been removed from the
                // collection.
                if (tabActivation.SelectedIndex == 1) return txtDongleName.Text;
                else if (tabActivation.SelectedIndex == 2) return txtSerialName.Text;
                else if (tabActivation.SelectedTab == tabBuy) return txtBuyName.Text; else return "";
            }
        }
        public string BuyerMobile
        {
            get
            {
                if (tabActivation.SelectedIndex == 1) return txtDongleMobile.Text;
                else if (tabActivation.SelectedIndex == 2) return txtSerialMobile.Text;
                else if (tabActivation.SelectedTab == tabBuy) return txtBuyMobile.Text; else return "";
            }
        }
        public string BuyerEmail
        {
            get
            {
                if (tabActivation.SelectedIndex == 1) return txtDongleEmail.Text;
                else if (tabActivation.SelectedIndex == 2) return txtSerialEmail.Text;
                else if (tabActivation.SelectedTab == tabBuy) return txtBuyEmail.Text; else return "";
            }
        }
        /// <summary>
        /// Tabs other than dongle and serial count as online, so the buyer name and mobile check in
        /// PayBazar only applies to those two tabs.
        /// </summary>
        public bool WithInternet
        {
            get
            {
                if (tabActivation.SelectedIndex == 1) return rDongleInternet.Checked;
                else if (tabActivation.SelectedIndex == 2) return rWithInternet.Checked;
                else return true;
            }
        }
        /// <summary>
        /// Static, so the dongle-or-computer choice carries over to every later instance of this
        /// form in the process.
        /// </summary>
        private static bool withDongleX = true;
        /// <summary>
        /// Reads the dongle through the net service, retrying once if the first call throws; a
        /// second failure propagates to the caller. The '$'-separated reply becomes a Dongle, and
        /// error code 10 makes the method restart the dongle service on the server before returning
        /// the same Dongle.
        /// </summary>
        public static Dongle GetDongle(string Key)
        {
            string Input = "";
            try
            {
                Input = Util.NetService.ReadDongle(Key);
            }
            catch
            {
                Input = Util.NetService.ReadDongle(Key);
            }
            Dongle Output = new Dongle(Input.Split('$'));
            if (Output.ErrorCode == 10)
            {
                // TimeSpan(long) counts 100 ns ticks, so the stop waits are 50000000 = 5 s and
                // 500000000 = 50 s, and the start waits are 3000000 = 0.3 s and 30000000 = 3 s.
                // Each catch repeats the call with the longer wait.
                ServiceController s = new ServiceController(Rule.DongleService);
                s.MachineName = Util.ServerIP;
                try
                {
                    s.Stop();
                    s.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(50000000)); 
                }
                catch
                {
                    s.Stop();
                    s.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(500000000)); 
                }
                try
                {
                    s.Start();
                    s.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(3000000)); 
                }
                catch
                {
                    s.Start();
                    s.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(30000000)); 
                }
            }
            return Output;
        }
        public static bool WithDongle
        {
            get { return withDongleX; }
            set { withDongleX = value; }
        }
        public bool WithSms
        {
            get 
            { 
                // On the computer tab this returns rComputerSms, so CheckSerial's SMS day decoding
                // depends on which tab is selected when it runs.
                if (tabActivation.SelectedIndex == 1) return rDongleSms.Checked;
                else if (tabActivation.SelectedIndex == 2) return rWithoutInternet.Checked; 
                else if (tabActivation.SelectedTab == tabComputer) return rComputerSms.Checked; 
                else return true;
            }
        }
        public string Serial
        {
            get 
            {
                if (tabActivation.SelectedIndex == 1) return txtDongleSerial.Text;
                else if (tabActivation.SelectedIndex == 2) return txtSerial.Text; 
                else return "";
            }
        }
        /// <summary>
        /// Cached dongle serial shared across instances; an empty string means "not read yet" and
        /// triggers GetDongleForActivate in the tab and radio handlers.
        /// </summary>
        private static string donlgeSerialX = "";
        public static string DongleSerial
        {
            get { return donlgeSerialX; }
            set { donlgeSerialX = value; }
        }       
        /// <summary>
        /// Recomputed on every access, so each use in GetSerial and GetDecSerial calls
        /// Activation.GetComputerSerial again.
        /// </summary>
        public static string ComputerSerial
        {
            get { return Activation.GetComputerSerial(); }
        }
        public string NetActivationCode
        {
            get
            {
                if (tabActivation.SelectedIndex == 1) return txtDongleNetCode.Text;
                else if (tabActivation.SelectedIndex == 2) return txtSerialNetCode.Text;
                else if (tabActivation.SelectedTab == tabComputer) return txtComputerNetCode.Text; else return "";
            }
        }
        /// <summary>
        /// Wired to Load by the designer; the DesignMode guard keeps dongle and web calls out of
        /// the designer.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            // The designer creates axTiny1 but adds it to no control collection, so it joins the
            // form here, before any dongle call can use it.
            this.Controls.Add(axTiny1);
            if (!WithDongle) { txtComputerSerial.Text = GetSerial(); }
            else { txtDongleSerial.Text = DongleSerial; }
            // Products are bound with xInt as the value, which is why the buy handlers can
            // int.Parse SelectedValue as a product id.
            cmbProduct.DataSource = Util.Products;
            cmbProduct.DisplayMember = "EngName";
            cmbProduct.ValueMember = "xInt";
            if (WithExpire) cmbProduct.SelectedIndex = 0;
        }
        /// <summary>
        /// Builds the displayed computer serial as the first four characters of the serial, a
        /// separator, the rest, another separator and the first product key, followed by two
        /// checksums. Each checksum is the sum of character codes mod 256: codes summing to 1000
        /// give 1000 % 256 = 232, which GetHexString formats. The second checksum covers F plus the
        /// first, so any edited character changes both.
        /// </summary>
        private string GetSerial()
        {
            string F = ComputerSerial.Substring(0, 4) + Rule.SplitChar + ComputerSerial.Substring(4) + Rule.SplitChar+ Util.Products[0].Key;
            byte HashByte = (byte)(F.ToCharArray().Sum(c => (int)c) % 256);
            string HashString = Activation.GetHexString(HashByte);
            string G = F + HashString;
            HashByte = (byte)(G.ToCharArray().Sum(c => (int)c) % 256);
            string HashString2 = Activation.GetHexString(HashByte);
            return F + HashString + HashString2;
        }        
        /// <summary>
        /// Despite its name this only closes the form; the designer points both the Cancel and OK
        /// buttons' Click here.
        /// </summary>
        private void frmActivate_Load(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Expects the serial box to hold a 9-character prefix that becomes 8 characters once
        /// separators are removed, then exactly 4 characters from index 10 onward; text shorter
        /// than 10 characters makes Substring throw. A product matches when its Checksum plus the
        /// prefix hash plus a hash over prefix + Checksum + prefix hash equals those 4 characters.
        /// The loop stops at the first match, and a failure shows Rule.ErrorSerial.
        /// </summary>
        private bool CheckSerialInput()
        {
            string G = txtSerial.Text.Substring(0, 9).Replace(Rule.SplitChar, "");
            string CheckSum = txtSerial.Text.Substring(10);
            if (G.Length != 8 || CheckSum.Length != 4)
            {
                DataAccess.Util.ShowBox(Rule.ErrorSerial);
                return false;
            }
            byte HashByte = (byte)(G.ToCharArray().Sum(c => (int)c) % 256);
            string HashString = Activation.GetHexString(HashByte);
            bool ok = false;
            foreach (ProductInfo p in Util.Products)
            {
                string H = G + p.Checksum + HashString;
                HashByte = (byte)(H.ToCharArray().Sum(c => (int)c) % 256);
                string HashString2 = Activation.GetHexString(HashByte);

                if (CheckSum == p.Checksum + HashString + HashString2) { ok = true; break; }
            }
            if(!ok)DataAccess.Util.ShowBox(Rule.ErrorSerial);
            return ok;
        }
        private void cmdShow_Click(object sender, EventArgs e)
        {
            // In dongle mode the typed serial is not validated here, and the displayed value is
            // simply the cached dongle serial.
            if (!WithDongle && !CheckSerialInput()) return;
            txtDecSerial.Text = GetDecSerial();
        }
        /// <summary>
        /// For a computer serial, hashes the whole computer serial plus the separator-free serial
        /// prefix plus the first product key, then hashes again with the first hash appended. The
        /// displayed string keeps separators and the raw 9-character prefix, but the hashes are
        /// taken over the separator-free text.
        /// </summary>
        private string GetDecSerial()
        {
            string merge_ComputerSerial = "";
            if (!WithDongle)
            {
                merge_ComputerSerial = ComputerSerial.Substring(0, 4) + ComputerSerial.Substring(4) + txtSerial.Text.Substring(0, 9).Replace(Rule.SplitChar, "");
                merge_ComputerSerial += Util.Products[0].Key;
                byte HashByte = (byte)(merge_ComputerSerial.ToCharArray().Sum(c => (int)c) % 256);
                string HashString1 = Activation.GetHexString(HashByte);
                string merge_ComputerSerial2 = merge_ComputerSerial + HashString1;
                HashByte = (byte)(merge_ComputerSerial2.ToCharArray().Sum(c => (int)c) % 256);
                string HashString2 = Activation.GetHexString(HashByte);
                string DecryptString = ComputerSerial.Substring(0, 4) + Rule.SplitChar + ComputerSerial.Substring(4) + Rule.SplitChar +
                    txtSerial.Text.Substring(0, 9) + Rule.SplitChar + Util.Products[0].Key + HashString1 + HashString2;

                return DecryptString;
            }
            else return DongleSerial;
        }
        /// <summary>
        /// Shared by both radios; each toggle raises it twice (one unchecks, one checks) and both
        /// calls set the same state, so the SMS panel and buyer panel always show opposite
        /// visibility.
        /// </summary>
        private void rWithoutInternet_CheckedChanged(object sender, EventArgs e)
        {
            pnlSerialSms.Visible = rWithoutInternet.Checked;
            pnlSerialBuyer.Visible = rWithInternet.Checked;
        }
        /// <summary>
        /// Logs the raw input before the try, so a logging failure reaches the caller; any later
        /// exception, including fewer than seven entries, returns null. Entry 0 must be "0", and
        /// entry 1 must be 19 characters for a computer serial or 14 for a dongle, otherwise the
        /// result is null. On success the result is the colon-separated string that CheckSerial
        /// parses.
        /// </summary>
        public string ActivateBySerial(object[] Input)
        {
            string xLog5 = Rule.iLog + String.Join(Rule.iSeper, Input);
            object xx5 = new dsPayTableAdapters.QueriesTableAdapter().spActivationLog_Insert(xLog5);
            try
            {
                string p1 = Input[0].ToString();
                string p2 = Input[1].ToString();
                string p3 = Input[2].ToString();
                string p4 = Input[3].ToString();
                string p5 = Input[4].ToString();
                string p6 = Input[5].ToString();
                string p7 = Input[6].ToString();
                if (!WithDongle)
                {
                    if (p2.Length != 19) return null;
                }
                else if (p2.Length != 14) return null;
                if (p1 == "0")
                {
                    string CompSerial = "";
                    string DngSerial = "";
                    if (!WithDongle)
                    {
                        // A combined 19-character value holds the computer part in characters 0..8
                        // and the serial part from index 10, each with separators removed.
                        DngSerial = p2.Substring(10).Replace(Rule.SplitChar, "");
                        CompSerial = p2.Substring(0, 9).Replace(Rule.SplitChar, "");
                    }
                    else
                    {
                        CompSerial = DongleSerial;
                        DngSerial = DongleSerial;
                    }
                    dsPay.tSerialDataTable dt = new dsPayTableAdapters.tSerialTableAdapter().GetDataBy(DngSerial);
                    dsPay.tProductDataTable PDR = new dsPay.tProductDataTable();
                    // If the serial is already on record and this identity has a paid level at
                    // least the product's xLevel, the existing activation code is returned (and
                    // logged) instead of creating a new order.
                    if (dt.Count > 0)
                    {
                        dsPayTableAdapters.tProductTableAdapter PA = new dsPayTableAdapters.tProductTableAdapter();
                        PDR = PA.GetDataBy(dt[0].xProduct_);
                        int Lvl = 0;
                        if (!WithDongle)Lvl = CheckLevel(CompSerial, PDR[0].xProductKind_);
                        else Lvl = CheckLevel(DongleSerial, PDR[0].xProductKind_);
                        if (Lvl > 0 && PDR[0].xLevel <= Lvl)
                        {
                            string ac2 = CheckActivation(new string[] { p1, CompSerial, PDR[0].xProductKind_.ToString() });
                            if(ac2!=null)
                            {
                                dsPayTableAdapters.QueriesTableAdapter QA = new dsPayTableAdapters.QueriesTableAdapter();
                                if (!WithDongle)
                                {
                                    object xx4 = QA.spActivationLog_Insert(CompSerial + Rule.SplitChar + DngSerial + Rule.SplitChar + p3 + Rule.SplitChar + p4 + Rule.SplitChar + p5 + Rule.SplitChar + p6 + Rule.SplitChar + p7);
                                }
                                else
                                {
                                    object xx4 = QA.spActivationLog_Insert(DngSerial + Rule.SplitChar + p3 + Rule.SplitChar + p4 + Rule.SplitChar + p5 + Rule.SplitChar + p6 + Rule.SplitChar + p7);
                                }
                                return ac2;
                            }
                        }
                    }
                    // For a computer serial, the serial must also be allowed for this computer;
                    // any first-cell value other than "True" returns ErrorCode.SpendSerial.
                    if (!WithDongle)
                    {
                        dsPayTableAdapters.spSerialCanActiveTableAdapter SA = new dsPayTableAdapters.spSerialCanActiveTableAdapter();
                        dsPay.spSerialCanActiveDataTable SDT = SA.GetData(DngSerial, CompSerial);
                        if (SDT.Rows[0][0].ToString()!="True")
                        {
                            return ErrorCode.SpendSerial;
                        }
                    }
                    //-------یافتن فروش
                    dsPayTableAdapters.spSerial_IsActiveTableAdapter AS = new dsPayTableAdapters.spSerial_IsActiveTableAdapter();
                    dsPay.spSerial_IsActiveDataTable AFTRAN = AS.GetData(DngSerial);
                    // No matching sale row returns ErrorCode.NoUsed, and a status other than 1 is
                    // returned as its number in text form, which the caller shows through
                    // CheckSerial.
                    if (AFTRAN.Count == 0) return ErrorCode.NoUsed;
                    if (AFTRAN.First().xStatus != 1) return AFTRAN.First().xStatus.ToString();
                    //-------
                    dsPayTableAdapters.spComputer_InsertTableAdapter CA = new dsPayTableAdapters.spComputer_InsertTableAdapter();
                    dsPay.spComputer_InsertDataTable CID = CA.GetData(CompSerial, "");
                    // Activation code is the hash of the product code followed by the computer
                    // serial, so the same serial on a different computer gives a different code.
                    // If no tSerial row was found earlier, PDR is empty and PDR[0] throws, so the
                    // catch yields null.
                    string hashCode = RenroVel.Activation.GetHash(PDR[0].xProductCode + CompSerial);
                    dsPayTableAdapters.tOrderComputerProductTableAdapter OP = new dsPayTableAdapters.tOrderComputerProductTableAdapter();
                    OP.Insert(null, CID[0].x_, AFTRAN[0].xProduct_, 0, hashCode, true, AFTRAN[0].Id, p3, "", DateTime.Now);
                    return PDR[0].xProductName + ":" + hashCode + ":" + AFTRAN[0]["xComputerCount"].ToString() + ":" + AFTRAN[0]["xCompanyCount"].ToString()
                        + ":" + AFTRAN[0]["ActiveModule"].ToString();
                } 
                return null;
            }
            catch { return null; }
        }
        /// <summary>
        /// Looks up a payment for the given serial and product kind when entry 0 is "0" and returns
        /// it in the colon format, or null when there is no row, entry 0 differs, or parsing
        /// throws.
        /// </summary>
        public string CheckActivation(string[] Input)
        {
            object xx = new dsPayTableAdapters.QueriesTableAdapter().spActivationLog_Insert(Rule.iLog + string.Join(Rule.iSeper, Input));
            try
            {
                string PayOrCode = Input[0].ToString();
                string ComputerSerial = Input[1].ToString();
                string ProductKind = Input[2].ToString();
                if (PayOrCode == "0")
                {
                    //بررسی پرداخت
                    dsPayTableAdapters.spOrder_CheckPaymentTableAdapter CPA = new dsPayTableAdapters.spOrder_CheckPaymentTableAdapter();
                    dsPay.spOrder_CheckPaymentDataTable CPDT = CPA.GetData(ComputerSerial,int.Parse(ProductKind));
                    if (CPDT.Count == 0)return null;
                    return CPDT[0].xProductName + ":" + CPDT[0].xActivationCode + ":" + CPDT[0]["xComputerCount"].ToString() 
                        + ":" + CPDT[0]["xCompanyCount"].ToString() + ":" + CPDT[0]["ActiveModule"].ToString();
                }
                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns the xLevel of the first payment row, or 0 when there is none or the query
        /// throws; ActivateBySerial treats 0 as "no paid level".
        /// </summary>
        public int CheckLevel(string ComputerSerial,int Product_)
        {
            try
            {
                //بررسی پرداخت
                dsPayTableAdapters.spOrder_CheckPaymentTableAdapter CPA = new dsPayTableAdapters.spOrder_CheckPaymentTableAdapter();
                dsPay.spOrder_CheckPaymentDataTable CPDT = CPA.GetData(ComputerSerial,Product_);
                if (CPDT.Count == 0) return 0;
                return CPDT[0].xLevel;
            }
            catch { return 0; }
        }               
        /// <summary>
        /// Click handler shared by the activate buttons on the dongle and serial tabs; the selected
        /// tab decides which inputs the properties return.
        /// </summary>
        private void PayBazar(object sender, EventArgs e)
        {
            if (!WithDongle && !CheckSerialInput()) return;
            if (WithInternet)
            {
                // Online activation needs at least a name and a mobile number; the email may be
                // empty.
                if((BuyerName == "" || BuyerMobile == ""))
                {
                    DialogResult dialogResult = DataAccess.Util.ShowBox("نام و شماره تلفن همراه را درج نمایید");
                    return;
                }
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    TeltevelWebService.PaymentSoapClient AWS = new TeltevelWebService.PaymentSoapClient();
                    TeltevelWebService.ArrayOfAnyType AT = new TeltevelWebService.ArrayOfAnyType();
                    AT.Add("0");
                    if (!WithDongle)
                    {
                        // Only the first 19 characters of the computer-based display serial are
                        // sent, matching the 19-character length ActivateBySerial accepts for a
                        // computer serial.
                        AT.Add(GetDecSerial().Substring(0, 19));
                    }
                    else
                    {
                        AT.Add(GetDecSerial());
                    }
                    AT.Add("");
                    AT.Add(BuyerName);
                    AT.Add(BuyerMobile);
                    AT.Add(BuyerEmail);
                    AT.Add(Activation.GetVisitorCode());
                    AT.Add(WithDongle);
                    // A null reply is reported as the service being unavailable. The SpendSerial
                    // and NoUsed codes get their own messages, and any other reply, including a
                    // status number, goes to CheckSerial.
                    string x = AWS.ActivateBySerial(AT);
                    this.Cursor = Cursors.Arrow;
                    if (x != null)
                    {
                        if (x == ErrorCode.SpendSerial)
                        {
                            DialogResult dialogResult = DataAccess.Util.ShowBox(Rule.ErrorSerial);
                            return;
                        }
                        else if (x == ErrorCode.NoUsed)
                        {
                            DialogResult dialogResult = DataAccess.Util.ShowBox(Rule.Err_TempSerialCodeNotWork);
                            return;
                        }
                        CheckSerial(x);
                        return;
                    }
                    DialogResult dialogResult2 = DataAccess.Util.ShowBox("در حال حاضر امکان دریافت سریال نیست لطفا بعدا تلاش نمایید");
                }
                catch (Exception err) { DataAccess.Activation.WriteSystemLog(err); }
            }
            else
            {
                // Offline activation builds the same "0:code:netcode" shape CheckSerial expects.
                // Here the net code sits in the computer-count field, and WithSms makes
                // CheckSerial decode it.
                if (tabActivation.SelectedIndex == 1) CheckSerial("0:" + txtDongleCode.Text + ":" + NetActivationCode);
                else if(tabActivation.SelectedIndex == 2) CheckSerial("0:" + txtSerialCode.Text + ":" + NetActivationCode);                
            }
        }
        private void cmdPayBazar_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// These buttons jump to tabs by index (1 dongle, 2 serial, 3 computer, 4 buy), which
        /// relies on the designer's page order.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            tabActivation.SelectedIndex = 2;
        }
        private void button6_Click(object sender, EventArgs e)
        {
            tabActivation.SelectedIndex = 1;
        }
        private void button7_Click(object sender, EventArgs e)
        {
            tabActivation.SelectedIndex = 4;
        }
        private void button8_Click(object sender, EventArgs e)
        {
            tabActivation.SelectedIndex = 3;
        }
        /// <summary>
        /// Asks the service for product info and shows the second ';'-separated field as a grouped
        /// integer, for example "x;1500000" shows as "1,500,000". A null reply leaves the price
        /// unchanged, and errors are only logged.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            try
            {
                TeltevelWebService.PaymentSoapClient PS = new TeltevelWebService.PaymentSoapClient();
                TeltevelWebService.ArrayOfAnyType AT = new TeltevelWebService.ArrayOfAnyType();
                AT.Add("0");
                AT.Add(cmbProduct.SelectedValue.ToString());
                string x = PS.GetProductInfo(AT);
                if (x == null)
                {
                    return;
                }
                else
                {
                    txtPrice.Text = int.Parse(x.Split(';')[1]).ToString("#,##0");
                }
            }
            catch (Exception err) { DataAccess.Activation.WriteSystemLog(err); }
        }
        private void button11_Click(object sender, EventArgs e)
        {
            // Unlike PayBazar, this checks the buy tab's own text boxes directly.
            if (txtBuyName.Text == "" || txtBuyMobile.Text == "")
            {
                DialogResult dialogResult = DataAccess.Util.ShowBox("نام و شماره تلفن همراه را درج نمایید");
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                TeltevelWebService.PaymentSoapClient PS = new TeltevelWebService.PaymentSoapClient();
                TeltevelWebService.ArrayOfAnyType AT = new TeltevelWebService.ArrayOfAnyType();
                AT.Add("0");
                if (!WithDongle) AT.Add(ComputerSerial);
                else AT.Add(DongleSerial);
                AT.Add(cmbProduct.SelectedValue.ToString());
                AT.Add(Activation.GetVisitorCode());
                AT.Add(txtBuyName.Text);
                AT.Add(txtBuyMobile.Text);
                AT.Add(txtBuyEmail.Text);
                AT.Add(Util.VisitorCode);
                // A null reply is an error. A reply starting with ":" skips payment and runs a
                // CheckActivation round trip. Any other reply is used as the order token in the
                // payment page address passed to the shell.
                string x = PS.AddOrder(AT);
                this.Cursor = Cursors.Arrow;
                if (x == null)
                {
                    DialogResult dialogResult = DataAccess.Util.ShowBox("خطا در فعالسازی لطفا با تولید کننده نرم افزار تماس بگیرید");
                    return;
                }
                else if (x.StartsWith(":"))
                {
                    bool? xx = ActivateOnline(false, int.Parse(cmbProduct.SelectedValue.ToString()));
                    return;
                }
                //بازکردن بانک ملت
                ProcessStartInfo info = new ProcessStartInfo("http://www.shop.example/006/PaymentMellatPage.aspx?mt=" + x);
                Process proc = new Process();
                proc.StartInfo = info;
                bool startResult = proc.Start();
            }
            catch (Exception err) { DataAccess.Activation.WriteSystemLog(err); }
        }
        /// <summary>
        /// Parses "result:code:computers:companies:modules". Missing or blank fields default to
        /// computers "0", companies "1" and modules "". A reply without any ':' is treated entirely
        /// as the activation code.
        /// </summary>
        private void CheckSerial(string x)
        {
            string Res = x;
            string ComputerCountRes = "";
            string CompanyCountRes = "";
            string ModulesRes = "";
            ProductInfo PI;
            if (x.Contains(":"))
            {
                string ActivateResult = x.Split(':')[0];
                Res = x.Split(':')[1].Replace(Rule.SplitChar, "");
                try
                {
                    ComputerCountRes = x.Split(':')[2].Replace(Rule.SplitChar, "").Trim();
                    ComputerCountRes = ComputerCountRes == "" ? "0" : ComputerCountRes;
                }
                catch
                {
                    ComputerCountRes = "0";
                }
                try
                {
                    CompanyCountRes = x.Split(':')[3].Replace(Rule.SplitChar, "").Trim();
                    CompanyCountRes = CompanyCountRes == "" ? "1" : CompanyCountRes;
                }
                catch
                {
                    CompanyCountRes = "1";
                }
                try
                {
                    ModulesRes = x.Split(':')[4].Replace(Rule.SplitChar, "").Trim();
                }
                catch
                {
                    ModulesRes = "";
                }
                // In SMS mode a 16-character computer-count field is decoded. Its first 14
                // characters must hash (character sum mod 256) to the character at index 14, and
                // the count is then found by searching days 1..100 for the one whose GetHash(day +
                // code characters 4..7) starts with those 14 characters.
                if (this.WithSms && ComputerCountRes.Replace(Rule.SplitChar, "").Trim() != "" && ComputerCountRes.Length == 16)
                {
                    ComputerCountRes = ComputerCountRes.Replace(Rule.SplitChar, "");
                    string val = ComputerCountRes.Substring(14, 1);
                    string MD2 = ComputerCountRes.Substring(0, 14);
                    byte HashByte = (byte)(MD2.ToCharArray().Sum(c => (int)c) % 256);
                    string HashString = Activation.GetHexString(HashByte);
                    if (HashString != val)
                    {
                        DialogResult dialogResult_ = MessageBox.Show(Rule.ErrorVal);
                        return;
                    }
                    int Day = 0;
                    bool Can = false;
                    // For example, if Day 3 matches, GetHash("3" + Res.Substring(4, 4)) starts
                    // with MD2 and the count becomes "3". If no day matches, the loop stops at 100
                    // and "100" is kept.
                    while (!Can && Day < 100)
                    {
                        Day++;
                        string MD = Activation.GetHash(Day + Res.Substring(4, 4)).Substring(0, 14);
                        Can = MD2.ToUpper() == MD.ToUpper();
                        ComputerCountRes = Day.ToString();
                    }
                }
            }
            // Validates the code against the dongle serial or the computer serial according to the
            // current static WithDongle, so that flag must already match the tab in use.
            PI = RenroVel.CheckSerial.CheckLevelByActivationCode(Res,WithDongle?DongleSerial:ComputerSerial, curProgramX);
            if (PI == null)
            {
                DialogResult dialogResult = DataAccess.Util.ShowBox("خطا در فعالسازی! سریال وارد شده صحیح نیست تذکر: رمز تایید سریال شامل حروف بزرگ و حروف انگلیسی و اعداد می باشد لطفا با دقت وارد نمایید");
            }
            else
            {
                xDurringActivation = true;
                // The confirmation shows the code in 4-character groups, so Res must be at least
                // 12 characters or Substring throws before anything is stored.
                DialogResult dialogResult = DataAccess.Util.ShowInfoBox("به همراه عزیز از استفاده ی شما از محصول " + PI.FaName + " تشکر می نماید\r\nکد فعالسازی وارد شده:  " +
                    Res.Substring(0, 4) + Rule.SplitChar + Res.Substring(4, 4) + Rule.SplitChar + Res.Substring(8, 4) + Rule.SplitChar + Res.Substring(12));
                // Everything is stored under PI.Key, in this order: code, then computer count,
                // then company count, then modules.
                RenroVel.CheckSerial.SetActivationCode(Res, PI.EngName.Replace(Rule.SplitChar, ""), PI.Key);
                RenroVel.CheckSerial.SetComputerCount(ComputerCountRes, PI.Key);
                RenroVel.CheckSerial.SetCompanyCount(CompanyCountRes, PI.Key);
                RenroVel.CheckSerial.SetActiveModules(ModulesRes, PI.Key);
                // Blocks the UI thread for 10 s while xDurringActivation is true, then clears it
                // and closes the dialog.
                System.Threading.Thread.Sleep(10000);
                xDurringActivation = false;
                this.Close();
            }
        }
        /// <summary>
        /// Pauses the net service's dongle timer and waits 2 s before taking the device, opens it
        /// with the primary serial number and then the new one. If both fail it recurses while
        /// TinyDongle.TinyError returns true, which stops and restarts the timer again on each
        /// pass. It writes Ymd to NTUser and reads it back, shows "WriteError" on a mismatch, and
        /// reports success as a zero TinyErrCode.
        /// </summary>
        private bool SetDongle(int Ymd)
        {
            Util.NetService.StopDongleTimerTemp();
            System.Threading.Thread.Sleep(2000);
            axTiny1.Initialize = false;
            axTiny1.FirstTinyHID(TinyDongle.SerialNumber);
            int x = axTiny1.TinyErrCode;
            if (x != 0)
            {
                axTiny1.FirstTinyHID(TinyDongle.SerialNumberNew);
                x = axTiny1.TinyErrCode;
                if (x != 0)
                {
                    if (TinyDongle.TinyError(ref x))
                        return SetDongle(Ymd);
                }
            }
            axTiny1.Initialize = true;
            axTiny1.NTUser = Ymd;
            if (axTiny1.NTUser != Ymd)
            {
                DialogResult xx = DataAccess.Util.ShowBox("WriteError");
            }
            Util.NetService.StartDongleTimerTemp();
            return axTiny1.TinyErrCode == 0;
        }
        /// <summary>
        /// DoEvents lets pending UI messages run before the blocking read, and the timer is paused
        /// so the service does not use the dongle at the same moment. Reading starts with key type
        /// 1, which selects PasswordNew.
        /// </summary>
        private string GetDongleForActivate()
        {
            System.Windows.Forms.Application.DoEvents();
            Util.NetService.StopDongleTimerTemp();
            string st = GetDongle(1, false);
            Util.NetService.StartDongleTimerTemp();
            return st;
        }
        /// <summary>
        /// Tries at most two passwords: a failure flips KeyType, waits 1 s and recurses once with
        /// tryAll true. A second failure switches from the serial tab to the dongle tab
        /// (re-entering tabActivation_SelectedIndexChanged), or on the computer tab checks
        /// rUseComputer (re-entering rSerialKind_CheckedChanged), then returns "". An exception
        /// while opening the device also returns "".
        /// </summary>
        private string GetDongle(int KeyType, bool tryAll)
        {
            int x = 0;
            try
            {
                axTiny1.Initialize = false;
                string Pass = KeyType == 0 ? TinyDongle.Password : TinyDongle.PasswordNew;
                axTiny1.FirstTinyHID(Pass);
                x = axTiny1.TinyErrCode;
            }
            catch
            {
                x = 1;
                return "";
            }
            if (x != 0)
            {
                axTiny1.Initialize = false;
                KeyType = KeyType == 0 ? 1 : 0;
                System.Threading.Thread.Sleep(1000);
                if (tryAll)
                {
                    if (tabActivation.SelectedIndex == 2) tabActivation.SelectedIndex = 1;
                    else if (tabActivation.SelectedTab == tabComputer) rUseComputer.Checked = true;
                    return "";
                }                
                return GetDongle(KeyType, true);
            }
            axTiny1.Initialize = true;
            string ST = "";
            if (axTiny1.TinyErrCode == 0) ST = axTiny1.GetSerialNumberHID();
            axTiny1.Initialize=false;
            return ST;
        }
        /// <summary>
        /// Returns true when the service replied and CheckSerial ran, false on a null reply, and
        /// null when the call threw and was logged. Callers show their error message only for
        /// false. isByPayOrder selects CheckPayment instead of CheckActivation.
        /// </summary>
        private bool? ActivateOnline(bool isByPayOrder, int Product_)
        {
            try
            {
                TeltevelWebService.PaymentSoapClient PS = new TeltevelWebService.PaymentSoapClient();
                TeltevelWebService.ArrayOfAnyType AT = new TeltevelWebService.ArrayOfAnyType();
                AT.Add("0");
                if (!WithDongle) AT.Add(ComputerSerial);
                else AT.Add(DongleSerial);
                AT.Add(Product_.ToString());
                string x = "";
                if (isByPayOrder) x = PS.CheckPayment(AT);
                else x = PS.CheckActivation(AT);
                if (x != null)
                {
                    CheckSerial(x);return true;
                }
                return false;
            }
            catch (Exception err) {DataAccess.Activation.WriteSystemLog(err);return null;}
        }
        private void button4_Click(object sender, EventArgs e)
        {
            bool? x = ActivateOnline(true, int.Parse(cmbProduct.SelectedValue.ToString()));
            if(x.HasValue && x.Value == false)
                DataAccess.Util.ShowBox("خطا در فعالسازی لطفا با تولید کننده نرم افزار تماس بگیرید");
        }
        /// <summary>
        /// On the online path a result of true or null (exception) both fall into the else branch,
        /// which then re-applies the serial kind chosen by the radios.
        /// </summary>
        private void cmdActivateComputer_Click(object sender, EventArgs e)
        {
            if (rComputerInternet.Checked)
            {
                bool? x = ActivateOnline(false, ProductKindX);
                if(x.HasValue && x.Value == false)
                    DataAccess.Util.ShowBox("خطا در فعالسازی ممکن است سیستم شما به اینترنت دسترسی نداشته باشد");
                else
                {
                    if (rUseDongle.Checked)
                    {
                        // The chained assignment fills both the cache and the text box with the
                        // dongle read, but only when no dongle serial is cached yet.
                        if (DongleSerial == "") DongleSerial = txtComputerSerial.Text = GetDongleForActivate();
                        WithDongle = true;
                    }
                    else if (rUseComputer.Checked)
                    {
                        txtComputerSerial.Text = GetSerial();
                        WithDongle = false;
                    }
                }
            }
            else 
                CheckSerial("0:" + txtComputerCode.Text + ":" + NetActivationCode);
        }
        private void rComputerSms_CheckedChanged(object sender, EventArgs e)
        {
            pnlComputerSms.Visible = rComputerSms.Checked;
        }    
        private void rInternet_CheckedChanged(object sender, EventArgs e)
        {
            pnlDongleSms.Visible = rDongleSms.Checked;
            pnlDongleBuyer.Visible = rDongleInternet.Checked;
        }
        //سریال سخت افزاری انتخاب
        private void rSerialKind_CheckedChanged(object sender, EventArgs e)
        {
            if (rUseDongle.Checked)
            {
                WithDongle = true;
                if (DongleSerial == "") DongleSerial = GetDongleForActivate();
                // WithDongle can be false here again because a failed read inside
                // GetDongleForActivate may check rUseComputer, which re-enters this handler and
                // switches to computer mode.
                if (WithDongle) txtComputerSerial.Text = DongleSerial;
            }
            else if (rUseComputer.Checked)
            {
                WithDongle = false;
                txtComputerSerial.Text = GetSerial();
            }
        }
        /// <summary>
        /// Entering the dongle tab forces dongle mode and shows the cached serial, reading the
        /// device only when the cache is empty. Entering the serial tab forces computer mode, and
        /// the computer tab applies its own radio choice.
        /// </summary>
        private void tabActivation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabActivation.SelectedIndex == 1)
            {
                WithDongle = true;
                if (DongleSerial == "") DongleSerial = txtDongleSerial.Text = GetDongleForActivate();
                else txtDongleSerial.Text = DongleSerial;                    
            }
            if (tabActivation.SelectedIndex == 2)
            {
                WithDongle = false;
                txtComputerSerial.Text = GetSerial();
            }
            if (tabActivation.SelectedTab == tabComputer) rSerialKind_CheckedChanged(sender, e);
        }
        /// <summary>
        /// Always rereads the device and overwrites the cache, even when a value is already cached;
        /// a failed read leaves both empty.
        /// </summary>
        private void cmdReadDongle_Click(object sender, EventArgs e)
        {
            DongleSerial = txtDongleSerial.Text = GetDongleForActivate();
        }
    }
}

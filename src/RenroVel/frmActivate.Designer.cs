namespace RenroVel
{
    partial class frmActivate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivate));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabActivation = new System.Windows.Forms.TabControl();
            this.tabStart = new System.Windows.Forms.TabPage();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.lblStartInfo = new System.Windows.Forms.Label();
            this.lblStartNote = new System.Windows.Forms.Label();
            this.tabDongle = new System.Windows.Forms.TabPage();
            this.cmdReadDongle = new System.Windows.Forms.Button();
            this.lblDongleInfo = new System.Windows.Forms.Label();
            this.rDongleInternet = new System.Windows.Forms.RadioButton();
            this.txtDongleSerial = new System.Windows.Forms.MaskedTextBox();
            this.rDongleSms = new System.Windows.Forms.RadioButton();
            this.lblDongleSerial = new System.Windows.Forms.Label();
            this.cmdActivateDongle = new System.Windows.Forms.Button();
            this.pnlDongleSms = new System.Windows.Forms.Panel();
            this.lblDongleNetCode = new System.Windows.Forms.Label();
            this.txtDongleNetCode = new System.Windows.Forms.MaskedTextBox();
            this.txtDongleCode = new System.Windows.Forms.MaskedTextBox();
            this.lblDongleCode = new System.Windows.Forms.Label();
            this.pnlDongleBuyer = new System.Windows.Forms.Panel();
            this.txtDongleEmail = new System.Windows.Forms.TextBox();
            this.lblDongleEmail = new System.Windows.Forms.Label();
            this.txtDongleMobile = new System.Windows.Forms.TextBox();
            this.lblDongleMobile = new System.Windows.Forms.Label();
            this.txtDongleName = new System.Windows.Forms.TextBox();
            this.lblDongleName = new System.Windows.Forms.Label();
            this.tabSerial = new System.Windows.Forms.TabPage();
            this.pnlSerialBuyer = new System.Windows.Forms.Panel();
            this.txtSerialEmail = new System.Windows.Forms.TextBox();
            this.lblSerialEmail = new System.Windows.Forms.Label();
            this.txtSerialMobile = new System.Windows.Forms.TextBox();
            this.lblSerialMobile = new System.Windows.Forms.Label();
            this.txtSerialName = new System.Windows.Forms.TextBox();
            this.lblSerialName = new System.Windows.Forms.Label();
            this.cmdActivateSerial = new System.Windows.Forms.Button();
            this.pnlSerialSms = new System.Windows.Forms.Panel();
            this.lblSerialNetCode = new System.Windows.Forms.Label();
            this.txtSerialNetCode = new System.Windows.Forms.MaskedTextBox();
            this.txtSerialCode = new System.Windows.Forms.MaskedTextBox();
            this.lblDecSerial = new System.Windows.Forms.Label();
            this.cmdShow = new System.Windows.Forms.Button();
            this.txtDecSerial = new System.Windows.Forms.TextBox();
            this.lblSerialActivationCode = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.MaskedTextBox();
            this.lblSerialInfo = new System.Windows.Forms.Label();
            this.rWithInternet = new System.Windows.Forms.RadioButton();
            this.rWithoutInternet = new System.Windows.Forms.RadioButton();
            this.lblSerial = new System.Windows.Forms.Label();
            this.tabComputer = new System.Windows.Forms.TabPage();
            this.lblComputerSerial = new System.Windows.Forms.Label();
            this.txtComputerSerial = new System.Windows.Forms.TextBox();
            this.grpSerialKind = new System.Windows.Forms.GroupBox();
            this.rUseComputer = new System.Windows.Forms.RadioButton();
            this.rUseDongle = new System.Windows.Forms.RadioButton();
            this.pnlComputerSms = new System.Windows.Forms.Panel();
            this.txtComputerNetCode = new System.Windows.Forms.MaskedTextBox();
            this.lblComputerNetCode = new System.Windows.Forms.Label();
            this.lblComputerActivationCode = new System.Windows.Forms.Label();
            this.txtComputerCode = new System.Windows.Forms.MaskedTextBox();
            this.rComputerInternet = new System.Windows.Forms.RadioButton();
            this.cmdActivateComputer = new System.Windows.Forms.Button();
            this.rComputerSms = new System.Windows.Forms.RadioButton();
            this.lblComputerInfo = new System.Windows.Forms.Label();
            this.tabBuy = new System.Windows.Forms.TabPage();
            this.button10 = new System.Windows.Forms.Button();
            this.cmbProduct = new System.Windows.Forms.ComboBox();
            this.lblBuyInfo = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.picBank = new System.Windows.Forms.PictureBox();
            this.rBank = new System.Windows.Forms.RadioButton();
            this.txtBuyEmail = new System.Windows.Forms.TextBox();
            this.lblBuyEmail = new System.Windows.Forms.Label();
            this.lblBuyNote = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtBuyMobile = new System.Windows.Forms.TextBox();
            this.lblBuyMobile = new System.Windows.Forms.Label();
            this.txtBuyName = new System.Windows.Forms.TextBox();
            this.lblBuyName = new System.Windows.Forms.Label();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.lblPrice = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.button11 = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.axTiny1 = new AxTINYLib.AxTiny();
            this.tabActivation.SuspendLayout();
            this.tabStart.SuspendLayout();
            this.tabDongle.SuspendLayout();
            this.pnlDongleSms.SuspendLayout();
            this.pnlDongleBuyer.SuspendLayout();
            this.tabSerial.SuspendLayout();
            this.pnlSerialBuyer.SuspendLayout();
            this.pnlSerialSms.SuspendLayout();
            this.tabComputer.SuspendLayout();
            this.grpSerialKind.SuspendLayout();
            this.pnlComputerSms.SuspendLayout();
            this.tabBuy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axTiny1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 396);
            this.btnCancel.Name = DataAccess.Resources.GetString(2511);
            this.btnCancel.Size = new System.Drawing.Size(82, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = DataAccess.Resources.GetString(2530);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.frmActivate_Load);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(102, 396);
            this.btnOk.Name = DataAccess.Resources.GetString(2537);
            this.btnOk.Size = new System.Drawing.Size(82, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = DataAccess.Resources.GetString(2548);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.frmActivate_Load);
            // 
            // tabActivation
            // 
            this.tabActivation.Controls.Add(this.tabStart);
            this.tabActivation.Controls.Add(this.tabDongle);
            this.tabActivation.Controls.Add(this.tabSerial);
            this.tabActivation.Controls.Add(this.tabComputer);
            this.tabActivation.Controls.Add(this.tabBuy);
            this.tabActivation.Location = new System.Drawing.Point(12, 12);
            this.tabActivation.Name = DataAccess.Resources.GetString(2559);
            this.tabActivation.SelectedIndex = 0;
            this.tabActivation.Size = new System.Drawing.Size(708, 378);
            this.tabActivation.TabIndex = 0;
            this.tabActivation.SelectedIndexChanged += new System.EventHandler(this.tabActivation_SelectedIndexChanged);
            // 
            // tabStart
            // 
            this.tabStart.Controls.Add(this.button8);
            this.tabStart.Controls.Add(this.button7);
            this.tabStart.Controls.Add(this.button5);
            this.tabStart.Controls.Add(this.button6);
            this.tabStart.Controls.Add(this.lblStartInfo);
            this.tabStart.Controls.Add(this.lblStartNote);
            this.tabStart.Location = new System.Drawing.Point(4, 25);
            this.tabStart.Name = DataAccess.Resources.GetString(2582);
            this.tabStart.Padding = new System.Windows.Forms.Padding(3);
            this.tabStart.Size = new System.Drawing.Size(700, 349);
            this.tabStart.TabIndex = 0;
            this.tabStart.Text = DataAccess.Resources.GetString(2599);
            this.tabStart.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button8.Location = new System.Drawing.Point(4, 218);
            this.button8.Name = DataAccess.Resources.GetString(2612);
            this.button8.Size = new System.Drawing.Size(167, 24);
            this.button8.TabIndex = 27;
            this.button8.Text = DataAccess.Resources.GetString(2627);
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button7.Location = new System.Drawing.Point(4, 280);
            this.button7.Name = DataAccess.Resources.GetString(2656);
            this.button7.Size = new System.Drawing.Size(167, 24);
            this.button7.TabIndex = 26;
            this.button7.Text = DataAccess.Resources.GetString(2671);
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button5.Location = new System.Drawing.Point(4, 134);
            this.button5.Name = DataAccess.Resources.GetString(2698);
            this.button5.Size = new System.Drawing.Size(167, 24);
            this.button5.TabIndex = 25;
            this.button5.Text = DataAccess.Resources.GetString(2719);
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button6.Location = new System.Drawing.Point(6, 57);
            this.button6.Name = DataAccess.Resources.GetString(2756);
            this.button6.Size = new System.Drawing.Size(167, 24);
            this.button6.TabIndex = 24;
            this.button6.Text = DataAccess.Resources.GetString(2793);
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // lblStartInfo
            // 
            this.lblStartInfo.Location = new System.Drawing.Point(3, 3);
            this.lblStartInfo.Name = DataAccess.Resources.GetString(2842);
            this.lblStartInfo.Size = new System.Drawing.Size(694, 282);
            this.lblStartInfo.TabIndex = 23;
            this.lblStartInfo.Text = resources.GetString(DataAccess.Resources.GetString(2855));
            // 
            // lblStartNote
            // 
            this.lblStartNote.Location = new System.Drawing.Point(3, 274);
            this.lblStartNote.Name = DataAccess.Resources.GetString(2878);
            this.lblStartNote.Size = new System.Drawing.Size(694, 72);
            this.lblStartNote.TabIndex = 28;
            this.lblStartNote.Text = DataAccess.Resources.GetString(2893);
            this.lblStartNote.Visible = false;
            // 
            // tabDongle
            // 
            this.tabDongle.Controls.Add(this.cmdReadDongle);
            this.tabDongle.Controls.Add(this.lblDongleInfo);
            this.tabDongle.Controls.Add(this.rDongleInternet);
            this.tabDongle.Controls.Add(this.txtDongleSerial);
            this.tabDongle.Controls.Add(this.rDongleSms);
            this.tabDongle.Controls.Add(this.lblDongleSerial);
            this.tabDongle.Controls.Add(this.cmdActivateDongle);
            this.tabDongle.Controls.Add(this.pnlDongleSms);
            this.tabDongle.Controls.Add(this.pnlDongleBuyer);
            this.tabDongle.Location = new System.Drawing.Point(4, 25);
            this.tabDongle.Name = DataAccess.Resources.GetString(3231);
            this.tabDongle.Padding = new System.Windows.Forms.Padding(3);
            this.tabDongle.Size = new System.Drawing.Size(700, 349);
            this.tabDongle.TabIndex = 4;
            this.tabDongle.Text = DataAccess.Resources.GetString(3248);
            this.tabDongle.UseVisualStyleBackColor = true;
            // 
            // cmdReadDongle
            // 
            this.cmdReadDongle.Image = ((System.Drawing.Image)(resources.GetObject(DataAccess.Resources.GetString(3295))));
            this.cmdReadDongle.Location = new System.Drawing.Point(391, 178);
            this.cmdReadDongle.Name = DataAccess.Resources.GetString(3322);
            this.cmdReadDongle.Size = new System.Drawing.Size(24, 23);
            this.cmdReadDongle.TabIndex = 35;
            this.cmdReadDongle.UseVisualStyleBackColor = true;
            this.cmdReadDongle.Click += new System.EventHandler(this.cmdReadDongle_Click);
            // 
            // lblDongleInfo
            // 
            this.lblDongleInfo.Location = new System.Drawing.Point(6, 11);
            this.lblDongleInfo.Name = DataAccess.Resources.GetString(3337);
            this.lblDongleInfo.Size = new System.Drawing.Size(688, 158);
            this.lblDongleInfo.TabIndex = 34;
            this.lblDongleInfo.Text = resources.GetString(DataAccess.Resources.GetString(3352));
            // 
            // rDongleInternet
            // 
            this.rDongleInternet.AutoSize = true;
            this.rDongleInternet.Checked = true;
            this.rDongleInternet.Location = new System.Drawing.Point(509, 213);
            this.rDongleInternet.Name = DataAccess.Resources.GetString(3377);
            this.rDongleInternet.Size = new System.Drawing.Size(170, 20);
            this.rDongleInternet.TabIndex = 28;
            this.rDongleInternet.TabStop = true;
            this.rDongleInternet.Text = DataAccess.Resources.GetString(3418);
            this.rDongleInternet.UseVisualStyleBackColor = true;
            this.rDongleInternet.CheckedChanged += new System.EventHandler(this.rInternet_CheckedChanged);
            // 
            // txtDongleSerial
            // 
            this.txtDongleSerial.Location = new System.Drawing.Point(417, 178);
            this.txtDongleSerial.Mask = DataAccess.Resources.GetString(3469);
            this.txtDongleSerial.Name = DataAccess.Resources.GetString(3500);
            this.txtDongleSerial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDongleSerial.Size = new System.Drawing.Size(159, 23);
            this.txtDongleSerial.TabIndex = 27;
            this.txtDongleSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // rDongleSms
            // 
            this.rDongleSms.AutoSize = true;
            this.rDongleSms.Location = new System.Drawing.Point(196, 213);
            this.rDongleSms.Name = DataAccess.Resources.GetString(3529);
            this.rDongleSms.Size = new System.Drawing.Size(219, 20);
            this.rDongleSms.TabIndex = 29;
            this.rDongleSms.Text = DataAccess.Resources.GetString(3560);
            this.rDongleSms.UseVisualStyleBackColor = true;
            this.rDongleSms.CheckedChanged += new System.EventHandler(this.rInternet_CheckedChanged);
            // 
            // lblDongleSerial
            // 
            this.lblDongleSerial.AutoSize = true;
            this.lblDongleSerial.Location = new System.Drawing.Point(595, 181);
            this.lblDongleSerial.Name = DataAccess.Resources.GetString(3627);
            this.lblDongleSerial.Size = new System.Drawing.Size(87, 16);
            this.lblDongleSerial.TabIndex = 32;
            this.lblDongleSerial.Text = DataAccess.Resources.GetString(3642);
            // 
            // cmdActivateDongle
            // 
            this.cmdActivateDongle.Location = new System.Drawing.Point(6, 308);
            this.cmdActivateDongle.Name = DataAccess.Resources.GetString(3667);
            this.cmdActivateDongle.Size = new System.Drawing.Size(147, 35);
            this.cmdActivateDongle.TabIndex = 33;
            this.cmdActivateDongle.Text = DataAccess.Resources.GetString(3682);
            this.cmdActivateDongle.UseVisualStyleBackColor = true;
            this.cmdActivateDongle.Click += new System.EventHandler(this.PayBazar);
            // 
            // pnlDongleSms
            // 
            this.pnlDongleSms.Controls.Add(this.lblDongleNetCode);
            this.pnlDongleSms.Controls.Add(this.txtDongleNetCode);
            this.pnlDongleSms.Controls.Add(this.txtDongleCode);
            this.pnlDongleSms.Controls.Add(this.lblDongleCode);
            this.pnlDongleSms.Location = new System.Drawing.Point(7, 239);
            this.pnlDongleSms.Name = DataAccess.Resources.GetString(3701);
            this.pnlDongleSms.Size = new System.Drawing.Size(476, 104);
            this.pnlDongleSms.TabIndex = 31;
            this.pnlDongleSms.Visible = false;
            // 
            // lblDongleNetCode
            // 
            this.lblDongleNetCode.AutoSize = true;
            this.lblDongleNetCode.Location = new System.Drawing.Point(348, 62);
            this.lblDongleNetCode.Name = DataAccess.Resources.GetString(3714);
            this.lblDongleNetCode.Size = new System.Drawing.Size(122, 16);
            this.lblDongleNetCode.TabIndex = 31;
            this.lblDongleNetCode.Text = DataAccess.Resources.GetString(3729);
            // 
            // txtDongleNetCode
            // 
            this.txtDongleNetCode.Location = new System.Drawing.Point(159, 57);
            this.txtDongleNetCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtDongleNetCode.Name = DataAccess.Resources.GetString(3807);
            this.txtDongleNetCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDongleNetCode.Size = new System.Drawing.Size(183, 23);
            this.txtDongleNetCode.TabIndex = 30;
            this.txtDongleNetCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDongleCode
            // 
            this.txtDongleCode.Location = new System.Drawing.Point(159, 19);
            this.txtDongleCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtDongleCode.Name = DataAccess.Resources.GetString(3864);
            this.txtDongleCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDongleCode.Size = new System.Drawing.Size(183, 23);
            this.txtDongleCode.TabIndex = 27;
            this.txtDongleCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDongleCode
            // 
            this.lblDongleCode.AutoSize = true;
            this.lblDongleCode.Location = new System.Drawing.Point(384, 26);
            this.lblDongleCode.Name = DataAccess.Resources.GetString(3909);
            this.lblDongleCode.Size = new System.Drawing.Size(86, 16);
            this.lblDongleCode.TabIndex = 14;
            this.lblDongleCode.Text = DataAccess.Resources.GetString(3924);
            // 
            // pnlDongleBuyer
            // 
            this.pnlDongleBuyer.Controls.Add(this.txtDongleEmail);
            this.pnlDongleBuyer.Controls.Add(this.lblDongleEmail);
            this.pnlDongleBuyer.Controls.Add(this.txtDongleMobile);
            this.pnlDongleBuyer.Controls.Add(this.lblDongleMobile);
            this.pnlDongleBuyer.Controls.Add(this.txtDongleName);
            this.pnlDongleBuyer.Controls.Add(this.lblDongleName);
            this.pnlDongleBuyer.Location = new System.Drawing.Point(171, 239);
            this.pnlDongleBuyer.Name = DataAccess.Resources.GetString(3951);
            this.pnlDongleBuyer.Size = new System.Drawing.Size(508, 92);
            this.pnlDongleBuyer.TabIndex = 30;
            // 
            // txtDongleEmail
            // 
            this.txtDongleEmail.Location = new System.Drawing.Point(3, 61);
            this.txtDongleEmail.MaxLength = 50;
            this.txtDongleEmail.Name = DataAccess.Resources.GetString(3964);
            this.txtDongleEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDongleEmail.Size = new System.Drawing.Size(309, 23);
            this.txtDongleEmail.TabIndex = 2;
            // 
            // lblDongleEmail
            // 
            this.lblDongleEmail.AutoSize = true;
            this.lblDongleEmail.Location = new System.Drawing.Point(318, 64);
            this.lblDongleEmail.Name = DataAccess.Resources.GetString(4001);
            this.lblDongleEmail.Size = new System.Drawing.Size(185, 16);
            this.lblDongleEmail.TabIndex = 54;
            this.lblDongleEmail.Text = DataAccess.Resources.GetString(4016);
            // 
            // txtDongleMobile
            // 
            this.txtDongleMobile.Location = new System.Drawing.Point(3, 32);
            this.txtDongleMobile.MaxLength = 20;
            this.txtDongleMobile.Name = DataAccess.Resources.GetString(4075);
            this.txtDongleMobile.Size = new System.Drawing.Size(309, 23);
            this.txtDongleMobile.TabIndex = 1;
            // 
            // lblDongleMobile
            // 
            this.lblDongleMobile.AutoSize = true;
            this.lblDongleMobile.Location = new System.Drawing.Point(338, 35);
            this.lblDongleMobile.Name = DataAccess.Resources.GetString(4114);
            this.lblDongleMobile.Size = new System.Drawing.Size(165, 16);
            this.lblDongleMobile.TabIndex = 53;
            this.lblDongleMobile.Text = DataAccess.Resources.GetString(4129);
            // 
            // txtDongleName
            // 
            this.txtDongleName.Location = new System.Drawing.Point(3, 3);
            this.txtDongleName.MaxLength = 100;
            this.txtDongleName.Name = DataAccess.Resources.GetString(4182);
            this.txtDongleName.Size = new System.Drawing.Size(309, 23);
            this.txtDongleName.TabIndex = 0;
            // 
            // lblDongleName
            // 
            this.lblDongleName.AutoSize = true;
            this.lblDongleName.Location = new System.Drawing.Point(386, 6);
            this.lblDongleName.Name = DataAccess.Resources.GetString(4217);
            this.lblDongleName.Size = new System.Drawing.Size(117, 16);
            this.lblDongleName.TabIndex = 52;
            this.lblDongleName.Text = DataAccess.Resources.GetString(4232);
            // 
            // tabSerial
            // 
            this.tabSerial.Controls.Add(this.pnlSerialBuyer);
            this.tabSerial.Controls.Add(this.cmdActivateSerial);
            this.tabSerial.Controls.Add(this.pnlSerialSms);
            this.tabSerial.Controls.Add(this.txtSerial);
            this.tabSerial.Controls.Add(this.lblSerialInfo);
            this.tabSerial.Controls.Add(this.rWithInternet);
            this.tabSerial.Controls.Add(this.rWithoutInternet);
            this.tabSerial.Controls.Add(this.lblSerial);
            this.tabSerial.Location = new System.Drawing.Point(4, 25);
            this.tabSerial.Name = DataAccess.Resources.GetString(4273);
            this.tabSerial.Padding = new System.Windows.Forms.Padding(3);
            this.tabSerial.Size = new System.Drawing.Size(700, 349);
            this.tabSerial.TabIndex = 1;
            this.tabSerial.Text = DataAccess.Resources.GetString(4290);
            this.tabSerial.UseVisualStyleBackColor = true;
            // 
            // pnlSerialBuyer
            // 
            this.pnlSerialBuyer.Controls.Add(this.txtSerialEmail);
            this.pnlSerialBuyer.Controls.Add(this.lblSerialEmail);
            this.pnlSerialBuyer.Controls.Add(this.txtSerialMobile);
            this.pnlSerialBuyer.Controls.Add(this.lblSerialMobile);
            this.pnlSerialBuyer.Controls.Add(this.txtSerialName);
            this.pnlSerialBuyer.Controls.Add(this.lblSerialName);
            this.pnlSerialBuyer.Location = new System.Drawing.Point(171, 239);
            this.pnlSerialBuyer.Name = DataAccess.Resources.GetString(4325);
            this.pnlSerialBuyer.Size = new System.Drawing.Size(508, 92);
            this.pnlSerialBuyer.TabIndex = 3;
            // 
            // txtSerialEmail
            // 
            this.txtSerialEmail.Location = new System.Drawing.Point(3, 61);
            this.txtSerialEmail.MaxLength = 50;
            this.txtSerialEmail.Name = DataAccess.Resources.GetString(4338);
            this.txtSerialEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSerialEmail.Size = new System.Drawing.Size(309, 23);
            this.txtSerialEmail.TabIndex = 2;
            // 
            // lblSerialEmail
            // 
            this.lblSerialEmail.AutoSize = true;
            this.lblSerialEmail.Location = new System.Drawing.Point(318, 64);
            this.lblSerialEmail.Name = DataAccess.Resources.GetString(4365);
            this.lblSerialEmail.Size = new System.Drawing.Size(185, 16);
            this.lblSerialEmail.TabIndex = 54;
            this.lblSerialEmail.Text = DataAccess.Resources.GetString(4016);
            // 
            // txtSerialMobile
            // 
            this.txtSerialMobile.Location = new System.Drawing.Point(3, 32);
            this.txtSerialMobile.MaxLength = 20;
            this.txtSerialMobile.Name = DataAccess.Resources.GetString(4380);
            this.txtSerialMobile.Size = new System.Drawing.Size(309, 23);
            this.txtSerialMobile.TabIndex = 1;
            // 
            // lblSerialMobile
            // 
            this.lblSerialMobile.AutoSize = true;
            this.lblSerialMobile.Location = new System.Drawing.Point(338, 35);
            this.lblSerialMobile.Name = DataAccess.Resources.GetString(4409);
            this.lblSerialMobile.Size = new System.Drawing.Size(165, 16);
            this.lblSerialMobile.TabIndex = 53;
            this.lblSerialMobile.Text = DataAccess.Resources.GetString(4129);
            // 
            // txtSerialName
            // 
            this.txtSerialName.Location = new System.Drawing.Point(3, 3);
            this.txtSerialName.MaxLength = 100;
            this.txtSerialName.Name = DataAccess.Resources.GetString(4424);
            this.txtSerialName.Size = new System.Drawing.Size(309, 23);
            this.txtSerialName.TabIndex = 0;
            // 
            // lblSerialName
            // 
            this.lblSerialName.AutoSize = true;
            this.lblSerialName.Location = new System.Drawing.Point(386, 6);
            this.lblSerialName.Name = DataAccess.Resources.GetString(4449);
            this.lblSerialName.Size = new System.Drawing.Size(117, 16);
            this.lblSerialName.TabIndex = 52;
            this.lblSerialName.Text = DataAccess.Resources.GetString(4232);
            // 
            // cmdActivateSerial
            // 
            this.cmdActivateSerial.Location = new System.Drawing.Point(6, 308);
            this.cmdActivateSerial.Name = DataAccess.Resources.GetString(4464);
            this.cmdActivateSerial.Size = new System.Drawing.Size(147, 35);
            this.cmdActivateSerial.TabIndex = 5;
            this.cmdActivateSerial.Text = DataAccess.Resources.GetString(3682);
            this.cmdActivateSerial.UseVisualStyleBackColor = true;
            this.cmdActivateSerial.Click += new System.EventHandler(this.PayBazar);
            // 
            // pnlSerialSms
            // 
            this.pnlSerialSms.Controls.Add(this.lblSerialNetCode);
            this.pnlSerialSms.Controls.Add(this.txtSerialNetCode);
            this.pnlSerialSms.Controls.Add(this.txtSerialCode);
            this.pnlSerialSms.Controls.Add(this.lblDecSerial);
            this.pnlSerialSms.Controls.Add(this.cmdShow);
            this.pnlSerialSms.Controls.Add(this.txtDecSerial);
            this.pnlSerialSms.Controls.Add(this.lblSerialActivationCode);
            this.pnlSerialSms.Location = new System.Drawing.Point(7, 239);
            this.pnlSerialSms.Name = DataAccess.Resources.GetString(4497);
            this.pnlSerialSms.Size = new System.Drawing.Size(476, 106);
            this.pnlSerialSms.TabIndex = 4;
            this.pnlSerialSms.Visible = false;
            // 
            // lblSerialNetCode
            // 
            this.lblSerialNetCode.AutoSize = true;
            this.lblSerialNetCode.Location = new System.Drawing.Point(343, 67);
            this.lblSerialNetCode.Name = DataAccess.Resources.GetString(4510);
            this.lblSerialNetCode.Size = new System.Drawing.Size(122, 16);
            this.lblSerialNetCode.TabIndex = 29;
            this.lblSerialNetCode.Text = DataAccess.Resources.GetString(3729);
            // 
            // txtSerialNetCode
            // 
            this.txtSerialNetCode.Location = new System.Drawing.Point(154, 64);
            this.txtSerialNetCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtSerialNetCode.Name = DataAccess.Resources.GetString(4525);
            this.txtSerialNetCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSerialNetCode.Size = new System.Drawing.Size(183, 23);
            this.txtSerialNetCode.TabIndex = 28;
            this.txtSerialNetCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSerialCode
            // 
            this.txtSerialCode.Location = new System.Drawing.Point(154, 32);
            this.txtSerialCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtSerialCode.Name = DataAccess.Resources.GetString(4582);
            this.txtSerialCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSerialCode.Size = new System.Drawing.Size(183, 23);
            this.txtSerialCode.TabIndex = 27;
            this.txtSerialCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDecSerial
            // 
            this.lblDecSerial.AutoSize = true;
            this.lblDecSerial.Location = new System.Drawing.Point(365, 7);
            this.lblDecSerial.Name = DataAccess.Resources.GetString(4615);
            this.lblDecSerial.Size = new System.Drawing.Size(100, 16);
            this.lblDecSerial.TabIndex = 12;
            this.lblDecSerial.Text = DataAccess.Resources.GetString(4628);
            // 
            // cmdShow
            // 
            this.cmdShow.Location = new System.Drawing.Point(3, 4);
            this.cmdShow.Name = DataAccess.Resources.GetString(4657);
            this.cmdShow.Size = new System.Drawing.Size(133, 24);
            this.cmdShow.TabIndex = 1;
            this.cmdShow.Text = DataAccess.Resources.GetString(4688);
            this.cmdShow.UseVisualStyleBackColor = true;
            this.cmdShow.Click += new System.EventHandler(this.cmdShow_Click);
            // 
            // txtDecSerial
            // 
            this.txtDecSerial.Location = new System.Drawing.Point(154, 3);
            this.txtDecSerial.Name = DataAccess.Resources.GetString(4727);
            this.txtDecSerial.ReadOnly = true;
            this.txtDecSerial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDecSerial.Size = new System.Drawing.Size(183, 23);
            this.txtDecSerial.TabIndex = 0;
            this.txtDecSerial.TabStop = false;
            this.txtDecSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSerialActivationCode
            // 
            this.lblSerialActivationCode.AutoSize = true;
            this.lblSerialActivationCode.Location = new System.Drawing.Point(379, 35);
            this.lblSerialActivationCode.Name = DataAccess.Resources.GetString(4758);
            this.lblSerialActivationCode.Size = new System.Drawing.Size(86, 16);
            this.lblSerialActivationCode.TabIndex = 14;
            this.lblSerialActivationCode.Text = DataAccess.Resources.GetString(3924);
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(417, 167);
            this.txtSerial.Mask = DataAccess.Resources.GetString(3469);
            this.txtSerial.Name = DataAccess.Resources.GetString(4771);
            this.txtSerial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSerial.Size = new System.Drawing.Size(159, 23);
            this.txtSerial.TabIndex = 0;
            this.txtSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSerialInfo
            // 
            this.lblSerialInfo.Location = new System.Drawing.Point(6, 11);
            this.lblSerialInfo.Name = DataAccess.Resources.GetString(4788);
            this.lblSerialInfo.Size = new System.Drawing.Size(688, 158);
            this.lblSerialInfo.TabIndex = 26;
            this.lblSerialInfo.Text = resources.GetString(DataAccess.Resources.GetString(4801));
            // 
            // rWithInternet
            // 
            this.rWithInternet.AutoSize = true;
            this.rWithInternet.Checked = true;
            this.rWithInternet.Location = new System.Drawing.Point(509, 198);
            this.rWithInternet.Name = DataAccess.Resources.GetString(4824);
            this.rWithInternet.Size = new System.Drawing.Size(170, 20);
            this.rWithInternet.TabIndex = 1;
            this.rWithInternet.TabStop = true;
            this.rWithInternet.Text = DataAccess.Resources.GetString(3418);
            this.rWithInternet.UseVisualStyleBackColor = true;
            this.rWithInternet.CheckedChanged += new System.EventHandler(this.rWithoutInternet_CheckedChanged);
            // 
            // rWithoutInternet
            // 
            this.rWithoutInternet.AutoSize = true;
            this.rWithoutInternet.Location = new System.Drawing.Point(196, 199);
            this.rWithoutInternet.Name = DataAccess.Resources.GetString(4863);
            this.rWithoutInternet.Size = new System.Drawing.Size(219, 20);
            this.rWithoutInternet.TabIndex = 2;
            this.rWithoutInternet.Text = DataAccess.Resources.GetString(3560);
            this.rWithoutInternet.UseVisualStyleBackColor = true;
            this.rWithoutInternet.CheckedChanged += new System.EventHandler(this.rWithoutInternet_CheckedChanged);
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(595, 170);
            this.lblSerial.Name = DataAccess.Resources.GetString(4892);
            this.lblSerial.Size = new System.Drawing.Size(87, 16);
            this.lblSerial.TabIndex = 5;
            this.lblSerial.Text = DataAccess.Resources.GetString(3642);
            // 
            // tabComputer
            // 
            this.tabComputer.Controls.Add(this.lblComputerSerial);
            this.tabComputer.Controls.Add(this.txtComputerSerial);
            this.tabComputer.Controls.Add(this.grpSerialKind);
            this.tabComputer.Controls.Add(this.pnlComputerSms);
            this.tabComputer.Controls.Add(this.rComputerInternet);
            this.tabComputer.Controls.Add(this.cmdActivateComputer);
            this.tabComputer.Controls.Add(this.rComputerSms);
            this.tabComputer.Controls.Add(this.lblComputerInfo);
            this.tabComputer.Location = new System.Drawing.Point(4, 25);
            this.tabComputer.Name = DataAccess.Resources.GetString(4905);
            this.tabComputer.Padding = new System.Windows.Forms.Padding(3);
            this.tabComputer.Size = new System.Drawing.Size(700, 349);
            this.tabComputer.TabIndex = 3;
            this.tabComputer.Text = DataAccess.Resources.GetString(2627);
            this.tabComputer.UseVisualStyleBackColor = true;
            // 
            // lblComputerSerial
            // 
            this.lblComputerSerial.AutoSize = true;
            this.lblComputerSerial.Location = new System.Drawing.Point(193, 222);
            this.lblComputerSerial.Name = DataAccess.Resources.GetString(4922);
            this.lblComputerSerial.Size = new System.Drawing.Size(167, 16);
            this.lblComputerSerial.TabIndex = 12;
            this.lblComputerSerial.Text = DataAccess.Resources.GetString(4937);
            // 
            // txtComputerSerial
            // 
            this.txtComputerSerial.Location = new System.Drawing.Point(28, 219);
            this.txtComputerSerial.Name = DataAccess.Resources.GetString(4984);
            this.txtComputerSerial.ReadOnly = true;
            this.txtComputerSerial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtComputerSerial.Size = new System.Drawing.Size(159, 23);
            this.txtComputerSerial.TabIndex = 0;
            this.txtComputerSerial.TabStop = false;
            this.txtComputerSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // grpSerialKind
            // 
            this.grpSerialKind.Controls.Add(this.rUseComputer);
            this.grpSerialKind.Controls.Add(this.rUseDongle);
            this.grpSerialKind.Location = new System.Drawing.Point(56, 149);
            this.grpSerialKind.Name = DataAccess.Resources.GetString(5033);
            this.grpSerialKind.Size = new System.Drawing.Size(631, 48);
            this.grpSerialKind.TabIndex = 49;
            this.grpSerialKind.TabStop = false;
            // 
            // rUseComputer
            // 
            this.rUseComputer.AutoSize = true;
            this.rUseComputer.Location = new System.Drawing.Point(172, 17);
            this.rUseComputer.Name = DataAccess.Resources.GetString(5052);
            this.rUseComputer.Size = new System.Drawing.Size(153, 20);
            this.rUseComputer.TabIndex = 48;
            this.rUseComputer.Text = DataAccess.Resources.GetString(5087);
            this.rUseComputer.UseVisualStyleBackColor = true;
            this.rUseComputer.CheckedChanged += new System.EventHandler(this.rSerialKind_CheckedChanged);
            // 
            // rUseDongle
            // 
            this.rUseDongle.AutoSize = true;
            this.rUseDongle.Checked = true;
            this.rUseDongle.Location = new System.Drawing.Point(412, 17);
            this.rUseDongle.Name = DataAccess.Resources.GetString(5128);
            this.rUseDongle.Size = new System.Drawing.Size(210, 20);
            this.rUseDongle.TabIndex = 47;
            this.rUseDongle.TabStop = true;
            this.rUseDongle.Text = DataAccess.Resources.GetString(5163);
            this.rUseDongle.UseVisualStyleBackColor = true;
            this.rUseDongle.CheckedChanged += new System.EventHandler(this.rSerialKind_CheckedChanged);
            // 
            // pnlComputerSms
            // 
            this.pnlComputerSms.Controls.Add(this.txtComputerNetCode);
            this.pnlComputerSms.Controls.Add(this.lblComputerNetCode);
            this.pnlComputerSms.Controls.Add(this.lblComputerActivationCode);
            this.pnlComputerSms.Controls.Add(this.txtComputerCode);
            this.pnlComputerSms.Location = new System.Drawing.Point(191, 260);
            this.pnlComputerSms.Name = DataAccess.Resources.GetString(5222);
            this.pnlComputerSms.Size = new System.Drawing.Size(308, 83);
            this.pnlComputerSms.TabIndex = 2;
            this.pnlComputerSms.Visible = false;
            // 
            // txtComputerNetCode
            // 
            this.txtComputerNetCode.Location = new System.Drawing.Point(7, 44);
            this.txtComputerNetCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtComputerNetCode.Name = DataAccess.Resources.GetString(5235);
            this.txtComputerNetCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtComputerNetCode.Size = new System.Drawing.Size(159, 23);
            this.txtComputerNetCode.TabIndex = 17;
            this.txtComputerNetCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblComputerNetCode
            // 
            this.lblComputerNetCode.AutoSize = true;
            this.lblComputerNetCode.Location = new System.Drawing.Point(178, 47);
            this.lblComputerNetCode.Name = DataAccess.Resources.GetString(5276);
            this.lblComputerNetCode.Size = new System.Drawing.Size(119, 16);
            this.lblComputerNetCode.TabIndex = 16;
            this.lblComputerNetCode.Text = DataAccess.Resources.GetString(5291);
            // 
            // lblComputerActivationCode
            // 
            this.lblComputerActivationCode.AutoSize = true;
            this.lblComputerActivationCode.Location = new System.Drawing.Point(211, 11);
            this.lblComputerActivationCode.Name = DataAccess.Resources.GetString(5326);
            this.lblComputerActivationCode.Size = new System.Drawing.Size(86, 16);
            this.lblComputerActivationCode.TabIndex = 14;
            this.lblComputerActivationCode.Text = DataAccess.Resources.GetString(3924);
            // 
            // txtComputerCode
            // 
            this.txtComputerCode.Location = new System.Drawing.Point(7, 8);
            this.txtComputerCode.Mask = DataAccess.Resources.GetString(3766);
            this.txtComputerCode.Name = DataAccess.Resources.GetString(5341);
            this.txtComputerCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtComputerCode.Size = new System.Drawing.Size(159, 23);
            this.txtComputerCode.TabIndex = 1;
            this.txtComputerCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // rComputerInternet
            // 
            this.rComputerInternet.AutoSize = true;
            this.rComputerInternet.Checked = true;
            this.rComputerInternet.Location = new System.Drawing.Point(405, 208);
            this.rComputerInternet.Name = DataAccess.Resources.GetString(5378);
            this.rComputerInternet.Size = new System.Drawing.Size(203, 20);
            this.rComputerInternet.TabIndex = 0;
            this.rComputerInternet.TabStop = true;
            this.rComputerInternet.Text = DataAccess.Resources.GetString(5421);
            this.rComputerInternet.UseVisualStyleBackColor = true;
            this.rComputerInternet.CheckedChanged += new System.EventHandler(this.rComputerSms_CheckedChanged);
            // 
            // cmdActivateComputer
            // 
            this.cmdActivateComputer.Location = new System.Drawing.Point(11, 288);
            this.cmdActivateComputer.Name = DataAccess.Resources.GetString(5482);
            this.cmdActivateComputer.Size = new System.Drawing.Size(174, 35);
            this.cmdActivateComputer.TabIndex = 3;
            this.cmdActivateComputer.Text = DataAccess.Resources.GetString(3682);
            this.cmdActivateComputer.UseVisualStyleBackColor = true;
            this.cmdActivateComputer.Click += new System.EventHandler(this.cmdActivateComputer_Click);
            // 
            // rComputerSms
            // 
            this.rComputerSms.AutoSize = true;
            this.rComputerSms.Location = new System.Drawing.Point(389, 234);
            this.rComputerSms.Name = DataAccess.Resources.GetString(5509);
            this.rComputerSms.Size = new System.Drawing.Size(219, 20);
            this.rComputerSms.TabIndex = 1;
            this.rComputerSms.Text = DataAccess.Resources.GetString(3560);
            this.rComputerSms.UseVisualStyleBackColor = true;
            this.rComputerSms.CheckedChanged += new System.EventHandler(this.rComputerSms_CheckedChanged);
            // 
            // lblComputerInfo
            // 
            this.lblComputerInfo.Location = new System.Drawing.Point(11, 11);
            this.lblComputerInfo.Name = DataAccess.Resources.GetString(5542);
            this.lblComputerInfo.Size = new System.Drawing.Size(683, 160);
            this.lblComputerInfo.TabIndex = 46;
            this.lblComputerInfo.Text = resources.GetString(DataAccess.Resources.GetString(5557));
            // 
            // tabBuy
            // 
            this.tabBuy.Controls.Add(this.button10);
            this.tabBuy.Controls.Add(this.lblBuyInfo);
            this.tabBuy.Controls.Add(this.button4);
            this.tabBuy.Controls.Add(this.picBank);
            this.tabBuy.Controls.Add(this.rBank);
            this.tabBuy.Controls.Add(this.txtBuyEmail);
            this.tabBuy.Controls.Add(this.lblBuyEmail);
            this.tabBuy.Controls.Add(this.lblBuyNote);
            this.tabBuy.Controls.Add(this.lblCurrency);
            this.tabBuy.Controls.Add(this.txtBuyMobile);
            this.tabBuy.Controls.Add(this.lblBuyMobile);
            this.tabBuy.Controls.Add(this.txtBuyName);
            this.tabBuy.Controls.Add(this.lblBuyName);
            this.tabBuy.Controls.Add(this.txtPrice);
            this.tabBuy.Controls.Add(this.lblPrice);
            this.tabBuy.Controls.Add(this.lblProduct);
            this.tabBuy.Controls.Add(this.button11);
            this.tabBuy.Location = new System.Drawing.Point(4, 25);
            this.tabBuy.Name = DataAccess.Resources.GetString(5582);
            this.tabBuy.Padding = new System.Windows.Forms.Padding(3);
            this.tabBuy.Size = new System.Drawing.Size(700, 349);
            this.tabBuy.TabIndex = 2;
            this.tabBuy.Text = DataAccess.Resources.GetString(2671);
            this.tabBuy.UseVisualStyleBackColor = true;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(254, 121);
            this.button10.Name = DataAccess.Resources.GetString(5599);
            this.button10.Size = new System.Drawing.Size(117, 24);
            this.button10.TabIndex = 1;
            this.button10.Text = DataAccess.Resources.GetString(5634);
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // cmbProduct
            // 
            this.cmbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProduct.FormattingEnabled = true;
            this.cmbProduct.Location = new System.Drawing.Point(235, 343);
            this.cmbProduct.Name = DataAccess.Resources.GetString(5661);
            this.cmbProduct.Size = new System.Drawing.Size(242, 24);
            this.cmbProduct.TabIndex = 0;
            // 
            // lblBuyInfo
            // 
            this.lblBuyInfo.Location = new System.Drawing.Point(65, 12);
            this.lblBuyInfo.Name = DataAccess.Resources.GetString(5690);
            this.lblBuyInfo.Size = new System.Drawing.Size(629, 96);
            this.lblBuyInfo.TabIndex = 45;
            this.lblBuyInfo.Text = resources.GetString(DataAccess.Resources.GetString(5705));
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(110, 276);
            this.button4.Name = DataAccess.Resources.GetString(5730);
            this.button4.Size = new System.Drawing.Size(98, 56);
            this.button4.TabIndex = 8;
            this.button4.Text = DataAccess.Resources.GetString(5757);
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // picBank
            // 
            this.picBank.Image = DataAccess.ImageResources.bank_mellat;
            this.picBank.Location = new System.Drawing.Point(467, 279);
            this.picBank.Name = DataAccess.Resources.GetString(5782);
            this.picBank.Size = new System.Drawing.Size(65, 56);
            this.picBank.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBank.TabIndex = 43;
            this.picBank.TabStop = false;
            // 
            // rBank
            // 
            this.rBank.AutoSize = true;
            this.rBank.Checked = true;
            this.rBank.Location = new System.Drawing.Point(538, 298);
            this.rBank.Name = DataAccess.Resources.GetString(5805);
            this.rBank.Size = new System.Drawing.Size(153, 20);
            this.rBank.TabIndex = 6;
            this.rBank.TabStop = true;
            this.rBank.Text = DataAccess.Resources.GetString(5830);
            this.rBank.UseVisualStyleBackColor = true;
            // 
            // txtBuyEmail
            // 
            this.txtBuyEmail.Location = new System.Drawing.Point(141, 244);
            this.txtBuyEmail.MaxLength = 50;
            this.txtBuyEmail.Name = DataAccess.Resources.GetString(5875);
            this.txtBuyEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtBuyEmail.Size = new System.Drawing.Size(337, 23);
            this.txtBuyEmail.TabIndex = 5;
            // 
            // lblBuyEmail
            // 
            this.lblBuyEmail.AutoSize = true;
            this.lblBuyEmail.Location = new System.Drawing.Point(484, 247);
            this.lblBuyEmail.Name = DataAccess.Resources.GetString(5890);
            this.lblBuyEmail.Size = new System.Drawing.Size(185, 16);
            this.lblBuyEmail.TabIndex = 42;
            this.lblBuyEmail.Text = DataAccess.Resources.GetString(4016);
            // 
            // lblBuyNote
            // 
            this.lblBuyNote.Location = new System.Drawing.Point(352, 158);
            this.lblBuyNote.Name = DataAccess.Resources.GetString(5903);
            this.lblBuyNote.Size = new System.Drawing.Size(342, 16);
            this.lblBuyNote.TabIndex = 41;
            this.lblBuyNote.Text = DataAccess.Resources.GetString(5916);
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(16, 125);
            this.lblCurrency.Name = DataAccess.Resources.GetString(6039);
            this.lblCurrency.Size = new System.Drawing.Size(26, 16);
            this.lblCurrency.TabIndex = 40;
            this.lblCurrency.Text = DataAccess.Resources.GetString(6052);
            // 
            // txtBuyMobile
            // 
            this.txtBuyMobile.Location = new System.Drawing.Point(141, 215);
            this.txtBuyMobile.MaxLength = 20;
            this.txtBuyMobile.Name = DataAccess.Resources.GetString(6061);
            this.txtBuyMobile.Size = new System.Drawing.Size(337, 23);
            this.txtBuyMobile.TabIndex = 4;
            // 
            // lblBuyMobile
            // 
            this.lblBuyMobile.AutoSize = true;
            this.lblBuyMobile.Location = new System.Drawing.Point(504, 218);
            this.lblBuyMobile.Name = DataAccess.Resources.GetString(6078);
            this.lblBuyMobile.Size = new System.Drawing.Size(165, 16);
            this.lblBuyMobile.TabIndex = 39;
            this.lblBuyMobile.Text = DataAccess.Resources.GetString(4129);
            // 
            // txtBuyName
            // 
            this.txtBuyName.Location = new System.Drawing.Point(141, 186);
            this.txtBuyName.MaxLength = 100;
            this.txtBuyName.Name = DataAccess.Resources.GetString(6091);
            this.txtBuyName.Size = new System.Drawing.Size(337, 23);
            this.txtBuyName.TabIndex = 3;
            // 
            // lblBuyName
            // 
            this.lblBuyName.AutoSize = true;
            this.lblBuyName.Location = new System.Drawing.Point(552, 189);
            this.lblBuyName.Name = DataAccess.Resources.GetString(6106);
            this.lblBuyName.Size = new System.Drawing.Size(117, 16);
            this.lblBuyName.TabIndex = 38;
            this.lblBuyName.Text = DataAccess.Resources.GetString(4232);
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(51, 122);
            this.txtPrice.Name = DataAccess.Resources.GetString(6121);
            this.txtPrice.ReadOnly = true;
            this.txtPrice.Size = new System.Drawing.Size(135, 23);
            this.txtPrice.TabIndex = 2;
            this.txtPrice.TabStop = false;
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(192, 125);
            this.lblPrice.Name = DataAccess.Resources.GetString(6136);
            this.lblPrice.Size = new System.Drawing.Size(43, 16);
            this.lblPrice.TabIndex = 37;
            this.lblPrice.Text = DataAccess.Resources.GetString(6151);
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(625, 125);
            this.lblProduct.Name = DataAccess.Resources.GetString(6162);
            this.lblProduct.Size = new System.Drawing.Size(69, 16);
            this.lblProduct.TabIndex = 36;
            this.lblProduct.Text = DataAccess.Resources.GetString(6177);
            // 
            // button11
            // 
            this.button11.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button11.ImageIndex = 0;
            this.button11.Location = new System.Drawing.Point(6, 276);
            this.button11.Name = DataAccess.Resources.GetString(6196);
            this.button11.Size = new System.Drawing.Size(98, 56);
            this.button11.TabIndex = 7;
            this.button11.Text = DataAccess.Resources.GetString(6225);
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(DataAccess.Resources.GetString(6252))));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, DataAccess.Resources.GetString(6297));
            // 
            // axTiny1
            // 
            this.axTiny1.Enabled = true;
            this.axTiny1.Location = new System.Drawing.Point(341, 191);
            this.axTiny1.Name = DataAccess.Resources.GetString(6328);
            this.axTiny1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject(DataAccess.Resources.GetString(6343))));
            this.axTiny1.Size = new System.Drawing.Size(46, 50);
            this.axTiny1.TabIndex = 999999997;
            this.axTiny1.Visible = false;
            // 
            // frmActivate
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(729, 432);
            this.Controls.Add(this.tabActivation);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbProduct);
            this.Font = new System.Drawing.Font(DataAccess.Resources.GetString(6376), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = DataAccess.Resources.GetString(6389);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = DataAccess.Resources.GetString(6412);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tabActivation.ResumeLayout(false);
            this.tabStart.ResumeLayout(false);
            this.tabDongle.ResumeLayout(false);
            this.tabDongle.PerformLayout();
            this.pnlDongleSms.ResumeLayout(false);
            this.pnlDongleSms.PerformLayout();
            this.pnlDongleBuyer.ResumeLayout(false);
            this.pnlDongleBuyer.PerformLayout();
            this.tabSerial.ResumeLayout(false);
            this.tabSerial.PerformLayout();
            this.pnlSerialBuyer.ResumeLayout(false);
            this.pnlSerialBuyer.PerformLayout();
            this.pnlSerialSms.ResumeLayout(false);
            this.pnlSerialSms.PerformLayout();
            this.tabComputer.ResumeLayout(false);
            this.tabComputer.PerformLayout();
            this.grpSerialKind.ResumeLayout(false);
            this.grpSerialKind.PerformLayout();
            this.pnlComputerSms.ResumeLayout(false);
            this.pnlComputerSms.PerformLayout();
            this.tabBuy.ResumeLayout(false);
            this.tabBuy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axTiny1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabActivation;
        private System.Windows.Forms.TabPage tabStart;
        private System.Windows.Forms.TabPage tabSerial;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lblDecSerial;
        private System.Windows.Forms.TextBox txtDecSerial;
        private System.Windows.Forms.Label lblSerialActivationCode;
        private System.Windows.Forms.Button cmdShow;
        private System.Windows.Forms.MaskedTextBox txtSerial;
        private System.Windows.Forms.Button cmdActivateSerial;
        private System.Windows.Forms.RadioButton rWithoutInternet;
        private System.Windows.Forms.RadioButton rWithInternet;
        private System.Windows.Forms.Panel pnlSerialSms;
        private System.Windows.Forms.TabPage tabBuy;
        private System.Windows.Forms.TabPage tabComputer;
        private System.Windows.Forms.Label lblStartInfo;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label lblSerialInfo;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.PictureBox picBank;
        private System.Windows.Forms.RadioButton rBank;
        private System.Windows.Forms.TextBox txtBuyEmail;
        private System.Windows.Forms.Label lblBuyEmail;
        private System.Windows.Forms.Label lblBuyNote;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.TextBox txtBuyMobile;
        private System.Windows.Forms.Label lblBuyMobile;
        private System.Windows.Forms.TextBox txtBuyName;
        private System.Windows.Forms.Label lblBuyName;
        private System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label lblBuyInfo;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.ComboBox cmbProduct;
        private System.Windows.Forms.Label lblComputerInfo;
        private System.Windows.Forms.Panel pnlComputerSms;
        private System.Windows.Forms.Label lblComputerSerial;
        private System.Windows.Forms.TextBox txtComputerSerial;
        private System.Windows.Forms.Label lblComputerActivationCode;
        private System.Windows.Forms.RadioButton rComputerInternet;
        private System.Windows.Forms.Button cmdActivateComputer;
        private System.Windows.Forms.RadioButton rComputerSms;
        private System.Windows.Forms.Panel pnlSerialBuyer;
        private System.Windows.Forms.TextBox txtSerialEmail;
        private System.Windows.Forms.Label lblSerialEmail;
        private System.Windows.Forms.TextBox txtSerialMobile;
        private System.Windows.Forms.Label lblSerialMobile;
        private System.Windows.Forms.TextBox txtSerialName;
        private System.Windows.Forms.Label lblSerialName;
        private System.Windows.Forms.MaskedTextBox txtSerialCode;
        public AxTINYLib.AxTiny axTiny1;
        private System.Windows.Forms.TabPage tabDongle;
        private System.Windows.Forms.Button cmdActivateDongle;
        private System.Windows.Forms.Label lblDongleInfo;
        private System.Windows.Forms.Panel pnlDongleSms;
        private System.Windows.Forms.MaskedTextBox txtDongleCode;
        private System.Windows.Forms.Label lblDongleCode;
        private System.Windows.Forms.RadioButton rDongleInternet;
        private System.Windows.Forms.MaskedTextBox txtDongleSerial;
        private System.Windows.Forms.RadioButton rDongleSms;
        private System.Windows.Forms.Label lblDongleSerial;
        private System.Windows.Forms.Panel pnlDongleBuyer;
        private System.Windows.Forms.TextBox txtDongleEmail;
        private System.Windows.Forms.Label lblDongleEmail;
        private System.Windows.Forms.TextBox txtDongleMobile;
        private System.Windows.Forms.Label lblDongleMobile;
        private System.Windows.Forms.TextBox txtDongleName;
        private System.Windows.Forms.Label lblDongleName;
        private System.Windows.Forms.RadioButton rUseDongle;
        private System.Windows.Forms.RadioButton rUseComputer;
        private System.Windows.Forms.GroupBox grpSerialKind;
        private System.Windows.Forms.Label lblComputerNetCode;
        private System.Windows.Forms.MaskedTextBox txtComputerCode;
        private System.Windows.Forms.MaskedTextBox txtComputerNetCode;
        private System.Windows.Forms.Label lblSerialNetCode;
        private System.Windows.Forms.MaskedTextBox txtSerialNetCode;
        private System.Windows.Forms.Label lblDongleNetCode;
        private System.Windows.Forms.MaskedTextBox txtDongleNetCode;
        private System.Windows.Forms.Button cmdReadDongle;
        private System.Windows.Forms.Label lblStartNote;
    }
}

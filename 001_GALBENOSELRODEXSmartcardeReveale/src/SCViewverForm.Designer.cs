using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    partial class SCViewverForm
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button uxPrintButton;
        private System.Windows.Forms.Button uxSaveButton;
        private System.Windows.Forms.Button uxMinimizeButton;
        private System.Windows.Forms.NotifyIcon uxERevealerGreenNotifyIcon;
        private System.Windows.Forms.Button uxReadSmartCardButton;
        private System.Windows.Forms.Button btneKeyUpdate;
        private System.Windows.Forms.Label uxCurrentOperationLabel;
        private System.Windows.Forms.PictureBox uxProgressPictureBox;
        private System.Windows.Forms.Label uxSCRemovalWarningLabel;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smartcardReadersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSNVerificationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoVerifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.PictureBox uxValidationPictureBox;
        private System.Windows.Forms.Label uxValidationOperationStatusLabel;
        private System.Windows.Forms.Panel uxProcessGroupBox;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private ToolStripMenuItem minimizeToSystemTrayOnCloseToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox uxAvaliableReadersListToolStripComboBox;
        private System.Windows.Forms.ToolStripMenuItem preferenceToolStripMenuItem;
        
        private System.Windows.Forms.WebBrowser uxViewverWebBrowser;
        private ToolStripMenuItem checkSELRODEXServerConnectivityToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker serverValidationWorker;
        private ErrorProvider errorProvider1;
        private ToolStripMenuItem openLogFileToolStripMenuItem;
        private ToolStripMenuItem activateSELRODEXRegisterationToolStripMenuItem;
        private ToolStripMenuItem keepDataViewToolStripMenuItem;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCViewverForm));
            this.uxERevealerGreenNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.uxMinimizeButton = new System.Windows.Forms.Button();
            this.uxSaveButton = new System.Windows.Forms.Button();
            this.uxPrintButton = new System.Windows.Forms.Button();
            this.uxReadSmartCardButton = new System.Windows.Forms.Button();
            this.btneKeyUpdate = new System.Windows.Forms.Button();
            this.uxProgressPictureBox = new System.Windows.Forms.PictureBox();
            this.uxSCRemovalWarningLabel = new System.Windows.Forms.Label();
            this.uxCurrentOperationLabel = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartcardReadersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxAvaliableReadersListToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.cSNVerificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoVerifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keepDataViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimizeToSystemTrayOnCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSELRODEXServerConnectivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateSELRODEXRegisterationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxValidationPictureBox = new System.Windows.Forms.PictureBox();
            this.uxValidationOperationStatusLabel = new System.Windows.Forms.Label();
            this.uxProcessGroupBox = new System.Windows.Forms.Panel();
            this.uxViewverWebBrowser = new System.Windows.Forms.WebBrowser();
            this.serverValidationWorker = new System.ComponentModel.BackgroundWorker();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressPictureBox)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationPictureBox)).BeginInit();
            this.uxProcessGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxERevealerGreenNotifyIcon
            // 
            this.uxERevealerGreenNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.uxERevealerGreenNotifyIcon.BalloonTipText = "Waiting for Smartcard";
            this.uxERevealerGreenNotifyIcon.BalloonTipTitle = "eRevealer Green";
            this.uxERevealerGreenNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("uxERevealerGreenNotifyIcon.Icon")));
            this.uxERevealerGreenNotifyIcon.Text = "eRevealer Green";
            this.uxERevealerGreenNotifyIcon.Visible = true;
            this.uxERevealerGreenNotifyIcon.Click += new System.EventHandler(this.uxERevealerGreenNotifyIcon_Click);
            this.uxERevealerGreenNotifyIcon.DoubleClick += new System.EventHandler(this.uxERevealerGreenNotifyIcon_DoubleClick);
            this.uxERevealerGreenNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxERevealerGreenNotifyIcon_MouseDoubleClick);
            // 
            // uxMinimizeButton
            // 
            this.uxMinimizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxMinimizeButton.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxMinimizeButton.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.Move_Down__Arrow_24;
            this.uxMinimizeButton.Location = new System.Drawing.Point(743, 637);
            this.uxMinimizeButton.Name = "uxMinimizeButton";
            this.uxMinimizeButton.Size = new System.Drawing.Size(108, 40);
            this.uxMinimizeButton.TabIndex = 3;
            this.uxMinimizeButton.Text = "&Minimize";
            this.uxMinimizeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.uxMinimizeButton.UseVisualStyleBackColor = true;
            this.uxMinimizeButton.Click += new System.EventHandler(this.uxMinimizeButton_Click);
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSaveButton.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxSaveButton.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.Save32;
            this.uxSaveButton.Location = new System.Drawing.Point(489, 637);
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Size = new System.Drawing.Size(128, 40);
            this.uxSaveButton.TabIndex = 2;
            this.uxSaveButton.Text = "&Save (F11)";
            this.uxSaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.uxSaveButton.UseVisualStyleBackColor = true;
            this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
            this.uxSaveButton.MouseEnter += new System.EventHandler(this.uxSaveButton_MouseEnter);
            this.uxSaveButton.MouseLeave += new System.EventHandler(this.uxSaveButton_MouseLeave);
            // 
            // uxPrintButton
            // 
            this.uxPrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxPrintButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.uxPrintButton.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxPrintButton.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.Printer32;
            this.uxPrintButton.Location = new System.Drawing.Point(623, 637);
            this.uxPrintButton.Name = "uxPrintButton";
            this.uxPrintButton.Size = new System.Drawing.Size(114, 40);
            this.uxPrintButton.TabIndex = 0;
            this.uxPrintButton.Text = "Print (F12)";
            this.uxPrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.uxPrintButton.UseVisualStyleBackColor = false;
            this.uxPrintButton.Click += new System.EventHandler(this.uxPrintButton_Click);
            this.uxPrintButton.MouseEnter += new System.EventHandler(this.uxPrintButton_MouseEnter);
            this.uxPrintButton.MouseLeave += new System.EventHandler(this.uxPrintButton_MouseLeave);
            // 
            // uxReadSmartCardButton
            // 
            this.uxReadSmartCardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxReadSmartCardButton.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxReadSmartCardButton.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.gcclogo32x49;
            this.uxReadSmartCardButton.Location = new System.Drawing.Point(354, 637);
            this.uxReadSmartCardButton.Name = "uxReadSmartCardButton";
            this.uxReadSmartCardButton.Size = new System.Drawing.Size(129, 40);
            this.uxReadSmartCardButton.TabIndex = 8;
            this.uxReadSmartCardButton.Text = "&Read (F4)";
            this.uxReadSmartCardButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.uxReadSmartCardButton.UseVisualStyleBackColor = true;
            this.uxReadSmartCardButton.Click += new System.EventHandler(this.uxReadSmartCardButton_Click);
            this.uxReadSmartCardButton.MouseEnter += new System.EventHandler(this.uxReadSmartCardButton_MouseEnter);
            this.uxReadSmartCardButton.MouseLeave += new System.EventHandler(this.uxReadSmartCardButton_MouseLeave);
            // 
            // btneKeyUpdate
            // 
            this.btneKeyUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btneKeyUpdate.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btneKeyUpdate.Location = new System.Drawing.Point(219, 637);
            this.btneKeyUpdate.Name = "btneKeyUpdate";
            this.btneKeyUpdate.Size = new System.Drawing.Size(129, 40);
            this.btneKeyUpdate.TabIndex = 15;
            this.btneKeyUpdate.Text = "eKey Update";
            this.btneKeyUpdate.UseVisualStyleBackColor = true;
            this.btneKeyUpdate.Click += new System.EventHandler(this.btneKeyUpdate_Click);
            // 
            // uxProgressPictureBox
            // 
            this.uxProgressPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.uxProgressPictureBox.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.ajax_loader_bert;
            this.uxProgressPictureBox.Location = new System.Drawing.Point(0, 31);
            this.uxProgressPictureBox.Name = "uxProgressPictureBox";
            this.uxProgressPictureBox.Size = new System.Drawing.Size(612, 29);
            this.uxProgressPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.uxProgressPictureBox.TabIndex = 7;
            this.uxProgressPictureBox.TabStop = false;
            // 
            // uxSCRemovalWarningLabel
            // 
            this.uxSCRemovalWarningLabel.BackColor = System.Drawing.Color.LightSlateGray;
            this.uxSCRemovalWarningLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.uxSCRemovalWarningLabel.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxSCRemovalWarningLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.uxSCRemovalWarningLabel.Location = new System.Drawing.Point(0, 0);
            this.uxSCRemovalWarningLabel.Margin = new System.Windows.Forms.Padding(0);
            this.uxSCRemovalWarningLabel.Name = "uxSCRemovalWarningLabel";
            this.uxSCRemovalWarningLabel.Size = new System.Drawing.Size(612, 28);
            this.uxSCRemovalWarningLabel.TabIndex = 9;
            this.uxSCRemovalWarningLabel.Text = "Please do not remove smartcard from reader while reading";
            this.uxSCRemovalWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxCurrentOperationLabel
            // 
            this.uxCurrentOperationLabel.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxCurrentOperationLabel.ForeColor = System.Drawing.Color.White;
            this.uxCurrentOperationLabel.Location = new System.Drawing.Point(2, 63);
            this.uxCurrentOperationLabel.Name = "uxCurrentOperationLabel";
            this.uxCurrentOperationLabel.Size = new System.Drawing.Size(610, 29);
            this.uxCurrentOperationLabel.TabIndex = 8;
            this.uxCurrentOperationLabel.Text = "Operation Status";
            this.uxCurrentOperationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uxCurrentOperationLabel.Click += new System.EventHandler(this.uxCurrentOperationLabel_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(854, 24);
            this.menuStrip1.TabIndex = 11;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.pageSetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(140, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Visible = false;
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(140, 6);
            // 
            // pageSetupToolStripMenuItem
            // 
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.pageSetupToolStripMenuItem.Text = "Page Setup";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click_1);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
            this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(140, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.minimizeToSystemTrayOnCloseToolStripMenuItem,
            this.preferenceToolStripMenuItem,
            this.checkSELRODEXServerConnectivityToolStripMenuItem,
            this.openLogFileToolStripMenuItem,
            this.activateSELRODEXRegisterationToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smartcardReadersToolStripMenuItem,
            this.cSNVerificationToolStripMenuItem,
            this.keepDataViewToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // smartcardReadersToolStripMenuItem
            // 
            this.smartcardReadersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxAvaliableReadersListToolStripComboBox});
            this.smartcardReadersToolStripMenuItem.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.CardReader;
            this.smartcardReadersToolStripMenuItem.Name = "smartcardReadersToolStripMenuItem";
            this.smartcardReadersToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.smartcardReadersToolStripMenuItem.Text = "Smartcard Readers";
            // 
            // uxAvaliableReadersListToolStripComboBox
            // 
            this.uxAvaliableReadersListToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxAvaliableReadersListToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.uxAvaliableReadersListToolStripComboBox.Name = "uxAvaliableReadersListToolStripComboBox";
            this.uxAvaliableReadersListToolStripComboBox.Size = new System.Drawing.Size(152, 23);
            this.uxAvaliableReadersListToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.uxAvaliableReadersListToolStripComboBox_SelectedIndexChanged);
            // 
            // cSNVerificationToolStripMenuItem
            // 
            this.cSNVerificationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoVerifyToolStripMenuItem});
            this.cSNVerificationToolStripMenuItem.Name = "cSNVerificationToolStripMenuItem";
            this.cSNVerificationToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.cSNVerificationToolStripMenuItem.Text = "CSN Verification";
            // 
            // autoVerifyToolStripMenuItem
            // 
            this.autoVerifyToolStripMenuItem.CheckOnClick = true;
            this.autoVerifyToolStripMenuItem.Name = "autoVerifyToolStripMenuItem";
            this.autoVerifyToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.autoVerifyToolStripMenuItem.Text = "Verify Card Validity";
            // 
            // keepDataViewToolStripMenuItem
            // 
            this.keepDataViewToolStripMenuItem.CheckOnClick = true;
            this.keepDataViewToolStripMenuItem.Name = "keepDataViewToolStripMenuItem";
            this.keepDataViewToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.keepDataViewToolStripMenuItem.Text = "Keep Data View Displayed";
            this.keepDataViewToolStripMenuItem.Click += new System.EventHandler(this.keepDataViewToolStripMenuItem_Click);
            // 
            // minimizeToSystemTrayOnCloseToolStripMenuItem
            // 
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.Checked = true;
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.CheckOnClick = true;
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.Name = "minimizeToSystemTrayOnCloseToolStripMenuItem";
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.minimizeToSystemTrayOnCloseToolStripMenuItem.Text = "Minimize To System Tray On Close";
            // 
            // preferenceToolStripMenuItem
            // 
            this.preferenceToolStripMenuItem.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.Settings_Edit16;
            this.preferenceToolStripMenuItem.Name = "preferenceToolStripMenuItem";
            this.preferenceToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.preferenceToolStripMenuItem.Text = "Preferences";
            this.preferenceToolStripMenuItem.Click += new System.EventHandler(this.preferenceToolStripMenuItem_Click);
            // 
            // checkSELRODEXServerConnectivityToolStripMenuItem
            // 
            this.checkSELRODEXServerConnectivityToolStripMenuItem.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.Connected16;
            this.checkSELRODEXServerConnectivityToolStripMenuItem.Name = "checkSELRODEXServerConnectivityToolStripMenuItem";
            this.checkSELRODEXServerConnectivityToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.checkSELRODEXServerConnectivityToolStripMenuItem.Text = "Check SELRODEX Server Connectivity";
            this.checkSELRODEXServerConnectivityToolStripMenuItem.Click += new System.EventHandler(this.checkSELRODEXServerConnectivityToolStripMenuItem_Click);
            // 
            // openLogFileToolStripMenuItem
            // 
            this.openLogFileToolStripMenuItem.Name = "openLogFileToolStripMenuItem";
            this.openLogFileToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.openLogFileToolStripMenuItem.Text = "Open Log File ..";
            this.openLogFileToolStripMenuItem.Click += new System.EventHandler(this.openLogFileToolStripMenuItem_Click);
            // 
            // activateSELRODEXRegisterationToolStripMenuItem
            // 
            this.activateSELRODEXRegisterationToolStripMenuItem.Name = "activateSELRODEXRegisterationToolStripMenuItem";
            this.activateSELRODEXRegisterationToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.activateSELRODEXRegisterationToolStripMenuItem.Text = "Register with SELRODEX";
            this.activateSELRODEXRegisterationToolStripMenuItem.Click += new System.EventHandler(this.activateSELRODEXRegisterationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.contentsToolStripMenuItem.Visible = false;
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.indexToolStripMenuItem.Text = "&Index";
            this.indexToolStripMenuItem.Visible = false;
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.searchToolStripMenuItem.Text = "&Search";
            this.searchToolStripMenuItem.Visible = false;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "&About..";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // uxValidationPictureBox
            // 
            this.uxValidationPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValidationPictureBox.Image = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.greenarrows;
            this.uxValidationPictureBox.Location = new System.Drawing.Point(825, 27);
            this.uxValidationPictureBox.Name = "uxValidationPictureBox";
            this.uxValidationPictureBox.Size = new System.Drawing.Size(26, 26);
            this.uxValidationPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.uxValidationPictureBox.TabIndex = 12;
            this.uxValidationPictureBox.TabStop = false;
            this.uxValidationPictureBox.Visible = false;
            // 
            // uxValidationOperationStatusLabel
            // 
            this.uxValidationOperationStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValidationOperationStatusLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxValidationOperationStatusLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.uxValidationOperationStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uxValidationOperationStatusLabel.Location = new System.Drawing.Point(299, 27);
            this.uxValidationOperationStatusLabel.Name = "uxValidationOperationStatusLabel";
            this.uxValidationOperationStatusLabel.Size = new System.Drawing.Size(520, 26);
            this.uxValidationOperationStatusLabel.TabIndex = 13;
            this.uxValidationOperationStatusLabel.Text = "Operation Status";
            this.uxValidationOperationStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uxValidationOperationStatusLabel.Visible = false;
            // 
            // uxProcessGroupBox
            // 
            this.uxProcessGroupBox.BackColor = System.Drawing.Color.LightSteelBlue;
            this.uxProcessGroupBox.Controls.Add(this.uxCurrentOperationLabel);
            this.uxProcessGroupBox.Controls.Add(this.uxSCRemovalWarningLabel);
            this.uxProcessGroupBox.Controls.Add(this.uxProgressPictureBox);
            this.uxProcessGroupBox.Location = new System.Drawing.Point(43, 285);
            this.uxProcessGroupBox.Name = "uxProcessGroupBox";
            this.uxProcessGroupBox.Size = new System.Drawing.Size(612, 99);
            this.uxProcessGroupBox.TabIndex = 14;
            this.uxProcessGroupBox.Visible = false;
            // 
            // uxViewverWebBrowser
            // 
            this.uxViewverWebBrowser.AllowWebBrowserDrop = false;
            this.uxViewverWebBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxViewverWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.uxViewverWebBrowser.Location = new System.Drawing.Point(0, 59);
            this.uxViewverWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.uxViewverWebBrowser.Name = "uxViewverWebBrowser";
            this.uxViewverWebBrowser.Size = new System.Drawing.Size(850, 572);
            this.uxViewverWebBrowser.TabIndex = 5;
            this.uxViewverWebBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.uxViewverWebBrowser.Visible = false;
            this.uxViewverWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.uxViewverWebBrowser_DocumentCompleted);
            this.uxViewverWebBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.uxViewverWebBrowser_Navigating);
            this.uxViewverWebBrowser.VisibleChanged += new System.EventHandler(this.uxViewverWebBrowser_VisibleChanged);
            // 
            // serverValidationWorker
            // 
            this.serverValidationWorker.WorkerReportsProgress = true;
            this.serverValidationWorker.WorkerSupportsCancellation = true;
            this.serverValidationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.serverValidationWorker_DoWork);
            this.serverValidationWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.serverValidationWorker_ProgressChanged);
            this.serverValidationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.serverValidationWorker_RunWorkerCompleted);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SCViewverForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.BackgroundImage = global::GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources.SELRODEX_GCC_LOGO_Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(854, 684);
            this.Controls.Add(this.uxValidationPictureBox);
            this.Controls.Add(this.uxValidationOperationStatusLabel);
            this.Controls.Add(this.uxProcessGroupBox);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.uxViewverWebBrowser);
            this.Controls.Add(this.uxReadSmartCardButton);
            this.Controls.Add(this.btneKeyUpdate);
            this.Controls.Add(this.uxSaveButton);
            this.Controls.Add(this.uxMinimizeButton);
            this.Controls.Add(this.uxPrintButton);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SCViewverForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GCC SC Viewver";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SCViewverForm_FormClosing);
            this.Load += new System.EventHandler(this.SCViewverForm_Load);
            this.Shown += new System.EventHandler(this.SCViewverForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SCViewverForm_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SCViewverForm_KeyPress);
            this.Resize += new System.EventHandler(this.SCViewverForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressPictureBox)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationPictureBox)).EndInit();
            this.uxProcessGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

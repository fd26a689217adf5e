namespace TouchzoneManageTool
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.listDeviceConnected = new System.Windows.Forms.ListBox();
            this.btnKillServer = new System.Windows.Forms.Button();
            this.btnStartServer = new System.Windows.Forms.Button();
            this.pnlBackup = new System.Windows.Forms.Panel();
            this.pnlBackupRestore = new System.Windows.Forms.Panel();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnBrowserFolderBK = new System.Windows.Forms.Button();
            this.txtBackupRestore = new System.Windows.Forms.TextBox();
            this.btnBackupSystem = new System.Windows.Forms.Button();
            this.tabApps = new System.Windows.Forms.TabControl();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.ckBKAPK = new System.Windows.Forms.CheckBox();
            this.ckBKShared = new System.Windows.Forms.CheckBox();
            this.ckBKSystem = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnBrowserInstallPacket = new System.Windows.Forms.Button();
            this.btnRefreshApps = new System.Windows.Forms.Button();
            this.listApps = new System.Windows.Forms.ListBox();
            this.tabFileTrans = new System.Windows.Forms.TabPage();
            this.pnlFileTransferFrom = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFileTransferBrowse = new System.Windows.Forms.Button();
            this.txtFileFrom = new System.Windows.Forms.TextBox();
            this.btnSendFile = new System.Windows.Forms.Button();
            this.btnRefreshFileTransfer = new System.Windows.Forms.Button();
            this.cbsdFolder = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TabLogs = new System.Windows.Forms.TabPage();
            this.btnRefreshLogs = new System.Windows.Forms.Button();
            this.btnDownloadLog = new System.Windows.Forms.Button();
            this.listLogsFile = new System.Windows.Forms.ListBox();
            this.console = new System.Windows.Forms.RichTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnOpenShell = new System.Windows.Forms.Button();
            this.pbScreen = new System.Windows.Forms.PictureBox();
            this.btnLoadScreen = new System.Windows.Forms.Button();
            this.pbScreenH = new System.Windows.Forms.PictureBox();
            this.tForeGround = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblForeGround = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.MaskedTextBox();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.btnConnection = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlBackup.SuspendLayout();
            this.pnlBackupRestore.SuspendLayout();
            this.tabApps.SuspendLayout();
            this.tabSystem.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabFileTrans.SuspendLayout();
            this.pnlFileTransferFrom.SuspendLayout();
            this.TabLogs.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreenH)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabel1.Location = new System.Drawing.Point(0, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(305, 26);
            this.linkLabel1.TabIndex = 15;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Go to CALRONOR support";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // listDeviceConnected
            // 
            this.listDeviceConnected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.listDeviceConnected.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listDeviceConnected.FormattingEnabled = true;
            this.listDeviceConnected.ItemHeight = 16;
            this.listDeviceConnected.Location = new System.Drawing.Point(285, 462);
            this.listDeviceConnected.Margin = new System.Windows.Forms.Padding(4);
            this.listDeviceConnected.Name = "listDeviceConnected";
            this.listDeviceConnected.Size = new System.Drawing.Size(312, 68);
            this.listDeviceConnected.TabIndex = 8;
            this.listDeviceConnected.Visible = false;
            // 
            // btnKillServer
            // 
            this.btnKillServer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnKillServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKillServer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnKillServer.Location = new System.Drawing.Point(314, 401);
            this.btnKillServer.Margin = new System.Windows.Forms.Padding(4);
            this.btnKillServer.Name = "btnKillServer";
            this.btnKillServer.Size = new System.Drawing.Size(147, 34);
            this.btnKillServer.TabIndex = 10;
            this.btnKillServer.Text = "Kill server";
            this.btnKillServer.UseVisualStyleBackColor = true;
            this.btnKillServer.Visible = false;
            this.btnKillServer.Click += new System.EventHandler(this.btnKillServer_Click);
            // 
            // btnStartServer
            // 
            this.btnStartServer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStartServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartServer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartServer.Location = new System.Drawing.Point(467, 401);
            this.btnStartServer.Margin = new System.Windows.Forms.Padding(4);
            this.btnStartServer.Name = "btnStartServer";
            this.btnStartServer.Size = new System.Drawing.Size(147, 34);
            this.btnStartServer.TabIndex = 11;
            this.btnStartServer.Text = "Start server";
            this.btnStartServer.UseVisualStyleBackColor = true;
            this.btnStartServer.Visible = false;
            this.btnStartServer.Click += new System.EventHandler(this.btnStartServer_Click);
            // 
            // pnlBackup
            // 
            this.pnlBackup.Controls.Add(this.pnlBackupRestore);
            this.pnlBackup.Controls.Add(this.tabApps);
            this.pnlBackup.Enabled = false;
            this.pnlBackup.Location = new System.Drawing.Point(305, 0);
            this.pnlBackup.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBackup.Name = "pnlBackup";
            this.pnlBackup.Size = new System.Drawing.Size(401, 409);
            this.pnlBackup.TabIndex = 28;
            // 
            // pnlBackupRestore
            // 
            this.pnlBackupRestore.Controls.Add(this.btnRestore);
            this.pnlBackupRestore.Controls.Add(this.btnBrowserFolderBK);
            this.pnlBackupRestore.Controls.Add(this.txtBackupRestore);
            this.pnlBackupRestore.Controls.Add(this.btnBackupSystem);
            this.pnlBackupRestore.Location = new System.Drawing.Point(6, 300);
            this.pnlBackupRestore.Name = "pnlBackupRestore";
            this.pnlBackupRestore.Size = new System.Drawing.Size(389, 101);
            this.pnlBackupRestore.TabIndex = 33;
            // 
            // btnRestore
            // 
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRestore.Location = new System.Drawing.Point(208, 59);
            this.btnRestore.Margin = new System.Windows.Forms.Padding(4);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(177, 34);
            this.btnRestore.TabIndex = 32;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnBrowserFolderBK
            // 
            this.btnBrowserFolderBK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowserFolderBK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowserFolderBK.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBrowserFolderBK.Location = new System.Drawing.Point(338, 14);
            this.btnBrowserFolderBK.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowserFolderBK.Name = "btnBrowserFolderBK";
            this.btnBrowserFolderBK.Size = new System.Drawing.Size(50, 30);
            this.btnBrowserFolderBK.TabIndex = 31;
            this.btnBrowserFolderBK.Text = "...";
            this.btnBrowserFolderBK.UseVisualStyleBackColor = true;
            this.btnBrowserFolderBK.Click += new System.EventHandler(this.btnBrowserFolderBK_Click);
            // 
            // txtBackupRestore
            // 
            this.txtBackupRestore.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBackupRestore.Location = new System.Drawing.Point(4, 19);
            this.txtBackupRestore.Margin = new System.Windows.Forms.Padding(4);
            this.txtBackupRestore.Name = "txtBackupRestore";
            this.txtBackupRestore.Size = new System.Drawing.Size(320, 20);
            this.txtBackupRestore.TabIndex = 30;
            // 
            // btnBackupSystem
            // 
            this.btnBackupSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBackupSystem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupSystem.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackupSystem.Location = new System.Drawing.Point(4, 59);
            this.btnBackupSystem.Margin = new System.Windows.Forms.Padding(4);
            this.btnBackupSystem.Name = "btnBackupSystem";
            this.btnBackupSystem.Size = new System.Drawing.Size(177, 34);
            this.btnBackupSystem.TabIndex = 29;
            this.btnBackupSystem.Text = "Backup";
            this.btnBackupSystem.UseVisualStyleBackColor = true;
            this.btnBackupSystem.Click += new System.EventHandler(this.btnBackupSystem_Click);
            // 
            // tabApps
            // 
            this.tabApps.Controls.Add(this.tabSystem);
            this.tabApps.Controls.Add(this.tabPage2);
            this.tabApps.Controls.Add(this.tabFileTrans);
            this.tabApps.Controls.Add(this.TabLogs);
            this.tabApps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tabApps.Location = new System.Drawing.Point(3, 14);
            this.tabApps.Margin = new System.Windows.Forms.Padding(4);
            this.tabApps.Name = "tabApps";
            this.tabApps.SelectedIndex = 0;
            this.tabApps.Size = new System.Drawing.Size(393, 283);
            this.tabApps.TabIndex = 28;
            this.tabApps.SelectedIndexChanged += new System.EventHandler(this.tabApps_SelectedIndexChanged);
            // 
            // tabSystem
            // 
            this.tabSystem.Controls.Add(this.ckBKAPK);
            this.tabSystem.Controls.Add(this.ckBKShared);
            this.tabSystem.Controls.Add(this.ckBKSystem);
            this.tabSystem.Location = new System.Drawing.Point(4, 25);
            this.tabSystem.Margin = new System.Windows.Forms.Padding(4);
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Padding = new System.Windows.Forms.Padding(4);
            this.tabSystem.Size = new System.Drawing.Size(385, 254);
            this.tabSystem.TabIndex = 0;
            this.tabSystem.Text = "Backup System";
            this.tabSystem.UseVisualStyleBackColor = true;
            // 
            // ckBKAPK
            // 
            this.ckBKAPK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckBKAPK.Checked = true;
            this.ckBKAPK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBKAPK.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckBKAPK.Location = new System.Drawing.Point(12, 25);
            this.ckBKAPK.Margin = new System.Windows.Forms.Padding(4);
            this.ckBKAPK.Name = "ckBKAPK";
            this.ckBKAPK.Size = new System.Drawing.Size(363, 53);
            this.ckBKAPK.TabIndex = 22;
            this.ckBKAPK.Text = "APK - Backup application and data files";
            this.ckBKAPK.UseVisualStyleBackColor = true;
            // 
            // ckBKShared
            // 
            this.ckBKShared.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckBKShared.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckBKShared.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckBKShared.Location = new System.Drawing.Point(12, 100);
            this.ckBKShared.Margin = new System.Windows.Forms.Padding(4);
            this.ckBKShared.Name = "ckBKShared";
            this.ckBKShared.Size = new System.Drawing.Size(363, 45);
            this.ckBKShared.TabIndex = 23;
            this.ckBKShared.Text = "Shared -backup shared storage (external memory)";
            this.ckBKShared.UseVisualStyleBackColor = true;
            // 
            // ckBKSystem
            // 
            this.ckBKSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckBKSystem.Checked = true;
            this.ckBKSystem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBKSystem.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckBKSystem.Location = new System.Drawing.Point(14, 169);
            this.ckBKSystem.Margin = new System.Windows.Forms.Padding(4);
            this.ckBKSystem.Name = "ckBKSystem";
            this.ckBKSystem.Size = new System.Drawing.Size(363, 53);
            this.ckBKSystem.TabIndex = 24;
            this.ckBKSystem.Text = "System - Include system apps and installed applications ";
            this.ckBKSystem.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnBrowserInstallPacket);
            this.tabPage2.Controls.Add(this.btnRefreshApps);
            this.tabPage2.Controls.Add(this.listApps);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage2.Size = new System.Drawing.Size(385, 254);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Application";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnBrowserInstallPacket
            // 
            this.btnBrowserInstallPacket.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowserInstallPacket.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowserInstallPacket.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBrowserInstallPacket.Location = new System.Drawing.Point(196, 216);
            this.btnBrowserInstallPacket.Name = "btnBrowserInstallPacket";
            this.btnBrowserInstallPacket.Size = new System.Drawing.Size(185, 34);
            this.btnBrowserInstallPacket.TabIndex = 16;
            this.btnBrowserInstallPacket.Text = "Choose and Install APK";
            this.btnBrowserInstallPacket.UseVisualStyleBackColor = true;
            this.btnBrowserInstallPacket.Click += new System.EventHandler(this.btnBrowserInstallPacket_Click);
            // 
            // btnRefreshApps
            // 
            this.btnRefreshApps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefreshApps.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshApps.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshApps.Location = new System.Drawing.Point(8, 216);
            this.btnRefreshApps.Margin = new System.Windows.Forms.Padding(4);
            this.btnRefreshApps.Name = "btnRefreshApps";
            this.btnRefreshApps.Size = new System.Drawing.Size(185, 34);
            this.btnRefreshApps.TabIndex = 22;
            this.btnRefreshApps.Text = "Refresh";
            this.btnRefreshApps.UseVisualStyleBackColor = true;
            this.btnRefreshApps.Click += new System.EventHandler(this.btnRefreshApps_Click);
            // 
            // listApps
            // 
            this.listApps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.listApps.Dock = System.Windows.Forms.DockStyle.Top;
            this.listApps.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listApps.FormattingEnabled = true;
            this.listApps.ItemHeight = 16;
            this.listApps.Location = new System.Drawing.Point(4, 4);
            this.listApps.Margin = new System.Windows.Forms.Padding(4);
            this.listApps.Name = "listApps";
            this.listApps.Size = new System.Drawing.Size(377, 196);
            this.listApps.TabIndex = 9;
            this.listApps.SelectedValueChanged += new System.EventHandler(this.listApps_SelectedValueChanged);
            // 
            // tabFileTrans
            // 
            this.tabFileTrans.Controls.Add(this.pnlFileTransferFrom);
            this.tabFileTrans.Controls.Add(this.btnRefreshFileTransfer);
            this.tabFileTrans.Controls.Add(this.cbsdFolder);
            this.tabFileTrans.Controls.Add(this.label5);
            this.tabFileTrans.Location = new System.Drawing.Point(4, 25);
            this.tabFileTrans.Name = "tabFileTrans";
            this.tabFileTrans.Padding = new System.Windows.Forms.Padding(3);
            this.tabFileTrans.Size = new System.Drawing.Size(385, 254);
            this.tabFileTrans.TabIndex = 2;
            this.tabFileTrans.Text = "Trasferimento file";
            this.tabFileTrans.UseVisualStyleBackColor = true;
            // 
            // pnlFileTransferFrom
            // 
            this.pnlFileTransferFrom.Controls.Add(this.label2);
            this.pnlFileTransferFrom.Controls.Add(this.btnFileTransferBrowse);
            this.pnlFileTransferFrom.Controls.Add(this.txtFileFrom);
            this.pnlFileTransferFrom.Controls.Add(this.btnSendFile);
            this.pnlFileTransferFrom.Enabled = false;
            this.pnlFileTransferFrom.Location = new System.Drawing.Point(6, 67);
            this.pnlFileTransferFrom.Name = "pnlFileTransferFrom";
            this.pnlFileTransferFrom.Size = new System.Drawing.Size(378, 126);
            this.pnlFileTransferFrom.TabIndex = 28;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 16);
            this.label2.TabIndex = 27;
            this.label2.Text = "From";
            // 
            // btnFileTransferBrowse
            // 
            this.btnFileTransferBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileTransferBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFileTransferBrowse.Location = new System.Drawing.Point(345, 21);
            this.btnFileTransferBrowse.Name = "btnFileTransferBrowse";
            this.btnFileTransferBrowse.Size = new System.Drawing.Size(28, 23);
            this.btnFileTransferBrowse.TabIndex = 26;
            this.btnFileTransferBrowse.Text = "...";
            this.btnFileTransferBrowse.UseVisualStyleBackColor = true;
            this.btnFileTransferBrowse.Click += new System.EventHandler(this.btnFileTransferBrowse_Click);
            // 
            // txtFileFrom
            // 
            this.txtFileFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileFrom.Location = new System.Drawing.Point(0, 21);
            this.txtFileFrom.Name = "txtFileFrom";
            this.txtFileFrom.Size = new System.Drawing.Size(338, 22);
            this.txtFileFrom.TabIndex = 25;
            // 
            // btnSendFile
            // 
            this.btnSendFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSendFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSendFile.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendFile.Location = new System.Drawing.Point(1, 59);
            this.btnSendFile.Margin = new System.Windows.Forms.Padding(4);
            this.btnSendFile.Name = "btnSendFile";
            this.btnSendFile.Size = new System.Drawing.Size(371, 34);
            this.btnSendFile.TabIndex = 24;
            this.btnSendFile.Text = "Upload";
            this.btnSendFile.UseVisualStyleBackColor = true;
            this.btnSendFile.Click += new System.EventHandler(this.btnSendFile_Click);
            // 
            // btnRefreshFileTransfer
            // 
            this.btnRefreshFileTransfer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefreshFileTransfer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshFileTransfer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshFileTransfer.Location = new System.Drawing.Point(351, 34);
            this.btnRefreshFileTransfer.Margin = new System.Windows.Forms.Padding(4);
            this.btnRefreshFileTransfer.Name = "btnRefreshFileTransfer";
            this.btnRefreshFileTransfer.Size = new System.Drawing.Size(28, 24);
            this.btnRefreshFileTransfer.TabIndex = 23;
            this.btnRefreshFileTransfer.Text = "...";
            this.btnRefreshFileTransfer.UseVisualStyleBackColor = true;
            this.btnRefreshFileTransfer.Click += new System.EventHandler(this.btnRefreshFileTransfer_Click);
            // 
            // cbsdFolder
            // 
            this.cbsdFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbsdFolder.FormattingEnabled = true;
            this.cbsdFolder.Location = new System.Drawing.Point(7, 34);
            this.cbsdFolder.Name = "cbsdFolder";
            this.cbsdFolder.Size = new System.Drawing.Size(338, 24);
            this.cbsdFolder.TabIndex = 16;
            this.cbsdFolder.TextChanged += new System.EventHandler(this.cbsdFolder_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 16);
            this.label5.TabIndex = 11;
            this.label5.Text = "To";
            // 
            // TabLogs
            // 
            this.TabLogs.Controls.Add(this.btnRefreshLogs);
            this.TabLogs.Controls.Add(this.btnDownloadLog);
            this.TabLogs.Controls.Add(this.listLogsFile);
            this.TabLogs.Location = new System.Drawing.Point(4, 25);
            this.TabLogs.Name = "TabLogs";
            this.TabLogs.Padding = new System.Windows.Forms.Padding(3);
            this.TabLogs.Size = new System.Drawing.Size(385, 254);
            this.TabLogs.TabIndex = 3;
            this.TabLogs.Text = "Logs";
            this.TabLogs.UseVisualStyleBackColor = true;
            // 
            // btnRefreshLogs
            // 
            this.btnRefreshLogs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefreshLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshLogs.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshLogs.Location = new System.Drawing.Point(4, 200);
            this.btnRefreshLogs.Margin = new System.Windows.Forms.Padding(4);
            this.btnRefreshLogs.Name = "btnRefreshLogs";
            this.btnRefreshLogs.Size = new System.Drawing.Size(185, 34);
            this.btnRefreshLogs.TabIndex = 26;
            this.btnRefreshLogs.Text = "Refresh";
            this.btnRefreshLogs.UseVisualStyleBackColor = true;
            this.btnRefreshLogs.Click += new System.EventHandler(this.btnRefreshLogs_Click);
            // 
            // btnDownloadLog
            // 
            this.btnDownloadLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownloadLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadLog.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownloadLog.Location = new System.Drawing.Point(196, 200);
            this.btnDownloadLog.Margin = new System.Windows.Forms.Padding(4);
            this.btnDownloadLog.Name = "btnDownloadLog";
            this.btnDownloadLog.Size = new System.Drawing.Size(185, 34);
            this.btnDownloadLog.TabIndex = 25;
            this.btnDownloadLog.Text = "Download";
            this.btnDownloadLog.UseVisualStyleBackColor = true;
            this.btnDownloadLog.Click += new System.EventHandler(this.btnDownloadLog_Click);
            // 
            // listLogsFile
            // 
            this.listLogsFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.listLogsFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.listLogsFile.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listLogsFile.FormattingEnabled = true;
            this.listLogsFile.ItemHeight = 16;
            this.listLogsFile.Location = new System.Drawing.Point(3, 3);
            this.listLogsFile.Margin = new System.Windows.Forms.Padding(4);
            this.listLogsFile.Name = "listLogsFile";
            this.listLogsFile.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listLogsFile.Size = new System.Drawing.Size(379, 164);
            this.listLogsFile.TabIndex = 10;
            // 
            // console
            // 
            this.console.BackColor = System.Drawing.Color.Black;
            this.console.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.console.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.console.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.console.Location = new System.Drawing.Point(0, 205);
            this.console.Margin = new System.Windows.Forms.Padding(4);
            this.console.Name = "console";
            this.console.ReadOnly = true;
            this.console.Size = new System.Drawing.Size(1058, 214);
            this.console.TabIndex = 29;
            this.console.Text = "";
            this.console.Visible = false;
            this.console.WordWrap = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.linkLabel1);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(305, 147);
            this.panel3.TabIndex = 30;
            // 
            // btnOpenShell
            // 
            this.btnOpenShell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenShell.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenShell.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenShell.Location = new System.Drawing.Point(624, 401);
            this.btnOpenShell.Margin = new System.Windows.Forms.Padding(4);
            this.btnOpenShell.Name = "btnOpenShell";
            this.btnOpenShell.Size = new System.Drawing.Size(147, 34);
            this.btnOpenShell.TabIndex = 14;
            this.btnOpenShell.Text = "OpenShell";
            this.btnOpenShell.UseVisualStyleBackColor = true;
            this.btnOpenShell.Visible = false;
            this.btnOpenShell.Click += new System.EventHandler(this.btnOpenShell_Click);
            // 
            // pbScreen
            // 
            this.pbScreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbScreen.Location = new System.Drawing.Point(784, 1);
            this.pbScreen.Name = "pbScreen";
            this.pbScreen.Size = new System.Drawing.Size(205, 350);
            this.pbScreen.TabIndex = 31;
            this.pbScreen.TabStop = false;
            this.pbScreen.Visible = false;
            this.pbScreen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbScreen_MouseClick);
            // 
            // btnLoadScreen
            // 
            this.btnLoadScreen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoadScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadScreen.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoadScreen.Location = new System.Drawing.Point(792, 358);
            this.btnLoadScreen.Margin = new System.Windows.Forms.Padding(4);
            this.btnLoadScreen.Name = "btnLoadScreen";
            this.btnLoadScreen.Size = new System.Drawing.Size(205, 36);
            this.btnLoadScreen.TabIndex = 33;
            this.btnLoadScreen.Text = "Reload screen";
            this.btnLoadScreen.UseVisualStyleBackColor = true;
            this.btnLoadScreen.Visible = false;
            this.btnLoadScreen.Click += new System.EventHandler(this.btnLoadScreen_Click);
            // 
            // pbScreenH
            // 
            this.pbScreenH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbScreenH.Location = new System.Drawing.Point(705, 92);
            this.pbScreenH.Name = "pbScreenH";
            this.pbScreenH.Size = new System.Drawing.Size(350, 205);
            this.pbScreenH.TabIndex = 34;
            this.pbScreenH.TabStop = false;
            this.pbScreenH.Visible = false;
            this.pbScreenH.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbScreenH_MouseClick);
            // 
            // tForeGround
            // 
            this.tForeGround.Enabled = true;
            this.tForeGround.Interval = 1000;
            this.tForeGround.Tick += new System.EventHandler(this.tForeGround_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 154);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(304, 255);
            this.panel1.TabIndex = 17;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblForeGround);
            this.panel2.Controls.Add(this.lblState);
            this.panel2.Controls.Add(this.txtIP);
            this.panel2.Controls.Add(this.btnDisconnect);
            this.panel2.Controls.Add(this.btnConnection);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(300, 239);
            this.panel2.TabIndex = 8;
            // 
            // lblForeGround
            // 
            this.lblForeGround.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblForeGround.Location = new System.Drawing.Point(0, 204);
            this.lblForeGround.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblForeGround.Name = "lblForeGround";
            this.lblForeGround.Size = new System.Drawing.Size(300, 34);
            this.lblForeGround.TabIndex = 14;
            this.lblForeGround.Text = "Foreground";
            this.lblForeGround.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblState
            // 
            this.lblState.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblState.Location = new System.Drawing.Point(0, 105);
            this.lblState.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(300, 80);
            this.lblState.TabIndex = 13;
            this.lblState.Text = "State";
            this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtIP
            // 
            this.txtIP.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIP.Location = new System.Drawing.Point(94, 17);
            this.txtIP.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(202, 26);
            this.txtIP.TabIndex = 12;
            this.txtIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDisconnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDisconnect.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDisconnect.Location = new System.Drawing.Point(155, 51);
            this.btnDisconnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(139, 44);
            this.btnDisconnect.TabIndex = 11;
            this.btnDisconnect.Text = "Disconnection";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // btnConnection
            // 
            this.btnConnection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnection.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnection.Location = new System.Drawing.Point(8, 52);
            this.btnConnection.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnection.Name = "btnConnection";
            this.btnConnection.Size = new System.Drawing.Size(139, 44);
            this.btnConnection.TabIndex = 7;
            this.btnConnection.Text = "Connection";
            this.btnConnection.UseVisualStyleBackColor = true;
            this.btnConnection.Click += new System.EventHandler(this.btnConnection_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 33);
            this.label1.TabIndex = 9;
            this.label1.Text = "Touchzone ip";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1058, 419);
            this.Controls.Add(this.pbScreenH);
            this.Controls.Add(this.btnLoadScreen);
            this.Controls.Add(this.pbScreen);
            this.Controls.Add(this.btnOpenShell);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnKillServer);
            this.Controls.Add(this.btnStartServer);
            this.Controls.Add(this.pnlBackup);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.console);
            this.Controls.Add(this.listDeviceConnected);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.pnlBackup.ResumeLayout(false);
            this.pnlBackupRestore.ResumeLayout(false);
            this.pnlBackupRestore.PerformLayout();
            this.tabApps.ResumeLayout(false);
            this.tabSystem.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabFileTrans.ResumeLayout(false);
            this.tabFileTrans.PerformLayout();
            this.pnlFileTransferFrom.ResumeLayout(false);
            this.pnlFileTransferFrom.PerformLayout();
            this.TabLogs.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreenH)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox listDeviceConnected;
        private System.Windows.Forms.Button btnKillServer;
        private System.Windows.Forms.Panel pnlBackup;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Button btnBrowserFolderBK;
        private System.Windows.Forms.TextBox txtBackupRestore;
        private System.Windows.Forms.Button btnBackupSystem;
        private System.Windows.Forms.TabControl tabApps;
        private System.Windows.Forms.TabPage tabSystem;
        private System.Windows.Forms.CheckBox ckBKAPK;
        private System.Windows.Forms.CheckBox ckBKShared;
        private System.Windows.Forms.CheckBox ckBKSystem;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnRefreshApps;
        private System.Windows.Forms.ListBox listApps;
        private System.Windows.Forms.RichTextBox console;
        private System.Windows.Forms.Button btnStartServer;
        private System.Windows.Forms.TabPage tabFileTrans;
        private System.Windows.Forms.Button btnBrowserInstallPacket;
        private System.Windows.Forms.Panel pnlBackupRestore;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbsdFolder;
        private System.Windows.Forms.Button btnRefreshFileTransfer;
        private System.Windows.Forms.Button btnSendFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnFileTransferBrowse;
        private System.Windows.Forms.TextBox txtFileFrom;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel pnlFileTransferFrom;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnOpenShell;
        private System.Windows.Forms.TabPage TabLogs;
        private System.Windows.Forms.Button btnDownloadLog;
        private System.Windows.Forms.ListBox listLogsFile;
        private System.Windows.Forms.Button btnRefreshLogs;
        private System.Windows.Forms.PictureBox pbScreen;
        private System.Windows.Forms.Button btnLoadScreen;
        private System.Windows.Forms.PictureBox pbScreenH;
        private System.Windows.Forms.Timer tForeGround;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblForeGround;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.MaskedTextBox txtIP;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Button btnConnection;
        private System.Windows.Forms.Label label1;
    }
}

/*
 * Main window of a Windows Forms tool that manages one network-attached Android device through the
 * ADB wrapper held in ADB. The constructor loads saved settings, registers the supported device
 * models, kills any running server and subscribes to the wrapper's events; the Shown handler then
 * clears any devices left over from an earlier session. Connect parses the "ip[:port]" text,
 * connects, and either rejects the device or fills the backup path, starts the screenshot thread
 * and refreshes the current tab. The tab handlers cover backup and restore through FormConfirmBk,
 * app listing and install, upload into /sdcard folders, and log download. A background thread
 * refreshes the mirror images about every 1.5 s, a one-second timer picks which mirror box to
 * show, and clicks on either box become taps; nearly every handler acts on ADB.LastClient after
 * checking it is non-null and in State.device.
 */
using ADBToolLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using TouchzoneManageTool.Properties;

namespace TouchzoneManageTool
{
    public partial class FormMain : Form
    {

        /// <summary>
        /// Single server wrapper created in the constructor; its LastClient is the device that
        /// almost every handler reads, and its ListDevicesConnected list is what connect,
        /// disconnect and refresh walk.
        /// </summary>
        ClassADBServer ADB;
        /// <summary>
        /// Created lazily by DownloadScreenshot and started at most once; it is a background
        /// thread, so it does not keep the process alive after the form closes.
        /// </summary>
        private Thread t_ScreenShot;
        /// <summary>
        /// True while DownloadScreen is fetching and publishing a capture; a pass that finds it set
        /// does nothing, and both the normal path and the catch clear it again.
        /// </summary>
        bool ScreenInDownload;
        volatile bool ScreenDownloaded;
        /// <summary>
        /// Sets the color before the text so the new message never shows in the previous color; it
        /// touches the label directly with no Invoke, so it has to run on the UI thread.
        /// </summary>
        void WriteLabelState(string text, Color color)
        {

            lblState.ForeColor = color;
            lblState.Text = text;
        }
        #region phone console
           /// <summary>
           /// Colors only the text just appended: it records TextLength before and after, selects
           /// that range and sets its color, then collapses the selection. For example, with 10
           /// characters present and "EXIT" appended, it selects start 10, length 4.
           /// </summary>
           void AppendText(Color color, string text)
        {
            var start = console.TextLength;
            console.AppendText(text);
            var end = console.TextLength;

            console.Select(start, end - start);
            {
                
                console.SelectionColor = color;
              
            }
            // Collapsing the selection keeps the next append, and any later user view, from
            // carrying the highlighted range.
            console.SelectionLength = 0;      
        }
          
        delegate void DelegateConsoleAppend(string text, bool error);
        /// <summary>
        /// Red marks lines that came from the error stream, DeepSkyBlue marks everything else; a
        /// call from a worker thread re-enters itself on the UI thread through a synchronous
        /// Invoke.
        /// </summary>
        void ConsoleAppend(string text, bool error)
        {
            Color c = (!error) ? Color.DeepSkyBlue : Color.Red;
            if (console.InvokeRequired)
            {
                DelegateConsoleAppend d = new DelegateConsoleAppend(ConsoleAppend);
                this.Invoke(d, new object[] { text, error });
            }
            else
            {
                // Lines starting with "INPUT ->" get a framed header of dashed lines and a
                // timestamp, so each command stands out from the output below it.
                if (text.StartsWith("INPUT ->"))
                {
                    AppendText(c, "------------------------------------------------------------------------------" + Environment.NewLine);
                    AppendText(c, DateTime.Now.ToString("ddd dd MMMM yyyy - HH:mm:ss") + Environment.NewLine);
                    AppendText(c, text + Environment.NewLine);
                    AppendText(c, "------------------------------------------------------------------------------" + Environment.NewLine);
                    console.ScrollToCaret();
                  
                }
                else if (text != "")
                {
                    // Empty strings are dropped, so blank output lines add nothing to the console.
                    AppendText(c, text + Environment.NewLine);
                    console.ScrollToCaret();
                }
            }
        }
        #endregion
        #region ADB event
        /// <summary>
        /// Rebuilds the hidden device list as "address:port" entries and then acts on the count:
        /// more than one device, exactly one, or none.
        /// </summary>
        void ADB_EventUpdateDeviceConnected(object sender, List<ClassADBClient> ListDeviceConnected)
        {
            listDeviceConnected.Items.Clear();
            foreach (ClassADBClient v in ListDeviceConnected)
            {
                listDeviceConnected.Items.Add(v.addr.ToString() + ":" + v.port.ToString());
            }

            // Only one device may be attached at a time: with two or more, the server is killed,
            // the list is queried again and the backup panel is disabled until a single device
            // connects.
            if (ListDeviceConnected.Count > 1)
            {
                WriteLabelState("Too many device connected ... Automatic server restart ...", Color.Red);
                ADB.KillServer();
                ADB.UpdateDeviceConnect();
                pnlBackup.Enabled = false;

            }
            else if (ListDeviceConnected.Count > 0)
            {
                // A single device has its state shown through RefreshDeviceState, and the list
                // selects it so the hidden list mirrors the active device.
                RefreshDeviceState(ListDeviceConnected[0].addr, ListDeviceConnected[0].port);
                listDeviceConnected.SelectedIndex = 0;
            }
            else
            {
                if (ListDeviceConnected.Count <= 0)
                {
                    pnlBackup.Enabled = false;
                    WriteLabelState("No device connected", Color.Red);
                }


            }
        }
        /// <summary>
        /// Clearing on every command start means the console only ever holds the output of the
        /// latest command.
        /// </summary>
        void ADB_CommandStarted(string Command, string Description)
        {
            console.Clear();
        }
        /// <summary>
        /// Both branches write in blue; the disconnect text shows only the address, while the
        /// connect text also shows the port.
        /// </summary>
        void ADB_EventDeviceConnection(object sender, bool connection, IPAddress ip, int port)
        {
            if (connection)
            {
                WriteLabelState("Connected to " + ip.ToString() + ":" + port.ToString(), Color.Blue);
            }
            else
            {
                WriteLabelState("Disconnected to " + ip.ToString(), Color.Blue);
            }
        }
        /// <summary>
        /// Marks the end of an ADB process run with an "EXIT" line in the console.
        /// </summary>
        void ADB_Exited(object sender, EventArgs e)
        {
            ConsoleAppend("EXIT", false);
        }

        /// <summary>
        /// Standard output lines go to the console in the normal color.
        /// </summary>
        void ADB_OutputDataHandler(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            ConsoleAppend(e.Data, false);

        }

        /// <summary>
        /// Error stream lines go to the console flagged as errors, which ConsoleAppend shows in
        /// red.
        /// </summary>
        void ADB_ErrorDataHandler(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            ConsoleAppend(e.Data, true);

        }
        #endregion
        #region Dialog
        /// <summary>
        /// Returns "" on cancel, one path for a single selection, or the chosen paths joined by ';'
        /// when multiselect is on (for example "a.mp3;b.mp3"); btnSendFile_Click splits on the same
        /// character.
        /// </summary>
        private string FileDialog(string Filter, bool Multiselect)
        {

            OpenFileDialog dialog = new OpenFileDialog() { Title = "Select file ..." };
            dialog.Multiselect = Multiselect;
            dialog.Filter = Filter;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.Multiselect)
                {
                    return string.Join(";", dialog.FileNames);
                }
                else
                {
                    return dialog.FileName;
                }
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Opens at the given folder if it exists, otherwise at its parent if that exists, so a
        /// remembered file path still opens at its folder; otherwise the dialog's default applies.
        /// Returns "" on cancel.
        /// </summary>
        private string FolderDialog(string startfolder)
        {

            FolderBrowserDialog browser = new FolderBrowserDialog();
            if (startfolder != "")
            {
                if (Directory.Exists(startfolder))
                {
                    browser.SelectedPath = startfolder;
                }
                else if (Directory.Exists(Path.GetDirectoryName(startfolder)))
                {
                    browser.SelectedPath = Path.GetDirectoryName(startfolder);
                }
            }
            browser.Description = "Select folder ...";

            if (browser.ShowDialog() == DialogResult.OK)
            {
                return browser.SelectedPath;
            }
            else
            {
                return "";
            }
        }
        #endregion
        #region Device state refresh
        void RefreshDeviceState(IPAddress addrip, int port)
        {
            // Looks the device up by address string alone, so the port argument does not affect
            // which entry is found.
            ClassADBClient c = ADB.ListDevicesConnected.Find(o => o.addr.ToString() == addrip.ToString());
            if (c != null)
            {
                #region state switch
                switch (c.state)
                {
                    // States without a case leave the label and the backup panel as they were.
                    default:
                        break;
                    case State.offline:
                        WriteLabelState("Unable connect to " + c.idConnection + "\nDevice offline try to reboot", Color.Red);
                        pnlBackup.Enabled = false;
                        break;
                    case State.device:
                        // The panel is enabled only when LastClient passes the isCalronor check;
                        // otherwise this case changes neither label nor panel.
                        if (ADB.LastClient.isCalronor)
                        {
                            WriteLabelState("Connected to " + c.idConnection, Color.Blue);
                            pnlBackup.Enabled = true;
                        }
                        break;
                    case State.bootloader:
                        WriteLabelState("Connected to " + c.idConnection + "\nDevice in bootloader", Color.Blue);
                        pnlBackup.Enabled = false;
                        break;

                    case State.undefine:
                        WriteLabelState("No connection.\nTry to reconnect", Color.Blue);
                        pnlBackup.Enabled = false;
                        break;
                }
#endregion
            }
            else
            {

                WriteLabelState("No connection.\nTry to reconnect", Color.Red);
                pnlBackup.Enabled = false;

            }
        }
        #endregion
        /// <summary>
        /// Writes the bytes to the path, replacing any file that is already there.
        /// </summary>
        public void ExtractResource(byte[] bytes, string filename)
        {
            File.WriteAllBytes(filename, bytes);
   }
        /// <summary>
        /// Builds a default file name in the backup box from the current tab. Tab 0 always gets
        /// "&lt;folder&gt;\yyyy_MM_dd-HH_mm_ss-backup-system.ab". Tab 1 works only when the box
        /// holds an existing directory: one selected app gives "&lt;stamp&gt;-&lt;app&gt;.ab",
        /// several give the "*APPNAME*" placeholder, and none gives just the folder with a trailing
        /// backslash. Other tabs leave the box alone.
        /// </summary>
        public void CompletetxtBackupRestore()
        {
            if (txtBackupRestore.Text == "" && tabApps.SelectedIndex == 0)
            {
                // An empty box on tab 0 starts from the user's Documents folder.
                var datapersonal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                txtBackupRestore.Text = datapersonal + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-backup-system.ab";
            }
            // This also runs right after the block above, because the box is no longer empty; it
            // keeps the folder and puts a fresh timestamp on the file name.
            if (txtBackupRestore.Text != "" && tabApps.SelectedIndex == 0)
            {
                var f = Path.GetDirectoryName(txtBackupRestore.Text);
                txtBackupRestore.Text = f + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-backup-system.ab";
            }
            if (txtBackupRestore.Text != "" && tabApps.SelectedIndex == 1)
            {
                // A box that already holds a file path, such as one built for tab 0, is not a
                // directory, so tab 1 leaves it unchanged.
                if (Directory.Exists(txtBackupRestore.Text))
                {
                    var f = txtBackupRestore.Text;

                    if (listApps.SelectedItems.Count == 1)
                    {
                        txtBackupRestore.Text = f + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-" + listApps.SelectedItem.ToString() + ".ab";
                    }
                    else if (listApps.SelectedItems.Count > 1)
                    {
                        txtBackupRestore.Text = f + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-backup-*APPNAME*.ab";
                    }
                    else if (listApps.SelectedItems.Count == 0)
                    {

                        txtBackupRestore.Text = f + "\\";
                    }
                }


            }
        }
        public FormMain(string _ConfigurationPath)
        {
            InitializeComponent();
            // Restores the last "ip:port" text saved by a connect attempt.
            this.txtIP.Text = Settings.Default.LastIp;
            // Three arguments are passed to the wrapper here: the configuration path, true, and
            // the ethernet connection type.
            ADB = new ClassADBServer(_ConfigurationPath, true, ConnectionType.ethernet);
            // Supported devices: model, build id, release, flip and the SurfaceOrientation values
            // that mean vertical.
            ADB.ModelTZs.Add(new CalronorDevice("TOUCHZONE", "TZ01", "7.1", RotateFlipType.RotateNoneFlipNone, new List<int> { 0, 2 }));
            ADB.ModelTZs.Add(new CalronorDevice("TOUCHZONE_V3", "TZ03", "9", RotateFlipType.Rotate270FlipNone, new List<int> { 1, 3 }));
            // Killing the server before the handlers are subscribed starts each session with no
            // attached devices, and any events raised by the kill do not reach this form.
            ADB.KillServer();

            ADB.EventUpdateDeviceConnected += new ClassADBServer.EventUpdateDeviceConnectedHandler(ADB_EventUpdateDeviceConnected);
            ADB.OutputDataHandler += new DataReceivedEventHandler(ADB_OutputDataHandler);
            ADB.ErrorDataHandler += new DataReceivedEventHandler(ADB_ErrorDataHandler);
            ADB.Exited += new EventHandler(ADB_Exited);
            ADB.CommandStarted += new ClassExecuteCommand.ExecuteCommandStartedHandler(ADB_CommandStarted);
            ADB.EventDeviceConnection += new ClassADBServer.EventDeviceConnectionHandler(ADB_EventDeviceConnection);
         // A blank or whitespace-only saved folder leaves the box empty, which
         // CompletetxtBackupRestore later fills with a Documents path.
         if (Settings.Default.LastBackupSystem.Trim() == "")
         {
         txtBackupRestore.Text = "";
         }
         else { 
        // This suffix, "-backup.ab", matches btnBrowserFolderBK_Click and not the
        // "-backup-system.ab" used by CompletetxtBackupRestore.
        txtBackupRestore.Text = Settings.Default.LastBackupSystem + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-backup.ab";
        }
        }
        /// <summary>
        /// The splash screen is closed once the main window is shown.
        /// </summary>
        public FormMain(string _ConfigurationPath, FormSplash _Splash)
            : this(_ConfigurationPath)
        {
            // Close is marshalled onto the splash form's own thread through its Invoke.
            this.Shown += (sender, e) => _Splash.Invoke(new MethodInvoker(_Splash.Close));
        }
        /// <summary>
        /// Queries the server once the window is visible; if devices are already attached, the
        /// server is killed so the user starts from none. The wait cursor covers these blocking
        /// calls.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            WriteLabelState("Check daemon connection and read connected device ... ", Color.Blue);
            ADB.UpdateDeviceConnect();

            if (ADB.ListDevicesConnected.Count > 0)
            {
                WriteLabelState("Disconnect all device ... \nwait few second ... ", Color.Blue);
                ADB.KillServer();
            }
            WriteLabelState("Ready to connect device ... insert ip address and press connect ... ", Color.Blue);

            Cursor = Cursors.Default;

        }
        /// <summary>
        /// Killing the server on close leaves no device connected through this session's server.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ADB.KillServer();
            Cursor = Cursors.Default;
        }

        #region Control event
        /// <summary>
        /// Clears both lists, detaches every known device, parses the address, connects, and then
        /// either rejects the device or prepares the tabs for it.
        /// </summary>
        private void btnConnection_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            listApps.Items.Clear();
            listLogsFile.Items.Clear();

            if (ADB.ListDevicesConnected.Count > 0)
            {
                // A disconnect takes the device off the server's list, so the loop walks a copy.
                List<ClassADBClient> connected = ADB.ListDevicesConnected.ToList();
                for (int i = 0; i < connected.Count; i++)
                {
                    ClassADBClient lc = connected[i];
                    WriteLabelState("Disconnect  " + lc.idConnection + "... \nWait few second... ", Color.Blue);
                    // A failed disconnect kills the whole server and stops the loop, since killing
                    // it detaches the remaining devices as well.
                    if (!lc.Disconnect())
                    {
                        WriteLabelState("An error occured ... kill server ... ", Color.Red);
                        ADB.KillServer();
                        break;
                    }
                }
            }
            // Text without ':' uses port 5555; otherwise the parts before and after the first ':'
            // are the host and port, and anything after a second ':' is ignored.
            string Ip = this.txtIP.Text.Trim();
            string port = "5555";

            if (this.txtIP.Text.Contains(":"))
            {
                Ip = this.txtIP.Text.Trim().Split(':')[0];
                port = this.txtIP.Text.Trim().Split(':')[1];
            }
            int iport = 5555;
            IPAddress addrip;
            // Either parse failure clears the status label, shows a message and skips the connect.
            if (!IPAddress.TryParse(Ip, out addrip))
            {
                WriteLabelState("", Color.Blue);
                MessageBox.Show("Ip address is not a valid ip", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!int.TryParse(port, out iport))
            {
                WriteLabelState("", Color.Blue);
                MessageBox.Show("Port value is not a valid port", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else
            {
                WriteLabelState("Try to connect to " + addrip.ToString() + ":" + iport.ToString(), Color.Blue);
                bool conn = ADB.Connect(addrip, iport);
                // The address is saved before the result is checked, so a failed attempt is
                // remembered too.
                Settings.Default.LastIp = addrip.ToString() + ":" + iport.ToString();
                Settings.Default.Save();
                if (!conn)
                {
                    WriteLabelState("Unable to connect to " + addrip.ToString() + ":" + iport.ToString(), Color.Red);
                }
                else if (ADB.LastClient != null && ADB.LastClient.state == State.device)
                {
                    // A device that fails the isCalronor check is detached, the server is killed
                    // and the lists are emptied, so none of the tabs can act on it.
                    if (!ADB.LastClient.isCalronor)
                    {
                        pnlBackup.Enabled = false;
                        listDeviceConnected.Items.Clear();
                        listApps.Items.Clear();
                        listLogsFile.Items.Clear();
                        ADB.LastClient.Disconnect();
                        ADB.KillServer();
                        ADB.UpdateDeviceConnect();
                        // Written after the disconnect, whose events set the label too.
                        WriteLabelState("You can use this software only with CALRONOR TZ", Color.Red);
                    }
                    else
                    {
                        // For an accepted device: fill the backup file name, start the screenshot
                        // thread (once per form), then reload the list of whichever tab is open,
                        // apps on tab 1 or logs on tab 3.
                        CompletetxtBackupRestore();
                        DownloadScreenshot();

                        if (tabApps.SelectedIndex == 1 && ADB.LastClient != null && ADB.LastClient.state == State.device)
                        {
                            CompletetxtBackupRestore();
                            btnRefreshApps_Click(sender, e);
                        }
                        if (tabApps.SelectedIndex == 3 && ADB.LastClient != null && ADB.LastClient.state == State.device)
                        {

                            btnRefreshLogs_Click(sender, e);


                        }

                    }
                }
            }
            Cursor = Cursors.Default;

        }



        /// <summary>
        /// Uses only the host part of the text; an address missing from the server list just
        /// triggers a refresh, and any exception kills the server as a last resort.
        /// </summary>
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                this.listApps.Items.Clear();
                listLogsFile.Items.Clear();
                string Ip = this.txtIP.Text.Trim();
                if (this.txtIP.Text.Contains(":"))
                {
                    Ip = this.txtIP.Text.Trim().Split(':')[0];
                }
                IPAddress addrip;
                if (IPAddress.TryParse(Ip, out addrip))
                {
                    WriteLabelState("Try to disconnect to " + Ip, Color.Blue);
                    ClassADBClient lc = ADB.ListDevicesConnected.Find(o => o.addr.ToString() == Ip.Trim());

                    if (lc == null)
                    {
                        ADB.UpdateDeviceConnect();
                    }
                    else
                    {
                        lc.Disconnect();
                        ADB.UpdateDeviceConnect();
                    }
                }
                else
                    MessageBox.Show("Ip address is not a valid ip", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                WriteLabelState("An error occured ... kill server ... ", Color.Red);
                ADB.KillServer();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// This button and Start server are hidden in the designer; this one empties the device
        /// list and kills the server.
        /// </summary>
        private void btnKillServer_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            WriteLabelState("Kill server ...", Color.Blue);
            listDeviceConnected.Items.Clear();
            ADB.KillServer();
            WriteLabelState("Ready to connect device ... insert ip address and press connect ... ", Color.Blue);

            Cursor = Cursors.Default;
        }

        private void btnStartServer_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            WriteLabelState("Start server ... \nwait few second ...", Color.Blue);
            listDeviceConnected.Items.Clear();
            // After the start, UpdateDeviceConnect refreshes the list, and the list-update handler
            // then sets the label.
            ADB.StartServer(false);
            ADB.UpdateDeviceConnect();
            Cursor = Cursors.Default;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marks the link visited before the default browser is asked to open the support page.
            linkLabel1.LinkVisited = true;

            System.Diagnostics.Process.Start("http://www.vendor-support.example/en/support/");
        }
        #endregion
        #region tab backup and restore

        /// <summary>
        /// Tabs 0 and 1 show the backup/restore panel, tab 1 also reloads the app list; tabs 2 and
        /// 3 hide it and reload their own lists. Tab 2 disables the upload panel until its folder
        /// refresh succeeds.
        /// </summary>
        private void tabApps_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabApps.SelectedIndex)
            {
                case 0://backup system
                    CompletetxtBackupRestore();
                    pnlBackupRestore.Visible = true;
                    break;

                case 1://backup application
                    //backup app list
                    CompletetxtBackupRestore();
                    btnRefreshApps_Click(sender, e);
                    pnlBackupRestore.Visible = true;
                    break;
                case 2://file transfer
                    pnlFileTransferFrom.Enabled = false;
                    btnRefreshFileTransfer_Click(sender, e);
                    pnlBackupRestore.Visible = false;
                    break;
                case 3:

                    btnRefreshLogs_Click(sender, e);
                    pnlBackupRestore.Visible = false;
                    //refresh list logs
                    break;
                default:
                    pnlFileTransferFrom.Enabled = false;
                    pnlBackupRestore.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Taps the backup/restore confirmation screen. Confirm taps near the bottom right at
        /// (width-10, height-50); deny taps at x = 10. For example, 800x1280 gives (790,1230) or
        /// (10,1230). Each of the retry passes (at least one) first waits sleep ms, then taps if
        /// the confirmation window is in the foreground, so more than one tap can land. Returns
        /// true if at least one tap was sent.
        /// </summary>
        bool TapConfirmBackup(int sleep, int retry, bool confirm)
        {
            int width = ADB.LastClient.resolution.Width;
            int height = ADB.LastClient.resolution.Height;
            int xc = width - 10;
            int yc = height - 50;
            if (!confirm)
            {
                xc = 10;
            }
            // Zero or negative counts still give one pass.
            if (retry < 1)
            {
                retry = 1;
            }
            bool confirmed = false;
            for (int i = 0; i < retry; i++)
            {
                Thread.Sleep(sleep);
                string foreground = "com.android.backupconfirm.BackupRestoreConfirmation";
                // The foreground name is compared trimmed and case-insensitive with the backup
                // confirmation activity, so a tap goes out only while that screen is up.
                if (ADB.LastClient.ForeGroungWindows().Trim().ToUpper() == foreground.Trim().ToUpper())
                {

                    ADB.LastClient.TapScreen(xc, yc);
                    confirmed = true;
                }
            }
            if (!confirm)
            {
                if (confirmed)
                {
                    // After a deny tap, the confirmation app is also force-stopped so its screen
                    // does not stay open.
                    ADB.LastClient.StopApplication("com.android.backupconfirm");
                }
            }
            return confirmed;
        }
        /// <summary>
        /// Tabs 0 and 1 each keep their own remembered folder; Save runs even after a cancel, which
        /// stores the unchanged value. The box gets a new name only when a folder was chosen.
        /// </summary>
        private void btnBrowserFolderBK_Click(object sender, EventArgs e)
        {
            string fd = "";
            if (tabApps.SelectedIndex == 0)
            {
                fd = FolderDialog(Settings.Default.LastBackupSystem);
                // A cancelled dialog gives "" and keeps the remembered folder.
                if (fd != "")
                    Settings.Default.LastBackupSystem = fd;
                Settings.Default.Save();

            }
            if (tabApps.SelectedIndex == 1)
            {
                fd = FolderDialog(Settings.Default.LastBackupApp);
                if (fd != "")
                    Settings.Default.LastBackupApp = fd;
                Settings.Default.Save();

            }
            if (fd != "" && tabApps.SelectedIndex == 0)
            {
                txtBackupRestore.Text = fd + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-backup.ab";
            }
            else if (fd != "" && tabApps.SelectedIndex == 1)
            {
                // Same naming rules as CompletetxtBackupRestore for tab 1: app name, "*APPNAME*"
                // placeholder, or the bare folder.
                if (listApps.SelectedItems.Count == 1)
                {
                    txtBackupRestore.Text = fd + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-" + listApps.SelectedItem.ToString() + ".ab";
                }
                else if (listApps.SelectedItems.Count > 1)
                {
                    txtBackupRestore.Text = fd + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-*APPNAME*.ab";
                }
                else if (listApps.SelectedItems.Count == 0)
                {
                    txtBackupRestore.Text = fd + "\\";
                }
            }
        }
        private void btnBackupSystem_Click(object sender, EventArgs e)
        {

            // A confirmation app left running from an earlier backup or restore has to be stopped
            // first; answering No abandons the backup.
            if (ADB.LastClient != null && ADB.LastClient.state == State.device && ADB.LastClient.RunningApplication("com.android.backupconfirm"))
            {
                //message button .... do you want kill backup process

                if (MessageBox.Show("The backup or restore process is already active. To continue, you have to close it.\nClose it", "Help me", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ADB.LastClient.StopApplication("com.android.backupconfirm");
                }
                else
                {
                    return;
                }

            }

            // The password dialog is shown before the tab is checked, so it appears even when the
            // backup later fails its device check.
            FormPassword FP = new FormPassword();
            FP.ShowDialog();
            string pwd = FP.Password;

            switch (tabApps.SelectedIndex)
            {
                case 0:

                    // For example, with APK and System checked and Shared unchecked the arguments
                    // become "-all  -apk -noshared -system", each flag added with its own leading
                    // space.
                    var arg = "-all ";
                    arg += (ckBKAPK.Checked) ? " -apk" : " -noapk";
                    arg += (ckBKShared.Checked) ? " -shared" : " -noshared";
                    arg += (ckBKSystem.Checked) ? " -system" : " -nosystem";
                    if (ADB.LastClient != null && ADB.LastClient.state == State.device)
                    {

                        // The backup is started on the dialog before ShowDialog, so the dialog
                        // opens with the job already running and blocks this form until it closes.
                        FormConfirmBk c = new FormConfirmBk(ADB);

                        c.ExecuteBackup(txtBackupRestore.Text, arg, pwd);
                        c.ShowDialog();
                        // Under Mono, the dialog hiding itself before its message leaves this window disabled.
                        this.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("Error connect to device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    break;

                case 1:
                    // A backup runs only for exactly one selected app; with none a warning is
                    // shown.
                    if (listApps.SelectedItems.Count == 1)
                    {
                        FormConfirmBk c = new FormConfirmBk(ADB);

                        c.ExecuteBackupApp(txtBackupRestore.Text, listApps.SelectedItem.ToString(), pwd);

                        c.ShowDialog();
                        // Under Mono, the dialog hiding itself before its message leaves this window disabled.
                        this.Enabled = true;
                    }
                    else if (listApps.SelectedItems.Count == 0)
                    {
                        MessageBox.Show("No app selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Only .ab files are offered; a cancelled dialog returns "" and nothing happens.
            string Filter = "Android bakup|*.ab";
            string file = FileDialog(Filter, false);
            if (file != "")
            {


                // The file must still exist and the device must be ready; otherwise the same
                // connection error is shown for both cases.
                if (File.Exists(file) && ADB.LastClient != null && ADB.LastClient.state == State.device)
                {
                    FormPassword FP = new FormPassword();
                    FP.ShowDialog();
                    string pwd = FP.Password;
                    FormConfirmBk c = new FormConfirmBk(ADB);
                    c.RestoreBackup(file, pwd);
                    c.ShowDialog();
                    // Under Mono, the dialog hiding itself before its message leaves this window disabled.
                    this.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Error connect to device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region file trasfer
        /// <summary>
        /// Lists /sdcard and offers only the Ringtones and Pictures folders that exist there;
        /// finding one enables the upload panel. If entries exist but neither folder is among them,
        /// setting SelectedIndex 0 on the empty combo throws and the catch reports a read error.
        /// </summary>
        private void btnRefreshFileTransfer_Click(object sender, EventArgs e)
        {

            try
            {
                cbsdFolder.Items.Clear();

                if (ADB.LastClient != null && ADB.LastClient.state == State.device)
                {
                    List<string> listFolder = ADB.LastClient.ListFolder("/sdcard");
                    if (listFolder.Count > 0)
                    {
                        // Entries are compared as full paths with a trailing slash, which the
                        // destination names built in btnSendFile_Click rely on.
                        if (listFolder.FindIndex(o => o == "/sdcard/Ringtones/") >= 0)
                        {
                            cbsdFolder.Items.Add("/sdcard/Ringtones/");

                        }
                        if (listFolder.FindIndex(o => o == "/sdcard/Pictures/") >= 0)
                        {
                            cbsdFolder.Items.Add("/sdcard/Pictures/");
                        }
                        cbsdFolder.SelectedIndex = 0;
                        pnlFileTransferFrom.Enabled = true;
                    }
                    else
                    {

                        MessageBox.Show("Unable to found folder in SDCARD\n", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        pnlFileTransferFrom.Enabled = false;
                    }
                }
                else
                {
                    MessageBox.Show("Error connect to device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                MessageBox.Show("Error to read folder SDCARD in device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                pnlFileTransferFrom.Enabled = false;

            }

        }

        /// <summary>
        /// The file filter follows the chosen folder: audio types for Ringtones, image types for
        /// Pictures, any file otherwise. Several files may be picked and come back joined with ';'.
        /// </summary>
        private void btnFileTransferBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string Filter = " |*.*";
                switch (cbsdFolder.SelectedItem as string)
                {
                    case "/sdcard/Ringtones/":

                        Filter = " Audio format|*.mp3;*.aac;*.obb";



                        break;
                    case "/sdcard/Pictures/":

                        Filter = "All Graphics Types|*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff";



                        break;



                    default:
                        break;
                }
                string file = FileDialog(Filter, true);


                // A cancelled dialog returns "", which clears any earlier choice.
                txtFileFrom.Text = file;
            }
            catch
            {
                MessageBox.Show("Error to transfer file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Uploads each chosen file into the selected device folder and sums up the results in one
        /// message; failures are collected per local path.
        /// </summary>
        private void btnSendFile_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Dictionary<string, string> dicUpload = new Dictionary<string, string>();

                List<string> listFilePath = txtFileFrom.Text.Split(';').ToList();
                // Removing empty entries makes an empty box count as zero files and not as one
                // missing file.
                listFilePath.RemoveAll(o => o == "");

                foreach (var item in listFilePath)
                {
                    // The folder text ends with '/', so plain concatenation gives the device path,
                    // for example "/sdcard/Pictures/" + "a.png" = "/sdcard/Pictures/a.png".
                    string deviceFolder = cbsdFolder.Text + Path.GetFileName(item);
                    if (File.Exists(item))
                    {
                        if (ADB.LastClient != null && ADB.LastClient.state == State.device)
                        {
                            string res = ADB.LastClient.UploadFile(item, deviceFolder, true);
                            // "SUCCESS" counts as done and "FAILURE" or "ERROR" are recorded; any
                            // other result string is neither recorded nor reported.
                            if (res != "SUCCESS")
                            {
                                if (res == "FAILURE" || res == "ERROR")
                                {
                                    dicUpload.Add(item, res);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Error to send file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dicUpload.Add(item, "ERROR");
                        }

                    }
                    else
                    {
                        // A local path that no longer exists is recorded without calling the
                        // device. The same path listed twice makes Add throw, and the outer catch
                        // shows the generic send error.
                        dicUpload.Add(item, "NOT EXSIT");
                    }
                }
                if (listFilePath.Count == 0)
                {
                    MessageBox.Show("No file selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (dicUpload.Count == 0)
                {
                    MessageBox.Show("File transfer successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    string error = "";
                    foreach (var item in dicUpload)
                    {
                        error = error + item.Key + " " + item.Value + "\n";
                    }
                    // The counts are failures over files tried; for example, one failure out of
                    // three files gives "(1/3)" followed by one line per failed path.
                    MessageBox.Show("Error to trasfer file (" + dicUpload.Count + "/" + listFilePath.Count + ")\n" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch
            {
                MessageBox.Show("Error to send file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            Cursor = Cursors.Default;

        }

        private void cbsdFolder_TextChanged(object sender, EventArgs e)
        {
            // The file filter depends on the folder, so changing the folder clears the chosen
            // files.
            this.txtFileFrom.Text = "";
        }
        #endregion
        #region tab application
        /// <summary>
        /// Loads third-party apps followed by the vendor's apps, then selects the first entry;
        /// selecting it fires listApps_SelectedValueChanged, which renames the backup file. The
        /// backup panel is disabled while loading and enabled again afterwards, even when no device
        /// was ready.
        /// </summary>
        private void btnRefreshApps_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            pnlBackup.Enabled = false;
            listApps.Items.Clear();

            ///app list item
            if (ADB.LastClient != null && ADB.LastClient.state == State.device)
            {
                List<string> listfoundall = new List<string>();
                listfoundall.AddRange(ADB.LastClient.GetThirdPartApp());
                listfoundall.AddRange(ADB.LastClient.GetCalronorApp());
                listApps.Items.AddRange(listfoundall.ToArray());
            }
            else
            {
                MessageBox.Show("Error connection to device ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (listApps.Items.Count > 0)
            {
                listApps.SelectedIndex = 0;
            }

            pnlBackup.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Installs a chosen APK on the current device; a cancelled dialog gives "", which fails
        /// the File.Exists check, so nothing runs. Any result other than "SUCCESS" is shown as the
        /// error text.
        /// </summary>
        private void btnBrowserInstallPacket_Click(object sender, EventArgs e)
        {
            try
            {
                string Filter = "APK|*.apk";
                string apkfile = FileDialog(Filter, false);
                if (File.Exists(apkfile) && ADB.LastClient != null && ADB.LastClient.state == State.device)
                {
                    string Result;
                    Result = ADB.LastClient.InstallPaket(apkfile, false);
                    if (Result == "SUCCESS")
                    {
                        MessageBox.Show("Installed app successfully", "Install", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Result, "Install", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
            }
            catch
            {
                MessageBox.Show("Error to install app selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        #endregion

        /// <summary>
        /// Only on tab 1: several selected apps lock the path box and switch the name to the
        /// "*APPNAME*" placeholder; one selected app unlocks it and names the file after that app.
        /// Both keep the folder of the current path, so the box must already hold a file name and
        /// not a bare folder.
        /// </summary>
        private void listApps_SelectedValueChanged(object sender, EventArgs e)
        {
            if (listApps.SelectedItems.Count > 1 && tabApps.SelectedIndex == 1)
            {
                this.txtBackupRestore.Enabled = false;
                if (txtBackupRestore.Text != "" && tabApps.SelectedIndex == 1)
                {
                    var f = Path.GetDirectoryName(txtBackupRestore.Text);
                    txtBackupRestore.Text = f + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-*APPNAME*.ab";
                }
            }
            else if (listApps.SelectedItems.Count > 0 && tabApps.SelectedIndex == 1)
            {
                if (txtBackupRestore.Text != "")
                {
                    var f = Path.GetDirectoryName(txtBackupRestore.Text);
                    txtBackupRestore.Text = f + "\\" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + "-" + listApps.SelectedItem.ToString() + ".ab";
                }
                this.txtBackupRestore.Enabled = true;
            }
        }

        /// <summary>
        /// Lists /sdcard entries filtered by the "| grep _log.txt" part of the path string, so only
        /// names containing "_log.txt" appear; the first is then selected. The backup panel is
        /// disabled while loading and enabled again afterwards.
        /// </summary>
        private void btnRefreshLogs_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            pnlBackup.Enabled = false;
            listLogsFile.Items.Clear();

            if (ADB.LastClient != null && ADB.LastClient.state == State.device)
            {

                listLogsFile.Items.AddRange(ADB.LastClient.GetListFile("/sdcard/ | grep _log.txt").ToArray());
            }
            else
            {
                MessageBox.Show("Error connection to device ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (listLogsFile.Items.Count > 0)
            {
                listLogsFile.SelectedIndex = 0;
            }

            pnlBackup.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Asks for a target folder first; a cancel ends the handler with no message. Each selected
        /// name is fetched from /sdcard into that folder, and a file counts as failed when it is
        /// not found locally afterwards.
        /// </summary>
        private void btnDownloadLog_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            var item = listLogsFile.SelectedItems;
            List<string> FailureDownload = new List<string>();
            string destination = FolderDialog(Settings.Default.LastFileDownload);
            if(destination != "")
            {
            Settings.Default.LastFileDownload = destination;
            Settings.Default.Save();
            foreach (string file in item)
            {
                if (ADB.LastClient != null && ADB.LastClient.state == State.device)
                {

                    ADB.LastClient.DownloadFile("/sdcard/" + file, destination + "\\" + file, true);

                    if (!File.Exists(destination + "\\" + file))
                    {
                        FailureDownload.Add(destination + "\\" + file);
                    }
                }
                else
                {
                    MessageBox.Show("Error connect to device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // The result messages run only after a folder was chosen; with nothing selected the
            // loop does nothing and the warning is shown.
            if (item.Count == 0)
            {
                MessageBox.Show("No file selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (FailureDownload.Count == 0)
            {
                // This branch runs only with no failures, so both numbers shown are the selected
                // count.
                MessageBox.Show("Download file successfully (" + (item.Count - FailureDownload.Count) + " / " + item.Count + ")", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string error = "";
                foreach (var ii in FailureDownload)
                {
                    error = error + ii + "\n";
                }
                MessageBox.Show("Error to download file (" + FailureDownload.Count + "/" + item.Count + ")\n" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            }
            Cursor = Cursors.Default;
        }

        private void btnOpenShell_Click(object sender, EventArgs e)
        {
           
            // Opens a shell on the current device; the button that calls this is hidden in the
            // designer.
            ADB.LastClient.Openshell();
        }

        delegate void DelegateVoidSetBmpPicture(Image image);
        /// <summary>
        /// Creates the capture thread on the first call. Its loop never ends, so once started it
        /// stays alive and later calls, such as Reload screen, only find IsAlive true and return.
        /// </summary>
        private void DownloadScreenshot()
        {

            if (t_ScreenShot == null)
            {
                // second thread ScreenVisualitation
                t_ScreenShot = new Thread(() =>
                {

                    while (true)
                    {

                        DownloadScreen();

                        // Waits 1.5 s between passes, so the mirror updates at most about every
                        // 1.5 s.
                        Thread.Sleep(1500);
                    }
                })
                {
                    IsBackground = true

                };

            }
            if (!t_ScreenShot.IsAlive)
                t_ScreenShot.Start();
        }

        private void btnLoadScreen_Click(object sender, EventArgs e)
        {
            DownloadScreenshot();


        }
        /// <summary>
        /// Runs on the capture thread: it saves a screenshot to tmp.jpg in the current directory,
        /// loads a copy, and hands it to the UI thread for both mirror boxes.
        /// </summary>
        private void DownloadScreen()
        {
            try
            {
                // A pass is skipped while no device is ready or while another capture is still
                // running.
                if (ADB.LastClient != null && ADB.LastClient.state == State.device && !ScreenInDownload)
                {
                    ScreenInDownload = true;
                    string path = Path.Combine(Directory.GetCurrentDirectory(), "tmp.jpg");
                    ADB.LastClient.GetScreenshot(path);
                    if (File.Exists(path))
                    {
                        Image img;
                        // A copy, so the file is not held open and the next capture can overwrite it.
                        using (Image capture = Image.FromFile(path))
                        {
                            img = new Bitmap(capture);
                        }
                        // The boxes belong to the UI thread; the images they showed before are
                        // released once replaced.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            Image shown = this.pbScreen.Image;
                            Image shownH = this.pbScreenH.Image;
                            // Rotating 90° turns a 1280x800 capture into an 800x1280 portrait for
                            // pbScreen; the clone is then rotated a further 270°, a full turn in
                            // total, so pbScreenH shows the capture in its original 1280x800
                            // layout.
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            this.pbScreen.SizeMode = PictureBoxSizeMode.StretchImage;
                            this.pbScreen.Image = img;
                            Image imgClock = (Image)img.Clone();
                            imgClock.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            this.pbScreenH.SizeMode = PictureBoxSizeMode.StretchImage;
                            this.pbScreenH.Image = imgClock;
                            shown?.Dispose();
                            shownH?.Dispose();
                        }));
                    }
                    // Cleared only after Invoke returns, so the UI update is finished before the
                    // next capture can start.
                    ScreenInDownload = false;
                }
            }
            catch
            {
                // Any failure, including one inside the Invoke, clears the flag so the next pass
                // can try again.
                ScreenInDownload = false;
            }
        }

        /// <summary>
        /// Maps a click on the mirror to device pixels. The image is stretched over the box, so dx
        /// is the box width, and dy matches the 350 px height of pbScreen in the designer. For
        /// example, with resolution 800x1280 and the 205x350 box, a click at (109,175) becomes
        /// (109*800/205, 175*1280/350) = (425,640). Integer division truncates at every step.
        /// </summary>
        private void pbScreen_MouseClick(object sender, MouseEventArgs e)
        {
            int width = ADB.LastClient.resolution.Width;
            int height = ADB.LastClient.resolution.Height;
            int dx = pbScreen.Width;
            int dy = 350;
            int x = e.X;
            int y = e.Y;
            int Tx = (x * width) / dx;
            int Ty = (y * height) / dy;
            ADB.LastClient.TapScreen(Tx, Ty);

        }

        /// <summary>
        /// pbScreenH is 350 px wide: dx, computed from pbScreen.Height (350), spreads x over the
        /// device's long side, and dy is 350 as in pbScreen_MouseClick.
        /// </summary>
        private void pbScreenH_MouseClick(object sender, MouseEventArgs e)
        {
            int width = ADB.LastClient.resolution.Width;
            int height = ADB.LastClient.resolution.Height;
            // With resolution 800x1280: dx = 800*350/1280 = 218 (truncated from 218.75), so a
            // click at x = 175 gives Tx = 175*800/218 = 642, and y = 100 gives Ty = 100*1280/350 =
            // 365.
            int dx = (width * pbScreen.Height) / height;
            int dy = 350;
            int x = e.X;
            int y = e.Y;
            int Tx = (x * width) / dx;
            int Ty = (y * height) / dy;
            ADB.LastClient.TapScreen(Tx, Ty);
        }

        /// <summary>
        /// Runs every second on the UI thread, since the designer enables the timer with a 1000 ms
        /// interval. It shows the foreground window name, then shows pbScreen for vertical,
        /// pbScreenH for horizontal, and hides both for any other orientation. Each device query
        /// here runs on the UI thread.
        /// </summary>
        private void tForeGround_Tick(object sender, EventArgs e)
        {

            if (ADB.LastClient != null)
            {
                lblForeGround.Text = ADB.LastClient.ForeGroungWindows();
                switch (ADB.LastClient.GetOrientation().orientation)
                {
                    case OrientationL.vertical:
                        pbScreenH.Visible = false;
                        pbScreen.Visible = true;
                        break;
                    case OrientationL.horizontal:
                        pbScreenH.Visible = true;
                        pbScreen.Visible = false;
                        break;
                    default:
                        pbScreenH.Visible = false;
                        pbScreen.Visible = false;
                        break;
                }
            }
        }

    }


}

/*
 * Runs a device backup, an app backup or a restore over ADB while the form shows progress, and
 * reports the outcome in a message box. Each public Execute or Restore method clears any old
 * confirmation screen, stores the target file, and starts two background threads. A worker thread
 * makes the blocking client call and sets Error on "FAILURE". A watcher thread starts the worker,
 * taps the on-device confirmation screen through TapConfirmBackup, and polls the device. It then
 * reports, hides and closes the form through Invoke-based helpers. The volatile Error flag is
 * shared by the worker, the watcher and the cancel button, and is reset at the start of each run.
 */
using ADBToolLib;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace TouchzoneManageTool
{
    public partial class FormConfirmBk : Form
    {
        /// <summary>
        /// Device server wrapper; its LastClient is the device every operation here talks to, and
        /// each public method dereferences it without a null check.
        /// </summary>
        ClassADBServer ADB;
        /// <summary>
        /// Milliseconds TapConfirmBackup waits before each check for the confirmation activity.
        /// </summary>
        private int DelayConfirm = 1800;
        /// <summary>
        /// Set by each run before its threads start; UpdateLabelSize reads this field rather than
        /// its own argument.
        /// </summary>
        private string FileName = "";
        /// <summary>
        /// Volatile because the worker thread, the watcher thread and the UI-thread cancel click
        /// all write it while the watcher reads it.
        /// </summary>
        private volatile bool Error = false;

        public FormConfirmBk(ClassADBServer _ADB)
        {
            InitializeComponent();
            ADB = _ADB;
            FileName = "";
        }

        /// <summary>
        /// Cancel button: on a still-connected device it marks the run as failed and dismisses the
        /// confirmation app, then closes the form whatever the device state.
        /// </summary>
        private void btnBackupSystem_Click(object sender, EventArgs e)
        {
            if (ADB.LastClient != null)
            {
                if (ADB.LastClient.state == State.device)
                {
                    // Set before the confirmation app is stopped, so the watcher, which breaks out
                    // when that app disappears, takes the error path and does not wait in Join for
                    // the command.
                    Error = true;
                    ADB.LastClient.StopApplication("com.android.backupconfirm");
                    ADB.LastClient.GoToHome(true);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Returns at once; the outcome is shown later from the watcher thread. Must be called with
        /// ADB.LastClient set.
        /// </summary>
        public void ExecuteBackupApp(string filename, string appname, string password)
        {
            // Clears a flag left by an earlier run or cancel, so it cannot decide this run's
            // result.
            Error = false;
            Thread BackupAppProcess;
            // Dismisses any leftover confirmation screen so TapConfirmBackup only matches the one
            // this backup opens.
            ADB.LastClient.StopApplication("com.android.backupconfirm");
            ADB.LastClient.GoToHome(false);
            FileName = filename;
            BackupAppProcess = new Thread(delegate ()
            {
                // Only the exact string "FAILURE" counts as an error; a cancel or crash flag set
                // meanwhile stays.
                if (ADB.LastClient.BackupApp(filename, appname) == "FAILURE")
                {
                    Error = true;
                }
            })
            {
                // Background threads do not keep the process alive if the application exits
                // mid-transfer.
                IsBackground = true
            };
            Thread BackupAppTask_check = new Thread(delegate ()
            {
                // The worker is started here, not on the caller's thread, so the confirmation
                // tapping follows the command on the same thread that then polls it.
                BackupAppProcess.Start();
                // Blocks this thread until the confirmation activity is seen and tapped or all
                // attempts run out; the return value is not used, so a missed screen is detected
                // only through the polling below.
                TapConfirmBackup(DelayConfirm, 3, true, password);

                // Runs while the transfer thread is alive. It stops early when the client is gone,
                // disconnected, or the confirmation app has exited; a crash dialog marks the run as
                // failed.
                while (BackupAppProcess.IsAlive)
                {
                    // Polls every 100 ms. The size label is refreshed through a synchronous
                    // Invoke, so this loop waits for the UI thread each pass.
                    this.UpdateLabelSize(filename);
                    if (ADB.LastClient != null)
                    {
                        if (ADB.LastClient.state == State.device)
                        {
                            if (ADB.LastClient.RunningApplication("com.android.backupconfirm"))
                            {
                                if (ADB.LastClient.foregroundProcess.ToUpper().Contains("APPLICATION ERROR"))
                                {
                                    Error = true;
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
                // Unless a crash or the cancel button already decided, the command's own result
                // decides: it may still be running after the confirmation app has gone.
                if (!Error)
                {
                    // No timeout: if the device command never returns, neither does this thread.
                    BackupAppProcess.Join();
                }
                if (Error)
                {
                    // The form is hidden first, and the message box is shown from this background
                    // thread with no owner; Show blocks until the user dismisses it.
                    this.HideAsync();
                    MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Error_Backup,
                        "Backup app",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                else
                {
                    this.HideAsync();
                    MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Backup_OK,
                        "Backup app",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                this.VerifyFile(filename);
                // Runs only after the message box closes, so the form stays alive, hidden, until
                // then.
                this.CloseAsync();
            })
            {
                IsBackground = true
            };
            BackupAppTask_check.Start();
        }

        private delegate void SizeFileDelegate(string file);
        /// <summary>
        /// Shows the growing backup file's name and size, marshalled to the UI thread. Units are
        /// decimal and truncated: 2,500,000 bytes shows as 2 MB, 1,500 as 1 KB, and exactly 1,000
        /// as 1000 B because the tests are strictly greater. Any exception, such as the form being
        /// disposed or the file being unreadable mid-write, is swallowed.
        /// </summary>
        private void UpdateLabelSize(string file)
        {
            try
            {
                if (this.lblSizeFile.InvokeRequired)
                {
                    SizeFileDelegate d = new SizeFileDelegate(UpdateLabelSize);
                    this.Invoke(d, new object[] { file });
                }
                else
                {
                    // Constructing FileInfo does not touch the disk, but reading Length on a
                    // missing file throws; the Exists check guards that. A new FileInfo each call
                    // gives the current size.
                    FileInfo info = new FileInfo(FileName);
                    if (File.Exists(FileName))
                    {
                        // Once shown, the label is not hidden again; a missing file only empties
                        // its text.
                        this.lblSizeFile.Visible = true;
                        string size = info.Length + " B";
                        if (info.Length > (1000 * 1000))
                        {
                            size = ((int)((float)info.Length / (1000 * 1000))) + " MB";
                        }
                        else if (info.Length > 1000)
                        {
                            size = ((int)((float)info.Length / 1000)) + " KB";
                        }
                        this.lblSizeFile.Text = string.Format("{0} - {1}", info.Name, size);
                    }
                    else
                    {
                        this.lblSizeFile.Text = "";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Full device backup; option is passed through to the client's Backup call. Returns at
        /// once, like ExecuteBackupApp.
        /// </summary>
        public void ExecuteBackup(string filename, string option, string password)
        {
            Error = false;
            Thread BackupSystemProcess;
            ADB.LastClient.StopApplication("com.android.backupconfirm");
            ADB.LastClient.GoToHome(false);
            FileName = filename;
            // Touches the label directly, so this method must be called on the UI thread.
            this.lblSizeFile.Text = "";
            BackupSystemProcess = new Thread(delegate ()
            {
                string result = ADB.LastClient.Backup(filename, option);
                // Only the exact string "FAILURE" counts as an error; a cancel or crash flag set
                // meanwhile stays.
                if (result == "FAILURE")
                {
                    Error = true;
                }
            })
            {
                IsBackground = true
            };
            Thread BackupSystemTask_check = new Thread(delegate ()
            {
                BackupSystemProcess.Start();
                // The full backup gets more attempts than the app backup or the restore, which
                // both use 3.
                TapConfirmBackup(DelayConfirm, 8, true, password);
                while (BackupSystemProcess.IsAlive)
                {
                    this.UpdateLabelSize(filename);
                    if (ADB.LastClient != null)
                    {
                        if (ADB.LastClient.state == State.device)
                        {
                            if (ADB.LastClient.RunningApplication("com.android.backupconfirm"))
                            {
                                if (ADB.LastClient.foregroundProcess.ToUpper().Contains("APPLICATION ERROR"))
                                {
                                    Error = true;
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    // Polls every 500 ms, slower than the app backup's 100 ms.
                    Thread.Sleep(500);
                }
                // Unless a crash or the cancel button already decided, the command's own result
                // decides: it may still be running after the confirmation app has gone.
                if (!Error)
                {
                    BackupSystemProcess.Join();
                }
                if (Error)
                {
                    this.HideAsync();
                    MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Error_Backup,
                        "Backup system",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                else
                {
                    this.HideAsync();
                    MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Backup_OK,
                        "Backup system",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                this.VerifyFile(filename);
                this.CloseAsync();
            })
            {
                IsBackground = true
            };
            // Gives both new threads the caller's formatting and UI cultures, so the resource
            // messages they show come from the same localisation the UI uses.
            BackupSystemProcess.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            BackupSystemProcess.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            BackupSystemTask_check.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            BackupSystemTask_check.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            BackupSystemTask_check.Start();
        }

        /// <summary>
        /// Restores filename onto the device and offers a reboot on success. Unlike the backups, it
        /// does not update the size label. Returns at once.
        /// </summary>
        public void RestoreBackup(string filename, string password)
        {
            Error = false;
            Thread RestoreProcess;

            ADB.LastClient.StopApplication("com.android.backupconfirm");
            ADB.LastClient.GoToHome(false);
            FileName = filename;
            RestoreProcess = new Thread(delegate ()
            {
                string result = ADB.LastClient.Restore(filename,true);
                // A cancel or crash flag set meanwhile stays.
                if (result == "FAILURE")
                {
                    Error = true;
                }
            })
            {
                IsBackground = true
            };
            Thread RestoreProcess_check = new Thread(delegate ()
            {
                RestoreProcess.Start();
                TapConfirmBackup(DelayConfirm, 3, true, password);
                while (RestoreProcess.IsAlive)
                {
                    if (ADB.LastClient != null)
                    {
                        if (ADB.LastClient.state == State.device)
                        {
                            if (ADB.LastClient.RunningApplication("com.android.backupconfirm"))
                            {
                                // While the foreground process names that consent dialog, label1
                                // is swapped for the red label2, and switched back once it goes.
                                if(ADB.LastClient.foregroundProcess.Contains("com.google.android.vending.verifier.ConsentDialog"))
                                {
                                    this.ConfirmVisible(true);
                                }
                                else
                                {
                                    this.ConfirmVisible(false);
                                }
                                // Checked again because the confirmation app may have exited while
                                // the label was updated; if it has, the loop ends.
                                if (ADB.LastClient.RunningApplication("com.android.backupconfirm"))
                                {
                                    if (ADB.LastClient.foregroundProcess.ToUpper().Contains("APPLICATION ERROR"))
                                    {
                                        Error = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    // Polls every 250 ms.
                    Thread.Sleep(250);
                }
                if (!Error)
                {
                    RestoreProcess.Join();
                }
                if (Error)
                {
                    this.HideAsync();
                    MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Error_Restore,
                        "Restore system",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                else
                {
                    // Called only after a successful restore, before the user is asked about
                    // rebooting.
                    ADB.LastClient.UpdateMedia(true);
                    this.HideAsync();

                    // Yes reboots the device; No leaves it running. Either way the form then
                    // closes.
                    if (MessageBox.Show(
                        TouchzoneManageTool.Properties.Resources.Restore_Succesfull,
                        "Restore system",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        ADB.LastClient.Reboot();
                    }
                }
                this.CloseAsync();
            })
            {
                IsBackground = true
            };
            RestoreProcess_check.Start();
        }

        /// <summary>
        /// Returns XY with X and Y swapped when the resolution is wider than tall, otherwise
        /// unchanged: on 1280×800, (1200, 720) becomes (720, 1200). The orientation argument does
        /// not affect the result.
        /// </summary>
        private Point GetPointTap(OrientationL orientation, Size resolution, Point XY)
        {
            if (resolution.Width > resolution.Height)
            {
                int temp = XY.X;
                XY.X = XY.Y;
                XY.Y = temp;
            }
            return XY;
        }

        private delegate void DelegateCloseAsync();
        /// <summary>
        /// Closes the form on the UI thread. Invoke waits for the close to finish, and any
        /// exception, including one from a form the cancel button already closed, is swallowed.
        /// </summary>
        private void CloseAsync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DelegateCloseAsync d = new DelegateCloseAsync(CloseAsync);
                    this.Invoke(d, new object[] { });
                }
                else
                {
                    this.Close();
                }
            }
            catch
            {
            }
        }

        private delegate void DelegateHideAsync();
        /// <summary>
        /// Hides the form on the UI thread, swallowing exceptions the same way CloseAsync does.
        /// </summary>
        private void HideAsync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DelegateHideAsync d = new DelegateHideAsync(HideAsync);
                    this.Invoke(d, new object[] { });
                }
                else
                {
                    this.Hide();
                }
            }
            catch
            {
            }
        }

        private delegate void DelegateVerifyFile(string FileName);
        /// <summary>
        /// Runs VerifyFile on the UI thread; its boolean result is not passed back to the caller.
        /// </summary>
        private void VerifyFileAsync(string FileName)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DelegateVerifyFile d = new DelegateVerifyFile(VerifyFileAsync);
                    this.Invoke(d, new object[] { FileName });
                }
                else
                {
                    this.VerifyFile(FileName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// True only when the file exists and its attributes and read-only flag can be read; a
        /// missing file or an exception while reading returns false.
        /// </summary>
        private bool VerifyFile(string FileName)
        {
            if (File.Exists(FileName))
            {
                FileInfo info = new FileInfo(FileName);
                try
                {
                    FileAttributes attributes = info.Attributes;
                    bool isReadOnly = info.IsReadOnly;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        delegate void DelegateConfirmVisible(bool val);
        /// <summary>
        /// Keeps label1 and label2 mutually exclusive: true shows the red label2 and hides label1,
        /// false does the reverse.
        /// </summary>
        private void ConfirmVisible(bool val)
        {
            try
            {
                if (this.label1.InvokeRequired)
                {
                    DelegateConfirmVisible d = new DelegateConfirmVisible(ConfirmVisible);
                    this.Invoke(d, new object[] { val });
                }
                else
                {
                    this.label1.Visible = !val;
                    this.label2.Visible = val;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Waits for the confirmation activity, types password if it is not blank, and taps a
        /// corner point. It returns true once the activity was seen, or false if it never appeared.
        /// The point is offset pixels from the bottom-right corner for confirm, or from the
        /// bottom-left otherwise. The offset is 80, or 10 when the navbar-disable property is "1":
        /// 1280×800 gives (1200, 720). Blocks the calling thread.
        /// </summary>
        private bool TapConfirmBackup(int sleep, int retry, bool confirm, string password)
        {
            int W = ADB.LastClient.resolution.Width;
            int H = ADB.LastClient.resolution.Height;
            string hidenavbar = ADB.LastClient.GetPropertySingle("sys.navbar.disable");
            int offset = 80;
            if (hidenavbar == "1")
            {
                offset = 10;
            }
            Point pConfirm = new Point(W - offset, H - offset);
            if (!confirm)
            {
                pConfirm = new Point(offset, H - offset);
            }

            // A retry below 1 is raised to 1, so there are always at least two attempts.
            if (retry < 1) retry = 1;
            int retrys = 0;
            bool result = false;
            string nameactivity = "com.android.backupconfirm.BackupRestoreConfirmation";
            // Makes retry + 1 attempts, each waiting sleep and then another 500 ms on a miss.
            // With retry 3 and 1800 ms that is up to 4 × 2300 = 9.2 s; the full backup's retry 8
            // allows 9 attempts, about 20.7 s.
            while (retrys <= retry)
            {

                Thread.Sleep(sleep);
                // The foreground window name is compared trimmed and case-insensitively with the
                // activity name.
                if (ADB.LastClient.ForeGroungWindows().Trim().ToUpper() == nameactivity.Trim().ToUpper())
                {
                    // password must not be null; an empty or whitespace-only value skips typing.
                    if (password.Trim() != "")
                    {
                        ADB.LastClient.SendScreenText(password);
                    }
                    // The tap swaps X and Y when the design orientation and the reported
                    // resolution's shape disagree. Example: vertical design on 1280×800 taps (720,
                    // 1200). For any other orientation value no tap is sent, yet the attempt still
                    // counts as success.
                    if (ADB.LastClient.design.orientation == OrientationL.vertical)
                    {
                        if (ADB.LastClient.resolution.Width > ADB.LastClient.resolution.Height)
                        {
                            ADB.LastClient.TapScreen(pConfirm.Y, pConfirm.X);
                        }
                        else
                        {
                            ADB.LastClient.TapScreen(pConfirm.X, pConfirm.Y);
                        }
                    }
                    else if (ADB.LastClient.design.orientation == OrientationL.horizontal)
                    {
                        if (ADB.LastClient.resolution.Width > ADB.LastClient.resolution.Height)
                        {
                            ADB.LastClient.TapScreen(pConfirm.X, pConfirm.Y);
                        }
                        else
                        {
                            ADB.LastClient.TapScreen(pConfirm.Y, pConfirm.X);
                        }
                    }
                    result = true;
                    break;
                }
                retrys++;
                Thread.Sleep(500);
            }
            // With confirm false, a seen confirmation screen is also dismissed by stopping its app
            // after the tap.
            if (!confirm)
            {
                if (result)
                {
                    ADB.LastClient.StopApplication("com.android.backupconfirm");
                }
            }
            return result;
        }
    }
}

/*
 * Drives the main window end to end. Each test opens a Gui over a scripted device, fills controls
 * on the UI thread through OnUi, and calls event handlers by name through Click. Click takes
 * Answer objects that deal in turn with the dialogs the handler opens, and it returns one text per
 * dialog, which the tests compare in order. Checks read back control state, the saved settings,
 * files on the host and the device's State text. P1 instead starts Program.Main on its own STA
 * thread and closes the form afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// P1-P12 through the window's own handlers under Xvfb against stubs/adb.
    /// </summary>
    [Collection("device")]
    public class ProgramTests
    {
        /// <summary>
        /// Sets the address box and runs the connect handler; the default address reaches the
        /// device on its default port.
        /// </summary>
        static void Connect(Gui gui, string address = "127.0.0.1")
        {
            gui.OnUi(f => gui.Get<MaskedTextBox>("txtIP").Text = address);
            gui.Click("btnConnection_Click");
        }

        [Fact(Timeout = 120000)]
        public async Task P2ConnectASupportedDevice()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    Assert.Equal("Connected to 127.0.0.1:5555", gui.Get<Label>("lblState").Text);
                    Assert.True(gui.Get<Panel>("pnlBackup").Enabled);
                    Assert.Equal("127.0.0.1:5555", Properties.Settings.Default.LastIp);
                    Assert.EndsWith("-backup-system.ab", gui.Get<TextBox>("txtBackupRestore").Text);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P2ConnectRefusesMistakesAndUnsupportedDevices()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    gui.OnUi(f => gui.Get<MaskedTextBox>("txtIP").Text = "300.1.1.1");
                    // The handler shows one message box, answered with Ok, and its text is
                    // returned.
                    Assert.Equal(new[] { "Ip address is not a valid ip" }, gui.Click("btnConnection_Click", Answer.Ok));
                    gui.OnUi(f => gui.Get<MaskedTextBox>("txtIP").Text = "127.0.0.1:port");
                    Assert.Equal(new[] { "Port value is not a valid port" }, gui.Click("btnConnection_Click", Answer.Ok));
                    // The port is accepted, but nothing answers there, so only the status label
                    // changes.
                    Connect(gui, "127.0.0.1:5556");
                    Assert.Equal("Unable to connect to 127.0.0.1:5556", gui.Get<Label>("lblState").Text);

                    // TOUCHZONE_V2 is not a supported model: the program shows a refusal, keeps
                    // the backup panel disabled and drops the connection.
                    gui.Device.Edit("\"ro.product.model\": \"TOUCHZONE\"", "\"ro.product.model\": \"TOUCHZONE_V2\"");
                    Connect(gui);
                    Assert.Equal("You can use this software only with CALRONOR TZ", gui.Get<Label>("lblState").Text);
                    Assert.False(gui.Get<Panel>("pnlBackup").Enabled);
                    Assert.Contains("\"connected\": false", gui.Device.State);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P1StartUnpacksTheAdbFilesAndKillsTheServerAtStartAndClose()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    device.Connect();
                    // Program.Main is not public, so it is found and called by reflection. It runs
                    // on its own thread, which must be STA for Windows Forms.
                    var main = new Thread(() => typeof(FormMain).Assembly.GetType("TouchzoneManageTool.Program")
                        .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
                    main.SetApartmentState(ApartmentState.STA);
                    main.Start();
                    FormMain form = null;
                    // The form lives on the other thread, so its label is read through Invoke. The
                    // wait ends once the form exists and shows its ready text.
                    Device.Wait(() => (form = Application.OpenForms.OfType<FormMain>().FirstOrDefault()) != null
                        && (string)form.Invoke(new Func<string>(() => form.Controls.Find("lblState", true)[0].Text)) == "Ready to connect device ... insert ip address and press connect ... ");
                    try
                    {
                        // By this point the splash form is gone and the three adb files have been
                        // unpacked into the per-user application data folder.
                        Assert.Empty(Application.OpenForms.OfType<FormSplash>());
                        string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calronor", "TouchzoneManageTool");
                        foreach (string file in new[] { "adb.exe", "AdbWinApi.dll", "AdbWinUsbApi.dll" })
                            Assert.True(File.Exists(Path.Combine(config, file)), file);
                        // The connection made before start is gone, because the server was killed
                        // at startup.
                        Assert.Contains("\"connected\": false", device.State);
                    }
                    finally
                    {
                        // Closing in finally lets Main return even when an assertion fails, and
                        // the join below waits for that.
                        form.Invoke(new Action(form.Close));
                    }
                    Assert.True(main.Join(20000));
                    // Closing the window kills the ADB server again.
                    Assert.Contains("\"server\": false", device.State);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P3Disconnect()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    gui.Click("btnDisconnect_Click");
                    Assert.Equal("No device connected", gui.Get<Label>("lblState").Text);
                    Assert.False(gui.Get<Panel>("pnlBackup").Enabled);
                    Assert.Contains("\"connected\": false", gui.Device.State);
                }
            });
        }

        static string HostPath(Gui gui)
        {
            // Backslashes become slashes so that the file can be opened on the host; the box holds
            // the path joined with backslashes, as P7's pattern shows.
            return gui.Get<TextBox>("txtBackupRestore").Text.Replace('\\', '/');
        }

        [Fact(Timeout = 120000)]
        public async Task P4SystemBackupConfirmedOnTheDevice()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    // Including shared storage puts the log file from /sdcard into the backup.
                    gui.OnUi(f => gui.Get<CheckBox>("ckBKShared").Checked = true);
                    // A non-empty password "pw" yields an encrypted backup: the header gives
                    // format 5, no compression and AES-256.
                    Assert.Equal(new[] { "password", Properties.Resources.Backup_OK },
                        gui.Click("btnBackupSystem_Click", Answer.Password("pw"), Answer.Ok));
                    // The form is enabled again once the backup is done.
                    Assert.True(gui.Enabled);
                    string backup = File.ReadAllText(HostPath(gui));
                    Assert.StartsWith("ANDROID BACKUP\n5\n0\nAES-256\n", backup);
                    Assert.Contains("touchzone_log.txt", backup);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P4ADeniedPromptOrCancelEndsInTheErrorMessage()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    // This answer waits until the device shows the backup confirmation, then taps
                    // at (100, 1200), which denies it.
                    Answer deny = Answer.OnDevice(() =>
                    {
                        Device.Wait(() => gui.Device.State.Contains("\"foreground\": \"com.android.backupconfirm/"));
                        gui.Device.Shell("input tap 100 1200");
                    });
                    Assert.Equal(new[] { "password", "device", Properties.Resources.Error_Backup },
                        gui.Click("btnBackupSystem_Click", Answer.Password(""), deny, Answer.Ok));
                    Assert.False(File.Exists(HostPath(gui)));

                    // The cancel answer takes the FormConfirmBk dialog, waits for the device
                    // prompt, then clicks the dialog's only button.
                    Answer cancel = new Answer
                    {
                        Takes = f => f is FormConfirmBk,
                        Act = f =>
                        {
                            Device.Wait(() => gui.Device.State.Contains("\"foreground\": \"com.android.backupconfirm/"));
                            f.Invoke(new Action(() => f.Controls.OfType<Button>().Single().PerformClick()));
                            return "cancel";
                        }
                    };
                    // The second click first asks a question that starts with "The backup or
                    // restore process"; it is shortened to "Yes" so that its full text is not
                    // compared.
                    Assert.Equal(new[] { "Yes", "password", "cancel", Properties.Resources.Error_Backup },
                        gui.Click("btnBackupSystem_Click", Answer.Yes, Answer.Password(""), cancel, Answer.Ok).Select(o => o.StartsWith("The backup or restore process") ? "Yes" : o));
                    Assert.False(File.Exists(HostPath(gui)));
                }
            });
        }

        static void SelectTab(Gui gui, int index)
        {
            gui.OnUi(f => gui.Get<TabControl>("tabApps").SelectedIndex = index);
        }

        [Fact(Timeout = 120000)]
        public async Task P5RefreshTheApplicationsAndBackUpTheSelectedOne()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    // Opening the applications tab fills the list with all four packages and
                    // points the backup path at the first one.
                    SelectTab(gui, 1);
                    Assert.Equal(new[] { "com.example.kiosk", "com.teamviewer.quicksupport.market", "eu.calronor.launcher", "eu.calronor.touchzone" },
                        gui.Get<ListBox>("listApps").Items.Cast<string>());
                    Assert.EndsWith("-com.example.kiosk.ab", gui.Get<TextBox>("txtBackupRestore").Text);
                    Assert.Equal(new[] { "password", Properties.Resources.Backup_OK },
                        gui.Click("btnBackupSystem_Click", Answer.Password(""), Answer.Ok));
                    // On the applications tab, the backup handler backs up only the selected
                    // package.
                    Assert.Contains("\"com.example.kiosk\"", File.ReadAllText(HostPath(gui)));
                    Assert.True(gui.Enabled);

                    // A prompt denied on the device ends in the error message.
                    gui.OnUi(f => gui.Get<ListBox>("listApps").SelectedIndex = 1);
                    Answer deny = Answer.OnDevice(() =>
                    {
                        // Here the deny answer waits for any prompt in the device state, not for a
                        // particular foreground activity.
                        Device.Wait(() => gui.Device.State.Contains("\"prompt\": {"));
                        gui.Device.Shell("input tap 100 1200");
                    });
                    Assert.Equal(new[] { "Yes", "password", "device", Properties.Resources.Error_Backup },
                        gui.Click("btnBackupSystem_Click", Answer.Yes, Answer.Password(""), deny, Answer.Ok).Select(o => o.StartsWith("The backup or restore process") ? "Yes" : o));
                    Assert.False(File.Exists(HostPath(gui)));
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P6RestoreAndReboot()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    // A fresh backup is made, then the package is removed through a separate
                    // client, so the restore has something to bring back.
                    gui.Click("btnBackupSystem_Click", Answer.Password(""), Answer.Ok);
                    string backup = HostPath(gui);
                    gui.Device.Connect().UninstallPaket("com.example.kiosk");

                    // The restore asks for the file, then the password, then ends with a success
                    // message answered Yes.
                    Assert.Equal(new[] { "open " + backup, "password", Properties.Resources.Restore_Succesfull },
                        gui.Click("btnRestore_Click", Answer.OpenFile(backup), Answer.Password(""), Answer.Yes));
                    Assert.True(gui.Enabled);
                    Assert.Contains("\"com.example.kiosk\"", gui.Device.State);
                    // After that Yes, the device's state shows it disconnected.
                    Device.Wait(() => gui.Device.State.Contains("\"connected\": false"));
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P7BackupPathFromTheChosenFolderTimeAndApp()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    gui.Click("btnBrowserFolderBK_Click", Answer.Folder);
                    // The new path is the chosen folder plus a date-time stamp in
                    // year_month_day-hour_minute_second form and "-backup.ab".
                    Assert.Matches(@"^" + Regex.Escape(gui.Device.Folder + "\\") + @"\d{4}_\d\d_\d\d-\d\d_\d\d_\d\d-backup\.ab$", gui.Get<TextBox>("txtBackupRestore").Text);

                    SelectTab(gui, 1);
                    // With LastBackupApp set first, the folder chosen on the applications tab is
                    // WorkFolder, and the name ends in the selected package.
                    Properties.Settings.Default.LastBackupApp = gui.Device.WorkFolder;
                    gui.Click("btnBrowserFolderBK_Click", Answer.Folder);
                    Assert.Matches(@"^" + Regex.Escape(gui.Device.WorkFolder + "\\") + @"\d{4}_\d\d_\d\d-\d\d_\d\d_\d\d-com\.example\.kiosk\.ab$", gui.Get<TextBox>("txtBackupRestore").Text);
                    // Selecting another app rewrites only the package part of the path.
                    gui.OnUi(f => gui.Get<ListBox>("listApps").SelectedIndex = 2);
                    Assert.EndsWith("-eu.calronor.launcher.ab", gui.Get<TextBox>("txtBackupRestore").Text);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P8InstallAnApk()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    string apk = Path.Combine(gui.Device.Folder, "demo.apk");
                    File.WriteAllText(apk, "apk");
                    Assert.Equal(new[] { "open " + apk, "Installed app successfully" },
                        gui.Click("btnBrowserInstallPacket_Click", Answer.OpenFile(apk), Answer.Ok));
                    Assert.Contains("package:demo", gui.Device.Shell("pm list packages -3"));

                    string text = Path.Combine(gui.Device.Folder, "demo.txt");
                    File.WriteAllText(text, "text");
                    // TypeFile gives a text file, and the second returned message carries adb's
                    // failure text.
                    Assert.Contains("INSTALL_FAILED_INVALID_APK", gui.Click("btnBrowserInstallPacket_Click", Answer.TypeFile(text), Answer.Ok)[1]);
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P9UploadAFileToAFolderOfTheDevice()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    SelectTab(gui, 2);
                    // The storage tab offers these two folders, and the upload goes into the first
                    // one.
                    Assert.Equal(new[] { "/sdcard/Ringtones/", "/sdcard/Pictures/" }, gui.Get<ComboBox>("cbsdFolder").Items.Cast<string>());
                    string bell = Path.Combine(gui.Device.Folder, "bell.mp3");
                    File.WriteAllText(bell, "ring");
                    gui.Click("btnFileTransferBrowse_Click", Answer.OpenFile(bell));
                    Assert.Equal(bell, gui.Get<TextBox>("txtFileFrom").Text);
                    Assert.Equal(new[] { "File transfer successfully" }, gui.Click("btnSendFile_Click", Answer.Ok));
                    Assert.Equal("ring", File.ReadAllText(Path.Combine(gui.Device.Sdcard, "Ringtones", "bell.mp3")));
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P10ListAndDownloadTheLogs()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    SelectTab(gui, 3);
                    ListBox logs = gui.Get<ListBox>("listLogsFile");
                    Assert.Equal(new[] { "service_log.txt", "touchzone_log.txt" }, logs.Items.Cast<string>());
                    // One more log is selected; the message "(2 / 2)" and both files in WorkFolder
                    // show that two logs were downloaded.
                    gui.OnUi(f => logs.SetSelected(1, true));
                    // The saved download folder is set before the handler runs, and the files are
                    // then looked for in it.
                    Properties.Settings.Default.LastFileDownload = gui.Device.WorkFolder;
                    Assert.Equal(new[] { "folder", "Download file successfully (2 / 2)" }, gui.Click("btnDownloadLog_Click", Answer.Folder, Answer.Ok));
                    Assert.Contains("touchzone started", File.ReadAllText(Path.Combine(gui.Device.WorkFolder, "touchzone_log.txt")));
                    Assert.True(File.Exists(Path.Combine(gui.Device.WorkFolder, "service_log.txt")));
                }
            });
        }

        [Fact(Timeout = 120000)]
        public async Task P11MirrorShowsTheScreenAndAClickTapsTheDevice()
        {
            // As under a debugger on Windows: a control touched from another thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                await Task.Run(() =>
                {
                    using (var gui = new Gui())
                    {
                        Connect(gui);
                        PictureBox screen = gui.Get<PictureBox>("pbScreen");
                        Device.Wait(() => (bool)gui.Form.Invoke(new Func<bool>(() => screen.Image != null)));
                        Image first = (Image)gui.Form.Invoke(new Func<object>(() => screen.Image));
                        // The first picture comes out 1280 x 800.
                        Assert.Equal(new Size(1280, 800), first.Size);
                        // The next capture replaces the image, and the one it replaces is released.
                        Device.Wait(() => (bool)gui.Form.Invoke(new Func<bool>(() => screen.Image != first)));
                        // Reading Width of a disposed GDI+ image throws ArgumentException, which
                        // shows that the old picture was released.
                        Assert.Throws<ArgumentException>(() => first.Width);
                        // The private click handler is called by reflection on the UI thread, with
                        // a left click at (109, 175).
                        gui.OnUi(f => typeof(FormMain).GetMethod("pbScreen_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(f, new object[] { screen, new MouseEventArgs(MouseButtons.Left, 1, 109, 175, 0) }));
                        // The image is stretched over the box: 800 x 1280 on the 205 x 350 box makes
                        // (109, 175) the tap (425, 640).
                        int width = (int)gui.Form.Invoke(new Func<object>(() => screen.Width));
                        // The box width is read at run time, and integer division truncates: with
                        // a 205-pixel box, 109 * 800 / 205 = 425, while the y value 640 is fixed
                        // in the expected text.
                        Assert.Contains("\"tap " + 109 * 800 / width + " 640\"", gui.Device.State);
                    }
                });
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        [Fact(Timeout = 120000)]
        public async Task P12TimerShowsTheForegroundWindowAndOrientation()
        {
            await Task.Run(() =>
            {
                using (var gui = new Gui())
                {
                    Connect(gui);
                    // The foreground label and the visibility of the portrait and landscape boxes
                    // are joined into one line, so a single string comparison checks all three.
                    Func<string> shown = () => (string)gui.Form.Invoke(new Func<string>(() =>
                        gui.Get<Label>("lblForeGround").Text + " " + gui.Get<PictureBox>("pbScreen").Visible + " " + gui.Get<PictureBox>("pbScreenH").Visible));
                    Device.Wait(() => shown() == "eu.calronor.launcher.MainActivity True False");
                    gui.Device.Shell("am start -n com.teamviewer.quicksupport.market/com.teamviewer.incomingremotecontrollib.activity.MainActivity");
                    // After a new foreground app and an orientation change, the timer updates the
                    // label and swaps which picture box is shown.
                    gui.Device.Edit("\"orientation\": 0", "\"orientation\": 1");
                    Device.Wait(() => shown() == "com.teamviewer.incomingremotecontrollib.activity.MainActivity False True");
                }
            });
        }
    }
}

/*
 * Checks the ADB library against a scripted device: each test builds a Device, gets a connected
 * ClassADBClient from it, calls library methods and compares their results with the device's
 * canned data. Some tests also check the device's State text, which records what the calls did.
 * Tests change that data with Edit, passing the old and the new text, and then call the library
 * again to see the new answer. Each body runs inside Task.Run because xUnit applies a Fact timeout
 * only to async tests. The "device" collection keeps these tests from running in parallel with the
 * other classes in that collection.
 */
using ADBToolLib;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// L1-L7 through ClassADBServer and ClassADBClient against stubs/adb.
    /// </summary>
    [Collection("device")]
    public class LibraryTests
    {
        /// <summary>
        /// The server is checked across a full life: connect, list, reconnect, then kill the ADB
        /// server.
        /// </summary>
        [Fact(Timeout = 60000)]
        public async Task L1ServerConnectsListsAndForgetsTheDevice()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    var connections = new List<bool>();
                    // The handler records the connection flag of each EventDeviceConnection, so
                    // the test can tell how often the event fired and with what value.
                    device.Server.EventDeviceConnection += (s, connection, ip, port) => connections.Add(connection);
                    ClassADBClient client = device.Connect();
                    // Connecting should raise the event exactly once, with true.
                    Assert.Equal(new[] { true }, connections);
                    Assert.Equal("127.0.0.1:5555", client.idConnection);
                    Assert.Equal("TOUCHZONE", client.model);
                    // After Reconnect the server still lists one device and keeps its last client.
                    device.Server.Reconnect();
                    Assert.Single(device.Server.UpdateDeviceConnect());
                    Assert.NotNull(device.Server.LastClient);

                    // Once the ADB server is killed, the device list is empty and LastClient is
                    // cleared, so nothing stale is left behind.
                    device.Server.KillServer();
                    Assert.Empty(device.Server.UpdateDeviceConnect());
                    Assert.Null(device.Server.LastClient);
                    device.Server.Close();
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L1ConnectToAnAddressWithoutDeviceIsRefused()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    // Nothing answers on port 5556, so Connect returns false and leaves LastClient
                    // null.
                    Assert.False(device.Server.Connect(IPAddress.Parse("127.0.0.1"), 5556));
                    Assert.Null(device.Server.LastClient);
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L1UpdateDeviceConnectReadsEthernetAndUsbLines()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    device.Connect();
                    // Turning on the device's USB flag makes it show up on both transports.
                    device.Edit("\"usb\": false", "\"usb\": true");
                    List<ClassADBClient> ethernet = device.Server.UpdateDeviceConnect();
                    Assert.Equal(new[] { "127.0.0.1:5555" }, ethernet.Select(o => o.idConnection));

                    // Switching ConnType to usb lists the USB serial first and the network id
                    // second, and the USB entry still reads the model and the device state.
                    device.Server.ConnType = ConnectionType.usb;
                    List<ClassADBClient> usb = device.Server.UpdateDeviceConnect();
                    Assert.Equal(new[] { "TZ00012345", "127.0.0.1:5555" }, usb.Select(o => o.idConnection));
                    Assert.Equal("TOUCHZONE", usb[0].model);
                    Assert.Equal(State.device, usb[0].GetDeviceSate());

                    // One of two devices disconnects: the listeners get the one that remains.
                    List<ClassADBClient> remaining = null;
                    // The handler is added only after both lists have been read, so it sees only
                    // the update caused by the disconnect below.
                    device.Server.EventUpdateDeviceConnected += (s, list) => remaining = list.ToList();
                    Assert.True(usb[1].Disconnect());
                    Assert.Equal(new[] { "TZ00012345" }, remaining.Select(o => o.idConnection));
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L2DeviceInformation()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    // The supported model and build make IsCalronor return true.
                    Assert.True(client.IsCalronor());
                    // The uptime text is only checked for " up ", so its exact format does not
                    // matter.
                    Assert.Contains(" up ", client.Uptime());
                    // IfConfig returns nothing to check; it fills the client's macaddress and
                    // subnet fields, which are read next.
                    client.IfConfig();
                    Assert.Equal("00:1A:2B:3C:4D:5E", client.macaddress);
                    // The subnet is trimmed before the comparison, so whitespace around it does
                    // not count.
                    Assert.Equal("255.255.255.0", client.subnet.Trim());
                    Assert.Equal("touchzone-12345", client.GetHostName());
                    Assert.Equal(new Size(800, 1280), client.GetResolution());
                    Assert.Equal(160, client.GetDPI());
                    // GetDisplaySize gives the panel size as a whole number, 7 here.
                    Assert.Equal(7, client.GetDisplaySize());
                    Assert.Equal(OrientationL.vertical, client.GetOrientation().orientation);
                    Assert.Equal("TOUCHZONE", client.GetAllProperty()["ro.product.model"]);
                    // GetProperty returns a dictionary keyed by property name, and the requested
                    // name is looked up in it.
                    Assert.Equal("TZ01-7.1.2", client.GetProperty("ro.build.id")["ro.build.id"]);
                    Assert.Equal("1", client.GetPropertySingle("sys.navbar.disable"));
                    // A value with colons stays whole; a longer name listed first is passed over.
                    string fingerprint = "touchzone/touchzone:7.1.2/TZ01-7.1.2/1:user/release-keys";
                    // The edit adds a property whose name ends in "sys.navbar.disable" with a
                    // different value, plus a fingerprint full of colons and slashes. All three
                    // property readers are then checked against both.
                    device.Edit("\"sys.navbar.disable\": \"1\"", "\"sys.navbar.disable\": \"1\", \"persist.sys.navbar.disable\": \"0\", \"ro.build.fingerprint\": \"" + fingerprint + "\"");
                    Assert.Equal(fingerprint, client.GetAllProperty()["ro.build.fingerprint"]);
                    Assert.Equal(fingerprint, client.GetProperty("ro.build.fingerprint")["ro.build.fingerprint"]);
                    Assert.Equal(fingerprint, client.GetPropertySingle("ro.build.fingerprint"));
                    Assert.Equal("1", client.GetPropertySingle("sys.navbar.disable"));
                    // The memory, disk and netstat texts are checked only for one marker each.
                    Assert.Contains("Total RAM:", client.MeminfoBrief());
                    Assert.Contains("Data-Free:", client.Diskstats());
                    Assert.Contains("ESTABLISHED", client.NetStat());
                    Assert.Equal(State.device, client.GetDeviceSate());
                    Assert.Equal("eu.calronor.launcher.MainActivity", client.ForeGroungWindows());
                    // The index form of the foreground window keeps a trailing colon after the
                    // activity name.
                    Assert.Equal("eu.calronor.launcher.MainActivity:", client.ForeGroungWindowsIndex());
                    // GenericCommandShell returns the raw shell output, trimmed here to drop the
                    // line end.
                    Assert.Equal("hello", client.GenericCommandShell("echo hello").Trim());
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L2AnUnsupportedModelOrBuildIsRefused()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    // Each Connect call returns a new client whose isCalronor is set when it
                    // connects.
                    Assert.True(device.Connect().isCalronor);
                    // An older build id on the same model is refused.
                    device.Edit("\"ro.build.id\": \"TZ01-7.1.2\"", "\"ro.build.id\": \"TZ01-6.0\"");
                    Assert.False(device.Connect().isCalronor);
                    // The build is restored before the model is changed, so the second refusal
                    // comes from the model alone.
                    device.Edit("\"ro.build.id\": \"TZ01-6.0\"", "\"ro.build.id\": \"TZ01-7.1.2\"");
                    device.Edit("\"ro.product.model\": \"TOUCHZONE\"", "\"ro.product.model\": \"OTHER\"");
                    Assert.False(device.Connect().isCalronor);
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L2GetOrientationFollowsEachModelsVerticalValues()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    Assert.True(client.isCalronor);
                    // On the TOUCHZONE model, an orientation value of 1 reads as horizontal.
                    device.Edit("\"orientation\": 0", "\"orientation\": 1");
                    Assert.Equal(OrientationL.horizontal, client.GetOrientation().orientation);

                    // Model, build id and touch controller name are all changed together before
                    // reconnecting, and this combination must still be accepted as supported.
                    device.Edit("\"ro.product.model\": \"TOUCHZONE\"", "\"ro.product.model\": \"TOUCHZONE_V3\"");
                    device.Edit("\"ro.build.id\": \"TZ01-7.1.2\"", "\"ro.build.id\": \"TZ03-9.0\"");
                    device.Edit("eGalaxTouch EXC3200-743 Series", "SITRONIX ST1633i");
                    // A fresh client is needed because support is decided at connect time.
                    client = device.Connect();
                    Assert.True(client.isCalronor);
                    Assert.Equal(7, client.GetDisplaySize());
                    // On this model the values are the other way round: 1 reads as vertical and 0
                    // as horizontal.
                    Assert.Equal(OrientationL.vertical, client.GetOrientation().orientation);
                    device.Edit("\"orientation\": 1", "\"orientation\": 0");
                    Assert.Equal(OrientationL.horizontal, client.GetOrientation().orientation);
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L3Applications()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    // Third-party packages come back in this order, and the non-Calronor list is
                    // the same as the third-party list.
                    Assert.Equal(new[] { "com.example.kiosk", "com.teamviewer.quicksupport.market" }, client.GetThirdPartApp());
                    Assert.Equal(client.GetThirdPartApp(), client.GetNoCalronorApp());
                    Assert.Equal(new[] { "eu.calronor.launcher", "eu.calronor.touchzone" }, client.GetCalronorApp());
                    Assert.Equal(new[] { "eu.calronor.launcher", "eu.calronor.touchzone" }, client.GetSystemApp());
                    Assert.Equal("1.0", client.GetInformationApp("eu.calronor.launcher").VersionName);
                    // GetInformationApps covers all four packages, the two third-party ones and
                    // the two Calronor ones.
                    Assert.Equal(4, client.GetInformationApps().Count);

                    string apk = Path.Combine(device.Folder, "demo.apk");
                    File.WriteAllText(apk, "apk");
                    // With false, InstallPaket returns the result text directly, and the package
                    // "demo" then appears among the third-party apps.
                    Assert.Equal("SUCCESS", client.InstallPaket(apk, false));
                    Assert.Contains("demo", client.GetThirdPartApp());
                    // The second install uses the default argument and reports through
                    // EventInstallApp. The handler keeps the final state only on StateOpration.End
                    // and releases the wait handle.
                    var ended = new ManualResetEvent(false);
                    StateIntsall result = StateIntsall.Running;
                    client.EventInstallApp += (s, package, id, percent, data, operation, state) =>
                    {
                        if (operation == StateOpration.End) { result = state; ended.Set(); }
                    };
                    Assert.Equal("SUCCESS", client.InstallPaket(apk));
                    // The end event must arrive within 20 seconds, well inside the test's
                    // 60-second timeout.
                    Assert.True(ended.WaitOne(20000));
                    Assert.Equal(StateIntsall.Success, result);
                    // The second install of the same package bumps its version code, so the text
                    // now contains 2.
                    Assert.Contains("2", client.GetInformationApp("demo").versionCode);
                    Assert.Equal("SUCCESS", client.UninstallPaket("demo"));
                    Assert.DoesNotContain("demo", client.GetThirdPartApp());

                    // OpenTW(false) starts the remote support app, so it can then be stopped.
                    client.OpenTW(false);
                    Assert.True(client.RunningApplication("com.teamviewer.quicksupport.market"));
                    Assert.Equal("SUCCESS", client.StopApplication("com.teamviewer.quicksupport.market"));
                    Assert.False(client.RunningApplication("com.teamviewer.quicksupport.market"));
                    client.OpenTW(false);
                    // KillMainService also stops the remote support app, but the launcher keeps
                    // running.
                    Assert.Equal("SUCCESS", client.KillMainService());
                    Assert.False(client.RunningApplication("com.teamviewer.quicksupport.market"));
                    Assert.True(client.RunningApplication("eu.calronor.launcher"));
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L3InstallAndUninstallFailuresGiveAdbsText()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    string missing = Path.Combine(device.Folder, "missing.apk");
                    // A missing file and a non-APK file each return the adb error text, not a
                    // fixed word.
                    Assert.Contains("No such file or directory", client.InstallPaket(missing, false));
                    string text = Path.Combine(device.Folder, "notes.txt");
                    File.WriteAllText(text, "text");
                    Assert.Contains("INSTALL_FAILED_INVALID_APK", client.InstallPaket(text, false));
                    // A system package cannot be uninstalled, and the reply starts with "Failure".
                    Assert.StartsWith("Failure", client.UninstallPaket("eu.calronor.launcher"));
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L4Files()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    // The argument is inserted into a shell command line, so the pipe to grep
                    // filters the listing down to the two log files.
                    Assert.Equal(new[] { "service_log.txt", "touchzone_log.txt" }, client.GetListFile("/sdcard/ | grep _log.txt"));
                    // The detail listing for one file returns exactly one FileSize, whose size is
                    // given in kilobytes.
                    FileSize detail = client.GetDetailListFile("/sdcard/touchzone_log.txt").Single();
                    Assert.Equal("/sdcard/touchzone_log.txt", detail.name);
                    Assert.EndsWith("K", detail.size);
                    // ListFolder returns folders with a trailing slash.
                    Assert.Contains("/sdcard/Ringtones/", client.ListFolder("/sdcard"));

                    string bell = Path.Combine(device.Folder, "bell.mp3");
                    File.WriteAllText(bell, "ring");
                    var states = new List<StateTransfer>();
                    // Only the end state of each transfer is collected, one per upload.
                    client.EventFileTransfer += (s, src, dst, id, percent, data, operation, state) =>
                    {
                        if (operation == StateTransferOpration.End) states.Add(state);
                    };
                    Assert.Equal("SUCCESS", client.UploadFile(bell, "/sdcard/Ringtones/bell.mp3"));
                    Assert.Equal("ring", File.ReadAllText(Path.Combine(device.Sdcard, "Ringtones", "bell.mp3")));
                    // Uploading a file that does not exist still returns "SUCCESS"; the failure
                    // shows only as the second end state in the event.
                    Assert.Equal("SUCCESS", client.UploadFile(Path.Combine(device.Folder, "none.mp3"), "/sdcard/Ringtones/"));
                    Assert.Equal(new[] { StateTransfer.Success, StateTransfer.Failure }, states.ToArray());

                    string local = Path.Combine(device.Folder, "log.txt");
                    Assert.Equal("SUCCESS", client.DownloadFile("/sdcard/touchzone_log.txt", local, false));
                    Assert.Contains("touchzone started", File.ReadAllText(local));
                    // Downloading a missing device file returns "ERROR".
                    Assert.Equal("ERROR", client.DownloadFile("/sdcard/none.txt", local, false));
                    // The download is started with true, and the test then checks that the file
                    // appeared in the folder.
                    client.DownloadFile("/sdcard/service_log.txt", device.Folder + "\\service.txt", true);
                    Assert.True(File.Exists(Path.Combine(device.Folder, "service.txt")));
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L5ScreenAndInput()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    string png = Path.Combine(device.Folder, "screen.png");
                    // The expected text is the exact string that GetScreenshot returns on success.
                    Assert.Equal("SUCCES", client.GetScreenshot(png));
                    // The saved PNG must decode and have the device's portrait size.
                    using (Image image = Image.FromFile(png))
                        Assert.Equal(new Size(800, 1280), image.Size);

                    client.TapScreen(10, 20);
                    client.SwipeScreen(new Point(1, 2), new Point(3, 4), 100);
                    client.SendScreenText("abc");
                    client.OpenTW(false);
                    client.GoToHome(false);
                    Assert.Equal("eu.calronor.launcher.MainActivity", client.ForeGroungWindows());
                    // The tap, swipe and text inputs are recorded in the device state in order, as
                    // shell input arguments.
                    Assert.Contains("\"tap 10 20\",\n  \"swipe 1 2 3 4 100\",\n  \"text abc\"", device.State);

                    client.SetResolution("600", "1024");
                    client.SetDPI("120");
                    // The overrides may take effect later, so the test waits until the density
                    // override shows before checking the size override.
                    Device.Wait(() => client.GenericCommandShell("wm size; wm density").Contains("Override density: 120"));
                    Assert.Contains("Override size: 600x1024", client.GenericCommandShell("wm size"));
                    client.ResetResolution();
                    client.ResetDPI();
                    // After both resets, the client reads the native 160 dpi and 800 x 1280 again.
                    Device.Wait(() => client.GetDPI() == 160 && client.GetResolution() == new Size(800, 1280));
                }
            });
        }

        [Fact(Timeout = 90000)]
        public async Task L6BackupBackupAppAndRestoreConfirmedOnTheDevice()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    string system = Path.Combine(device.Folder, "system.ab");
                    // Backup blocks until the prompt on the device is answered, so it runs on its
                    // own task while this thread answers the prompt.
                    Task<string> backup = Task.Run(() => client.Backup(system, "-all  -apk -shared -system"));
                    Device.AnswerPrompt(client, true);
                    // Any result other than "FAILURE" counts as success, and the file starts with
                    // the Android backup header.
                    Assert.NotEqual("FAILURE", backup.Result);
                    Assert.StartsWith("ANDROID BACKUP", File.ReadAllText(system));

                    string app = Path.Combine(device.Folder, "app.ab");
                    // The single-app backup holds only the named package and none of the Calronor
                    // packages.
                    backup = Task.Run(() => client.BackupApp(app, "com.example.kiosk"));
                    Device.AnswerPrompt(client, true);
                    Assert.NotEqual("FAILURE", backup.Result);
                    Assert.Contains("com.example.kiosk", File.ReadAllText(app));
                    Assert.DoesNotContain("eu.calronor.launcher", File.ReadAllText(app));

                    // A file and an app are removed first, so the restore can be checked by their
                    // return.
                    File.Delete(Path.Combine(device.Sdcard, "touchzone_log.txt"));
                    Assert.Equal("SUCCESS", client.UninstallPaket("com.example.kiosk"));
                    // Restore runs on its own task, because it waits for the device confirmation
                    // just like Backup does.
                    Task<string> restore = Task.Run(() => client.Restore(system, true));
                    Device.AnswerPrompt(client, true);
                    Assert.NotEqual("FAILURE", restore.Result);
                    Assert.True(File.Exists(Path.Combine(device.Sdcard, "touchzone_log.txt")));
                    Assert.Contains("com.example.kiosk", client.GetThirdPartApp());
                }
            });
        }

        [Fact(Timeout = 90000)]
        public async Task L6ADeniedPromptOrAWrongPasswordFails()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    string file = Path.Combine(device.Folder, "denied.ab");
                    // When the device prompt is denied, Backup returns "FAILURE" and no file is
                    // left on the host.
                    Task<string> backup = Task.Run(() => client.Backup(file, "-all -noapk -noshared -nosystem"));
                    Device.AnswerPrompt(client, false);
                    Assert.Equal("FAILURE", backup.Result);
                    Assert.False(File.Exists(file));

                    backup = Task.Run(() => client.Backup(file, "-all -noapk -noshared -nosystem"));
                    // The test waits for the confirmation window to be in the foreground before
                    // typing, so the password "secret" goes into that window.
                    Device.Wait(() => client.ForeGroungWindows() == "com.android.backupconfirm.BackupRestoreConfirmation");
                    client.SendScreenText("secret");
                    Device.AnswerPrompt(client, true);
                    Assert.NotEqual("FAILURE", backup.Result);

                    // The restore types a different password, and the encrypted backup cannot be
                    // read, so the result is "FAILURE".
                    Task<string> restore = Task.Run(() => client.Restore(file));
                    client.SendScreenText("wrong");
                    Device.AnswerPrompt(client, true);
                    Assert.Equal("FAILURE", restore.Result);
                }
            });
        }

        [Fact(Timeout = 60000)]
        public async Task L7DeviceControl()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    ClassADBClient client = device.Connect();
                    client.OpenTW(false);
                    Assert.Equal("com.teamviewer.incomingremotecontrollib.activity.MainActivity", client.ForeGroungWindows());
                    Assert.Contains("Broadcast completed", client.UpdateMedia());
                    // Turning off debugging shows in the state as global adb_enabled "0".
                    client.DisableDebugging();
                    Assert.Contains("\"global/adb_enabled\": \"0\"", device.State);
                    // After ReconnectDevice the client still reports State.device.
                    client.ReconnectDevice();
                    Assert.Equal(State.device, client.GetDeviceSate());

                    var connection = new List<bool>();
                    // Both clients add the connected flag to one shared list, so the final check
                    // covers the disconnect and the reboot.
                    client.EventConnectionClient += (s, c, connected) => connection.Add(connected);
                    Assert.True(client.Disconnect());
                    Assert.Empty(device.Server.UpdateDeviceConnect());
                    client = device.Connect();
                    client.EventConnectionClient += (s, c, connected) => connection.Add(connected);
                    // Reboot drops the device, so the test waits until the server lists no devices
                    // at all.
                    client.Reboot();
                    Device.Wait(() => device.Server.UpdateDeviceConnect().Count == 0);
                    Assert.Equal(new[] { false, false }, connection);
                }
            });
        }

        [Fact]
        public void AppInformationReadsTheFieldsAfterTheFirstLine()
        {
            // The first line of the dump text is skipped. In the version line, "targetSdk=" turns
            // into " SDK ", while the text up to it stays as the version code.
            var info = new AppInformation("x", "Packages:\r\nPackage[x](1a):\r\nversionCode=5minSdk=19targetSdk=30\r\nversionName=2.0\r\nfirstInstallTime=2026-01-02\r\nlastUpdateTime=2026-03-04\r\n");
            Assert.Equal("5minSdk=19 SDK 30", info.versionCode);
            Assert.Equal("2.0", info.VersionName);
            Assert.Equal("2026-01-02", info.firstInstallTime);
            Assert.Equal("2026-03-04", info.lastUpdateTime);
            // With no line before it, the versionName field is not read and VersionName stays
            // null.
            Assert.Null(new AppInformation("x", "versionName=2.0").VersionName);
        }

        [Fact]
        public void FileSizeSplitsSizeAndNameAtTheTab()
        {
            var file = new FileSize("4.0K\t/sdcard/a.txt");
            Assert.Equal("4.0K", file.size);
            Assert.Equal("/sdcard/a.txt", file.name);
            // Without a tab, the size falls back to "0" and the whole text becomes the name.
            file = new FileSize("no tab");
            Assert.Equal("0", file.size);
            Assert.Equal("no tab", file.name);
        }
    }
}

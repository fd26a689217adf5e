using ADBToolLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// A fresh stand-in device (stubs/adb) in a temporary folder, and the library joined to it as
    /// the program joins it.
    /// </summary>
    public class Device : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "tz-device-" + Guid.NewGuid().ToString("N"));
        public readonly string WorkFolder;
        public ClassADBServer Server;

        public Device()
        {
            Stubs.OnPath();
            WorkFolder = Path.Combine(Folder, "work");
            Directory.CreateDirectory(WorkFolder);
            Environment.SetEnvironmentVariable("ADB_STUB_DIR", Path.Combine(Folder, "state"));
            Server = new ClassADBServer(WorkFolder, true, ConnectionType.ethernet);
            Server.ModelTZs.Add(new CalronorDevice("TOUCHZONE", "TZ01", "7.1", RotateFlipType.RotateNoneFlipNone, new List<int> { 0, 2 }));
            Server.ModelTZs.Add(new CalronorDevice("TOUCHZONE_V3", "TZ03", "9", RotateFlipType.Rotate270FlipNone, new List<int> { 1, 3 }));
            Server.StartServer();
        }

        public string Sdcard => Path.Combine(Folder, "state", "sdcard");

        public string State => File.ReadAllText(Path.Combine(Folder, "state", "device.json"));

        /// <summary>
        /// Changes the device's settings as a try would, in device.json.
        /// </summary>
        public void Edit(string from, string to)
        {
            string file = Path.Combine(Folder, "state", "device.json");
            string text = File.ReadAllText(file);
            Xunit.Assert.Contains(from, text);
            File.WriteAllText(file, text.Replace(from, to));
        }

        /// <summary>
        /// Runs a command line on the device, as a user at the device would.
        /// </summary>
        public string Shell(string line)
        {
            return new GenericCommand(new ClassExecuteCommand(WorkFolder)).GetCommandSync("adb -s 127.0.0.1:5555 shell \"" + line + "\"").StandardOutput;
        }

        public ClassADBClient Connect()
        {
            Xunit.Assert.True(Server.Connect(IPAddress.Parse("127.0.0.1"), 5555));
            ClassADBClient client = Server.LastClient;
            Xunit.Assert.NotNull(client);
            Wait(() => client.InstallPackage != null && client.FileTransferPackage != null);
            return client;
        }

        public static void Wait(Func<bool> done, int timeout_ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Answers the device's backup prompt as a user would: a tap on its right half confirms,
        /// on its left half denies.
        /// </summary>
        public static void AnswerPrompt(ClassADBClient client, bool confirm)
        {
            Wait(() => client.ForeGroungWindows() == "com.android.backupconfirm.BackupRestoreConfirmation");
            client.TapScreen(confirm ? 700 : 100, 1200);
        }

        public void Dispose()
        {
            Server.KillServer();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch
            { }
        }
    }
}

/*
 * Drives one Android device through the adb command-line tool. Every public operation builds an
 * "adb -s <idConnection> ..." command line and runs it through the inherited ExecuteCommand,
 * GetCommandSync or GetCommand helpers. It then parses the standard output and error text into
 * strings, lists, dictionaries or sizes. A client is built from one already split device-listing
 * line, for a USB serial or for an address and port, and that choice fixes how idConnection is
 * formed. Construction starts background threads that fill cached readings and create the install
 * and transfer helpers, whose events are forwarded. Most methods catch exceptions and answer with
 * markers such as "", null, 0, "FAILURE" or "ERROR".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace ADBToolLib
{
    /// <summary>
    /// Holds one device's identity and cached readings and exposes adb operations on it. The base
    /// GenericCommand supplies ExecuteCommand, GetCommandSync and GetCommand, which every method
    /// here uses to run its command line. Cached properties have private setters and change only
    /// when the method that reads them from the device runs. Their value is therefore whatever the
    /// last such call, often a constructor thread, left behind, or the type default before that
    /// call finishes.
    /// </summary>
    public class ClassADBClient : GenericCommand
    {
        // device property

        public CalronorDevice Device { get; private set; }

        // install properties
        public ClassADBInstallPackage InstallPackage { get; private set; }
        /// <summary>
        /// Re-raised from InstallPackage.EventInstallApp with this client as sender, carrying the
        /// package, connection id, percentage and state of an install started in async mode.
        /// </summary>
        public event ClassADBInstallPackage.InstallAppHandler EventInstallApp;
        /// <summary>
        /// Raised when the install helper starts or stops its command; the forwarding handlers pass
        /// InstallPackage.Package in place of the helper's own description.
        /// </summary>
        public event ClassExecuteCommand.ExecuteCommandStartedHandler EventInstallCommandStarted;
        public event ClassExecuteCommand.ExecuteCommandStoppedHandler EventInstallCommandStopped;


        // file transfer
        public ClassADBFileTransfer FileTransferPackage { get; private set; }
        /// <summary>
        /// Forwarded from FileTransferPackage with the helper's original sender kept, unlike the
        /// install event, which substitutes this client.
        /// </summary>
        public event ClassADBFileTransfer.FileTransferHandler EventFileTransfer;
        public event ClassExecuteCommand.ExecuteCommandStartedHandler EventFileTransferCommandStarted;
        public event ClassExecuteCommand.ExecuteCommandStoppedHandler EventFileTransferCommandStopped;

        //// network info

        public System.Net.IPAddress addr { get; private set; }
        public int port { get; private set; }
        /// <summary>
        /// Handlers receive the client twice, as sender and as argument, plus true for connected
        /// and false for disconnected; Disconnect and Reboot raise it with false, ConnectEvent with
        /// whatever its caller passes.
        /// </summary>
        public delegate void ConnectionHandler(object sender, ClassADBClient client, bool connection);
        public event ConnectionHandler EventConnectionClient;

        /// <summary>
        /// Serial taken from column 0 of the listing line; only the USB constructor sets it.
        /// </summary>
        public string Id { get; private set; }
        /// <summary>
        /// Target passed to every "adb -s" in this class: the serial for USB, otherwise the address
        /// text, a colon and the port, such as host:5555 for port 5555. The ethernet branch calls
        /// addr.ToString(), so it needs addr set, which the network constructor does before any
        /// command runs.
        /// </summary>
        public string idConnection
        {
            get
            {
                if (ConnType == ConnectionType.usb)
                {
                    return Id;
                }
                else
                {
                   return addr.ToString() + ":" + port.ToString();
                }
            }
        }


        /// <summary>
        /// When false, IsCalronor accepts any device without querying it.
        /// </summary>
        public bool OnlyCalronor { get; private set; }

        public ConnectionType ConnType { get; private set; }

        /// <summary>
        /// Set by the constructors from the listing text and refreshed by GetDeviceSate; nothing
        /// else in this class changes it.
        /// </summary>
        public State state { get; private set; }

        public string product { get; private set; }

        public string model { get; private set; }

        public string device { get; private set; }


        /// <summary>
        /// Filled by ReadMainInformation's threads: uptime by Uptime, macaddress and subnet by
        /// IfConfig, hostname by GetHostName. Each stays null until its method completes without
        /// error, and an unparsable MAC or mask is stored as "n.d.".
        /// </summary>
        public string uptime { get; private set; }
        public string macaddress { get; private set; }
        public string hostname { get; private set; }

        public string subnet { get; private set; }

        /// <summary>
        /// Calls IsCalronor on every read, so each access with OnlyCalronor set issues a fresh
        /// getprop command instead of returning a cached answer.
        /// </summary>
        public bool isCalronor { get { return IsCalronor(); } }

        /// <summary>
        /// Asks adb to drop this target and reports the outcome. How success is judged depends on
        /// the connection type, and any exception, including one thrown by a connection event
        /// handler, yields false.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                string Command = "adb -s " + idConnection + " disconnect ";
                var output = ExecuteCommand.StartCommandReadOutputSync(Command);
                switch (ConnType)
                {
                    case ConnectionType.usb:
                        // For USB, any non-blank error text counts as failure and no event is
                        // raised; otherwise listeners hear false and the method returns true.
                        if (!String.IsNullOrEmpty(output.StandardError.Trim()))
                        {
                            return false;
                        }
                        else
                        {
                            if (EventConnectionClient != null)
                            {
                                EventConnectionClient(this, this, false);
                            }
                            return true;
                        }
                    case ConnectionType.ethernet:
                        // The pattern needs "disconnected" followed by any one character after
                        // optional spaces, found anywhere in standard output regardless of case.
                        // The event fires only on a match, but the method reports true either way.
                        Regex responseOk = new Regex("disconnected *.", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        Match m = responseOk.Match(output.StandardOutput);
                        if (m.Success)
                        {
                            if (EventConnectionClient != null)
                            {
                                EventConnectionClient(this, this, false);
                            }
                        }
                        return true;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Lets code in the same assembly raise EventConnectionClient for this client. If a handler
        /// throws, later handlers do not run and the method returns false instead of propagating
        /// the exception.
        /// </summary>
        internal bool ConnectEvent(bool connection)
        {
            try
            {
                if (EventConnectionClient != null)
                {
                    EventConnectionClient(this, this, connection);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Runs adb's reconnect for this target with -1 as the helper's second argument, and
        /// ignores both the output and any exception.
        /// </summary>
        public void ReconnectDevice()
        {
            try
            {
                ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " reconnect device", -1);
            }
            catch
            { }
        }
        /// <summary>
        /// Candidate device descriptions that IsCalronor matches against. Each constructor replaces
        /// this initial empty list with the caller's list, so both refer to the same instance and
        /// later changes by the caller are seen here.
        /// </summary>
        private List<CalronorDevice> ModelTZs = new List<CalronorDevice>();


        /// <summary>
        /// Builds a USB client from one split line of a device listing, with column 0 the serial
        /// and later columns carrying prefixed fields. ConnType and ModelTZs are set first because
        /// idConnection and IsCalronor rely on them. ListThirdPartApp is created before
        /// ReadMainInformation starts reading the device in the background.
        /// </summary>
        public ClassADBClient(ClassExecuteCommand _ExecuteCommand, string[] column, List<CalronorDevice> _ModelTZs ,bool _OnlyCalronor = true) : base(_ExecuteCommand)
        {
            OnlyCalronor = _OnlyCalronor;
            ConnType = ConnectionType.usb;
            ModelTZs = _ModelTZs;
            // State comes from substring tests on column 1 in this order, so a column holding both
            // "offline" and "device" gives offline; unrecognised text is treated as device here,
            // whereas the network constructor uses undefine.
            if (column[1].Contains("offline"))
            {
                this.state = State.offline;
            }
            else if (column[1].Contains("bootloader"))
            {
                this.state = State.bootloader;
            }
            else if (column[1].Contains("device"))
            {
                this.state = State.device;
            }
            else
            {
                this.state = State.device;
            }
            try { this.Id = column[0]; } catch { this.product = ""; }
            // Each field strips its "product:", "model:" or "device:" prefix, so column 2
            // "model:X" yields model "X". An index past the end of the array throws and is caught,
            // leaving an empty string, so a short listing line still builds a client.
            try { this.product = column[1].Replace("product:", ""); } catch { this.product = ""; }
            try { this.model = column[2].Replace("model:", ""); } catch { this.model = ""; }
            try { this.device = column[3].Replace("device:", ""); } catch { this.device = ""; }
            // Operazioni pesanti da fare graduali
            ListThirdPartApp = new List<string>();
            ReadMainInformation();
            try
            {
                // The install helper is created on its own thread and its three events are wired
                // to this class's forwarding handlers; the constructor returns without waiting, so
                // InstallPackage may briefly be null.
                new Thread(() =>
                {
                    InstallPackage = new ClassADBInstallPackage(_ExecuteCommand.DefaultWorkingDirectory, "", this.idConnection);
                    InstallPackage.EventInstallApp += InstallPackage_EventInstallApp;
                    InstallPackage.CommandStopped += InstallPackage_CommandStopped;
                    InstallPackage.CommandStarted += InstallPackage_CommandStarted;
                }).Start();
            }
            catch { }
            try
            {
                // Same pattern for the file-transfer helper, wired to the FileTransfer_ handlers;
                // FileTransferPackage is null until this thread has run.
                new Thread(() =>
                {
                    FileTransferPackage = new ClassADBFileTransfer(_ExecuteCommand.DefaultWorkingDirectory, this.idConnection);
                    FileTransferPackage.EventFileTransfer += FileTransfer_EventFileTransfer;
                    FileTransferPackage.CommandStopped += FileTransfer_CommandStopped;
                    FileTransferPackage.CommandStarted += FileTransfer_CommandStarted;
                }).Start();
            }
            catch { }
        }

        /// <summary>
        /// Builds a network client. addr and port are stored before anything else runs so that
        /// idConnection yields address:port. The listing columns are read one position later than
        /// in the USB constructor: product from column 2, model from 3 and device from 4.
        /// </summary>
        public ClassADBClient(ClassExecuteCommand _ExecuteCommand, IPAddress addr_, int port_, string[] column, List<CalronorDevice> _ModelTZs, bool _OnlyCalronor = true) : base(_ExecuteCommand)
        {
            OnlyCalronor = _OnlyCalronor;
            ConnType = ConnectionType.ethernet;
            ModelTZs = _ModelTZs;
            addr = addr_;
            port = port_;
            if (column[1].Contains("offline"))
            {
                this.state = State.offline;
            }
            else if (column[1].Contains("bootloader"))
            {
                this.state = State.bootloader;
            }
            else if (column[1].Contains("device"))
            {
                this.state = State.device;
            }
            else
            {
                // Unlike the USB constructor, unrecognised state text maps to undefine.
                this.state = State.undefine;
            }
            try { this.product = column[2].Replace("product:", ""); } catch { this.product = ""; }
            try { this.model = column[3].Replace("model:", ""); } catch { this.model = ""; }
            try { this.device = column[4].Replace("device:", ""); } catch { this.device = ""; }
            try
            {
                // Uptime runs here synchronously before ReadMainInformation runs it again on a
                // thread, so uptime is normally filled by the time the constructor returns.
                Uptime();
            }
            catch
            { }
            // Operazioni pesanti da fare graduali
            ListThirdPartApp = new List<string>();
            ReadMainInformation();
            try
            {
                new Thread(() =>
                {
                    InstallPackage = new ClassADBInstallPackage(_ExecuteCommand.DefaultWorkingDirectory, "", this.idConnection);
                    InstallPackage.EventInstallApp += InstallPackage_EventInstallApp;
                    InstallPackage.CommandStopped += InstallPackage_CommandStopped;
                    InstallPackage.CommandStarted += InstallPackage_CommandStarted;
                }).Start();
            }
            catch { }
            try
            {
                new Thread(() =>
                {
                    FileTransferPackage = new ClassADBFileTransfer(_ExecuteCommand.DefaultWorkingDirectory, this.idConnection);
                    FileTransferPackage.EventFileTransfer += FileTransfer_EventFileTransfer;
                    FileTransferPackage.CommandStopped += FileTransfer_CommandStopped;
                    FileTransferPackage.CommandStarted += FileTransfer_CommandStarted;
                }).Start();
            }
            catch { }
        }
        /// <summary>
        /// Starts five independent threads, one each for Uptime, GetResolution, GetOrientation,
        /// IfConfig and GetHostName, and returns at once without joining them. Callers must expect
        /// the cached properties to appear later and in no fixed order. Each of these methods
        /// catches its own exceptions, so a failing command only leaves its property unset.
        /// </summary>
        public void ReadMainInformation()
        {
            try
            {
                new Thread(() =>
                {
                    Uptime();
                }).Start();
            }
            catch
            { }
            try
            {
                new Thread(() =>
                {
                    GetResolution();
                }).Start();
            }
            catch
            { }
            try
            {
                new Thread(() =>
                {
                    // GetOrientation does not wait for the other threads: it fetches the display
                    // size itself when displaySize is still 0, and it reads Device, which only
                    // IsCalronor sets.
                    GetOrientation();
                }).Start();
            }
            catch
            { }

            try
            {
                new Thread(() =>
                       {
                           IfConfig();
                       }).Start();
            }
            catch
            { }
            try
            {
                new Thread(() =>
                       {
                           GetHostName();
                       }).Start();
            }
            catch
            { }
        }
        /// <summary>
        /// Runs cmd inside one double-quoted adb shell argument and returns its standard output. It
        /// returns "" when GetCommandSync gives null or throws, and standard error is ignored.
        /// </summary>
        public String GenericCommandShell(string cmd)
        {
            try
            {
                var pck = GetCommandSync("adb -s " + idConnection + " shell \"" + cmd + "\"");
                if (pck == null)
                {
                    return "";
                }
                else
                {
                    return pck.StandardOutput;
                }
            }
            catch
            { }
            return "";
        }
        /// <summary>
        /// Runs dumpsys for the package on the device, keeps the text from the first "Packages:"
        /// line to the end and deletes every space before handing it to AppInformation. Any error
        /// text, a null result or an exception gives null; 1000 is passed as the helper's second
        /// argument.
        /// </summary>
        public AppInformation GetInformationApp(String AppName)
        {
            try
            {
                string Command = "adb -s " + idConnection + " exec-out \"dumpsys package " + AppName + " | busybox sed -n -e '/Packages:/,$p' | busybox sed 's/ //g'\" ";
                var infoPck = GetCommandSync(Command, 1000);
                if (infoPck == null || infoPck.StandardError != "")
                {
                    return null;
                }
                else
                {
                    return new AppInformation(AppName, infoPck.StandardOutput);
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Collects the third-party packages, then those matching the eu.calronor grep, and builds
        /// one AppInformation per name. Entries can be null when a single query fails, and a
        /// package found by both lists appears twice. An exception anywhere returns null for the
        /// whole set, and ListThirdPartApp is refreshed as a side effect of GetThirdPartApp.
        /// </summary>
        public List<AppInformation> GetInformationApps()
        {
            try
            {
                var PckGroup = new List<AppInformation>();
                var pkgs = new List<string>();
                pkgs.AddRange(GetThirdPartApp());
                pkgs.AddRange(GetCalronorApp());
                foreach (string p in pkgs)
                {
                    PckGroup.Add(GetInformationApp(p));
                }
                return PckGroup;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the dumpsys meminfo text from the "Total RAM: " line onwards, or null if any
        /// error text is produced or the call throws.
        /// </summary>
        public string MeminfoBrief()
        {
            try
            {
                string Command = "adb -s " + idConnection + " exec-out \"dumpsys meminfo  | busybox sed -n -e '/Total RAM: /,$p'\" ";
                var outCommand = GetCommandSync(Command);
                if (outCommand.StandardError != "")
                {
                    return null;
                }
                return outCommand.StandardOutput;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Raw dumpsys diskstats output, or null for error text or an exception.
        /// </summary>
        public string Diskstats()
        {
            try
            {
                string Command = "adb -s " + idConnection + " exec-out \"dumpsys diskstats\" ";
                var outCommand = GetCommandSync(Command);
                if (outCommand.StandardError != "")
                {
                    return null;
                }
                return outCommand.StandardOutput;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null when the command writes error text but "" when an exception is thrown, so
        /// callers see two different failure markers.
        /// </summary>
        public string NetStat()
        {
            try
            {
                string Command = "adb -s " + idConnection + " exec-out \"netstat\" ";
                var outCommand = GetCommandSync(Command);
                if (outCommand.StandardError != "")
                {
                    return null;
                }
                return outCommand.StandardOutput;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Finds the first token exactly equal to "HWaddr" in the text split on single spaces, then
        /// takes the token after it. That token is kept only if it is six two-digit hexadecimal
        /// groups joined by ':' or '-'. Anything else leaves "n.d.", including a token past the
        /// end, which throws before mac is reassigned. A match at position 0 is ignored because
        /// index must be greater than 0.
        /// </summary>
        private string GetMacFromIfConfig(string ifconfig)
        {
            string mac = "n.d.";
            try
            {
                List<string> words = ifconfig.Split(' ').ToList();
                int index = words.FindIndex(o => o == "HWaddr");
                if (index > 0)
                {
                    mac = words[++index];
                    Regex responseOk = new Regex("^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$", RegexOptions.IgnoreCase);
                    Match m = responseOk.Match(mac);
                    if (!m.Success)
                    {
                        mac = "n.d.";
                    }
                }
            }
            catch
            { }
            return mac;
        }
        private string GetSubnetFromIfConfig(string ifconfig)
        {
            string mask = "n.d.";
            try
            {
                List<string> words = ifconfig.Split(' ').ToList();
                int index = words.FindIndex(o => o.StartsWith("Mask:"));
                if (index > 0)
                {
                    mask = words[index];
                    mask = mask.Replace("Mask:", "");
                    Regex responseOk = new Regex(@"^(^(((255\.){3}(255|254|252|248|240|224|192|128|0+))|((255\.){2}(255|254|252|248|240|224|192|128|0+)\.0)|((255\.)(255|254|252|248|240|224|192|128|0+)(\.0+){2})|((255|254|252|248|240|224|192|128|0+)(\.0+){3}))$)$", RegexOptions.IgnoreCase);
                    Match m = responseOk.Match(mask);
                    if (!m.Success)
                    {
                        mask = "n.d.";
                    }
                }
            }
            catch
            { }
            return mask;
        }
        /// <summary>
        /// Runs busybox ifconfig and derives macaddress and subnet from its output before returning
        /// the full text; each comes from the first token in the output that matches its search.
        /// Error text returns null without touching the cached values, and an exception returns "".
        /// </summary>
        public string IfConfig()
        {
            try
            {
                string Command = "adb -s " + idConnection + " exec-out \"busybox ifconfig\" ";
                var outCommand = GetCommandSync(Command);
                if (outCommand.StandardError != "")
                {
                    return null;
                }
                string ifconfig = outCommand.StandardOutput;

                macaddress = GetMacFromIfConfig(ifconfig);
                subnet = GetSubnetFromIfConfig(ifconfig);

                return outCommand.StandardOutput;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Refills the shared ListThirdPartApp from "pm list packages -3" and returns that same
        /// list object, so a caller's earlier reference changes whenever this method or
        /// GetThirdPartApp runs again. The list is cleared before parsing, so an exception partway
        /// leaves it empty or partly filled.
        /// </summary>
        public List<string> GetNoCalronorApp()
        {
            try
            {
               var resultCommand = GetCommandSync("adb -s " + idConnection + " shell pm list packages -3");
                ListThirdPartApp.Clear();
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    foreach (string pkg in resultCommand.StandardOutput.Split('\n').ToList())
                    {
                        if (pkg.Trim() != "")
                        {
                            // Each output line looks like "package:name"; the prefix and any CR or
                            // LF are removed, so "package:com.example.a\r" becomes
                            // "com.example.a", and blank lines are skipped.
                            ListThirdPartApp.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                        }
                    }
                }
            }
            catch
            { }
            return ListThirdPartApp;
        }
        /// <summary>
        /// Lists packages whose line matches the grep pattern eu.calronor.*, where each dot matches
        /// any character. Unlike the third-party queries, it returns a new list on every call.
        /// </summary>
        public List<string> GetCalronorApp()
        {
            var ListApp = new List<string>();
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"pm list packages | grep eu.calronor.*\"");
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    foreach (string pkg in resultCommand.StandardOutput.Split('\n').ToList())
                    {
                        if (pkg.Trim() != "")
                        {
                            ListApp.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                        }
                    }
                }
            }
            catch
            { }
            return ListApp;
        }
        /// <summary>
        /// Lists system packages after grep -v drops every line matching any of the patterns.
        /// Because grep treats them as regular expressions, "android*" removes every line
        /// containing "androi", which already includes all com.android names.
        /// </summary>
        public List<string> GetSystemApp()
        {
            var ListApp = new List<string>();
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"pm list packages -s | grep -v com.android*  | grep -v com.example*  | grep -v android* | grep -v com.stresstest*\"");
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    foreach (string pkg in resultCommand.StandardOutput.Split('\n').ToList())
                    {
                        if (pkg.Trim() != "")
                        {
                            ListApp.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                        }
                    }
                }
            }
            catch
            { }
            return ListApp;
        }
        /// <summary>
        /// Same query and shared-list behaviour as GetNoCalronorApp, with the pm arguments quoted
        /// as one shell string; GetInformationApps relies on this method.
        /// </summary>
        public List<string> GetThirdPartApp()
        {
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"pm list packages -3\"");
                ListThirdPartApp.Clear();
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    foreach (string pkg in resultCommand.StandardOutput.Split('\n').ToList())
                    {
                        if (pkg.Trim() != "")
                        {
                            ListThirdPartApp.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                        }
                    }
                }
            }
            catch
            { }
            return ListThirdPartApp;
        }
        /// <summary>
        /// Created empty by each constructor and only ever cleared and refilled in place by the two
        /// third-party queries, never replaced.
        /// </summary>
        public List<string> ListThirdPartApp { get; private set; }

        /// <summary>
        /// Returns every non-blank line of dumpsys packages with any "package:" text removed but
        /// leading indentation kept; lines are not grouped per package.
        /// </summary>
        public List<string> GetPackageInfo()
        {
            var ListApp = new List<string>();
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"dumpsys packages \"");
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    foreach (string pkg in resultCommand.StandardOutput.Split('\n').ToList())
                    {
                        if (pkg.Trim() != "")
                        {
                            ListApp.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                        }
                    }
                }
            }
            catch
            { }
            return ListApp;
        }
        /// <summary>
        /// Runs ls with option inside the quoted shell command, so option may be a path, flags or
        /// both. CRs are removed before splitting, whitespace-only lines are dropped, and each
        /// remaining line becomes one entry.
        /// </summary>
        public List<string> GetListFile(string option)
        {
            var ListFile = new List<string>();
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"ls " + option + "\"");
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    var lstFile = resultCommand.StandardOutput.Replace("\r", "").Split('\n').ToList();
                    lstFile.RemoveAll(o => o.Trim() == "");
                    foreach (string pkg in lstFile)
                    {
                        ListFile.Add(pkg.Replace("package:", "").Replace("\n", "").Replace("\r", ""));
                    }
                }
            }
            catch
            { }
            return ListFile;
        }
        /// <summary>
        /// Runs du -sh on folder and turns every non-blank output line into a FileSize; a folder
        /// pattern that expands to several entries yields one item per entry.
        /// </summary>
        public List<FileSize> GetDetailListFile(string folder)
        {
            var ListFile = new List<FileSize>();
            try
            {
                var resultCommand = GetCommandSync("adb -s " + idConnection + " shell \"du -sh " + folder + "\"");
                if (!String.IsNullOrEmpty(resultCommand.StandardOutput))
                {
                    var lstFile = resultCommand.StandardOutput.Replace("\r", "").Split('\n').ToList();
                    lstFile.RemoveAll(o => o.Trim() == "");
                    foreach (string pkg in lstFile)
                    {
                        ListFile.Add(new FileSize(pkg));
                    }
                }
            }
            catch
            { }
            return ListFile;
        }
        /// <summary>
        /// Refreshes and returns state from adb get-state. "offline" is searched in standard error
        /// and the other states in standard output, checked in this order; any other answer gives
        /// undefine. There is no try block, so an exception from the command helper reaches the
        /// caller.
        /// </summary>
        public State GetDeviceSate()
        {
            var resultCommand = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " get-state");
            if (resultCommand.StandardError.Contains("offline"))
            {
                this.state = State.offline;
            }
            else if (resultCommand.StandardOutput.Contains("bootloader"))
            {
                this.state = State.bootloader;
            }
            else if (resultCommand.StandardOutput.Contains("device"))
            {
                this.state = State.device;
            }
            else
            {
                this.state = State.undefine;
            }

            return this.state;
        }
        /// <summary>
        /// Last orientation computed by GetOrientation; it keeps its previous value when the model
        /// matches no case.
        /// </summary>
        public Design design { get; private set; }
       

        /// <summary>
        /// Chooses portrait or landscape from the display size and the SurfaceOrientation value
        /// reported by dumpsys input. A size of 0, cached or from GetDisplaySize, gives a default
        /// Design without querying orientation, and a non-numeric reading also gives the default.
        /// The model string selects the rule; for any other model, design is left as it was. Any
        /// exception, including one from a null Device, resets design to the default.
        /// </summary>
        public Design GetOrientation()
        {
            try
            {
                // displaySize doubles as a cache in which 0 means unknown, so the size is queried
                // again on every call until a non-zero value is stored.
                int size =  displaySize;
                if (displaySize == 0)
                {
                  size= GetDisplaySize();
                }
               
                // define Landscape/Portrait
                if (size == 0)
                {
                    design = new Design();
                    return design;
                }
                else
                {
                    // awk prints the second field of each matching line, and all line breaks are
                    // then removed, so the joined text must parse as a single integer.
                    var command = "dumpsys input | grep SurfaceOrientation | busybox awk '{print $2}'";
                    var res = GenericCommandShell(command).Replace("\n", "").Replace("\r", "").Trim();

                    int res_int = -1;
                    if (int.TryParse(res, out res_int))
                    {
                        switch (this.model)
                        {
                            // For this model the reading depends on size. With size 7, a value
                            // listed in Device.VerticalValue means vertical; with other sizes the
                            // same value means horizontal; unlisted values invert both results.
                            // For example, size 10 with a listed value gives horizontal.
                            case "TOUCHZONE":
                                if (Device.VerticalValue.Contains(res_int))
                                {
                                    if (size == 0 || size == 7)
                                    {
                                        design = new Design(OrientationL.vertical);
                                    }
                                    else
                                    {
                                        design = new Design(OrientationL.horizontal);
                                    }
                                }
                                else
                                {
                                    if (size == 0 || size == 7)
                                    {
                                        design = new Design(OrientationL.horizontal);
                                    }
                                    else
                                    {
                                        design = new Design(OrientationL.vertical);
                                    }
                                }
                                break;
                            // For this model only VerticalValue decides, whatever the display
                            // size.
                            case "TOUCHZONE_V3":
                                if (int.TryParse(res, out res_int))
                                {
                                    if (Device.VerticalValue.Contains(res_int))
                                    {
                                        design = new Design(OrientationL.vertical);
                                    }
                                    else
                                    {
                                        design = new Design(OrientationL.horizontal);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        design = new Design();
                    }
                }

                return design;
            }
            catch
            {
                design = new Design();
                return design;
            }
        }

        /// <summary>
        /// Last successful reading from GetResolution; a failed reading keeps the previous value.
        /// </summary>
        public Size resolution { get; private set; }
        /// <summary>
        /// Reads wm size, removes the "Physical size: " prefix and line breaks, and splits on 'x'
        /// if the text contains a WxH pattern; only exactly two integer parts are accepted. For
        /// example "Physical size: 1280x800\n" gives Size(1280, 800) and updates resolution. Any
        /// other shape or an exception returns Size(0, 0) without updating it.
        /// </summary>
        public Size GetResolution()
        {
            try
            {
                string Command = "adb -s " + idConnection + " shell wm size";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync(Command);
                string size = resultCommand.StandardOutput.Replace("Physical size: ", "").Replace("\n", "").Replace("\r", "");
                // Both digit groups may be empty, so a lone 'x' also matches; the split-and-parse
                // test below is what rejects such text.
                Regex responseOk = new Regex("\\d{0,4}x\\d{0,4}", RegexOptions.IgnoreCase);
                Match m = responseOk.Match(size);

                if (m.Success)
                {
                    string[] sides = size.Split('x');
                    int ResX = 0; int ResY = 0;
                    if (sides.Length == 2 && Int32.TryParse(sides[0], out ResX) && Int32.TryParse(sides[1], out ResY))
                    {
                        this.resolution = new Size(ResX, ResY);
                        return new Size(ResX, ResY);
                    }
                }
                else
                {
                    return new Size(0, 0);
                }
                return new Size(0, 0);
            }
            catch
            {
                return new Size(0, 0);
            }
        }
        /// <summary>
        /// Reads the net.hostname property, caches it in hostname with CR and LF removed, and
        /// returns it; an exception returns "" without changing the cache.
        /// </summary>
        public String GetHostName()
        {
            try
            {
                string Command = "adb -s " + idConnection + " shell getprop net.hostname";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync(Command);
                hostname = resultCommand.StandardOutput.Replace("\n", "").Replace("\r", "");
                return this.hostname;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 0 means unknown; GetOrientation treats it as a reason to return a default Design.
        /// </summary>
        public int displaySize { get; private set; }
        /// <summary>
        /// Runs a device-side pipeline whose final text must parse as an integer; that integer is
        /// cached in displaySize and returned. Text that does not parse, an empty result or an
        /// exception store and return 0. The "Physical size: " removal only matters if that text
        /// appears in the output.
        /// </summary>
        public int GetDisplaySize()
        {
            try
            {
                var command = "\"(dumpsys usb | grep -o 'eGalaxTouch EXC........'|| dumpsys input | grep -c SITRONIX) | busybox cut -d'-' -f 2 | busybox sed -r 's/743/7/' | busybox sed -r 's/441/10/' | busybox sed -r 's/754/10/' | busybox sed -r 's/781/10/'| busybox sed -r 's/768/15/' | busybox sed -r 's/453/15/' | busybox sed -r 's/78B/19/' | busybox sed -r 's/75D/19/' | busybox sed -r 's/454/19/' | busybox sed -r 's/3/7/'\"";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + command);
                string inches = resultCommand.StandardOutput.Replace("Physical size: ", "").Replace("\n", "").Replace("\r", "");

                int size = 0;
                if (Int32.TryParse(inches, out size))
                {
                    displaySize = size;
                    return size;
                }
                else
                {
                    displaySize = 0;
                    return 0;
                }
            }
            catch
            {
                displaySize = 0;
                return 0;
            }
        }

        /// <summary>
        /// Sends the HOME key event. Async starts the command without waiting, while false waits
        /// for it; Backup uses false so the device is at the home screen before the backup begins.
        /// </summary>
        public void GoToHome(bool Async = true)
        {
            string Command = "adb -s " + idConnection + " shell input keyevent KEYCODE_HOME";
            if (Async)
            {
                ExecuteCommand.StartCommandAsync(Command);
            }
            else
            {
                ExecuteCommand.StartCommandReadOutputSync(Command);
            }
        }
        /// <summary>
        /// Sets the device's adb_enabled global setting to 0; once it applies, the device stops
        /// accepting adb, so later commands on this client fail. Errors are ignored.
        /// </summary>
        public void DisableDebugging()
        {
            try
            {
                string Command = "settings put global adb_enabled 0";
                GetCommandSync("adb -s " + idConnection + " shell \"" + Command + "\"");
            }
            catch
            { }
        }
        /// <summary>
        /// Starts the activity named in the command by its explicit component. Async chooses
        /// between starting the command without waiting and waiting for it; errors are ignored.
        /// </summary>
        public void OpenTW(bool Async = true)
        {
            try
            {
                string Command = "adb -s " + idConnection + " shell am start -n com.teamviewer.quicksupport.market/com.teamviewer.incomingremotecontrollib.activity.MainActivity";
                if (Async)
                {
                    ExecuteCommand.StartCommandAsync(Command);
                }
                else
                {
                    ExecuteCommand.StartCommandReadOutputSync(Command);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Opens a separate console window running adb shell for this target, with /K keeping the
        /// window open after the shell exits. The working directory is the command helper's default
        /// directory, and the process is neither awaited nor tracked.
        /// </summary>
        public void Openshell()
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = @"cmd";
            startInfo.Arguments = "/K adb -s " + idConnection + " shell";
            startInfo.WorkingDirectory = this.ExecuteCommand.DefaultWorkingDirectory;
            var proc = new Process { StartInfo = startInfo, };
            proc.Start();
        }
        /// <summary>
        /// Overrides the display size to ResX by ResY through wm size, inserting the strings as
        /// given without any number check; ResetResolution restores the physical size.
        /// </summary>
        public void SetResolution(String ResX, String ResY)
        {
            String Command = "adb -s " + idConnection + " shell wm size " + ResX + "x" + ResY;
            this.GetCommand(Command);
        }
        public void ResetResolution()
        {
            String Command = "adb -s " + idConnection + " shell wm size reset";
            this.GetCommand(Command);
        }
        /// <summary>
        /// Overrides the display density with val as given; ResetDPI restores it.
        /// </summary>
        public void SetDPI(String val)
        {
            String Command = "adb -s " + idConnection + "  shell wm density " + val;
            this.GetCommand(Command);
        }
        /// <summary>
        /// Reads wm density and removes the "Physical density: " prefix and line breaks. The rest
        /// must be a bare integer, so any other text, including extra lines, gives 0, as does an
        /// exception.
        /// </summary>
        public int GetDPI()
        {
            try
            {
                string Command = "adb -s " + idConnection + "  shell wm density ";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync(Command);
                string density = resultCommand.StandardOutput.Replace("Physical density: ", "").Replace("\n", "").Replace("\r", "");
                int dpi = 0;
                if (Int32.TryParse(density, out dpi))
                {
                    return dpi;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
        public void ResetDPI()
        {
            String Command = "adb -s " + idConnection + "  shell wm density reset";
            this.GetCommand(Command);
        }
        public List<string> ListFolder(string path)
        {
            var Listfilename = new List<string>();
            try
            {
                Listfilename = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell ls -d " + path + "/*/").StandardOutput.Replace("\r", "").Split('\n').ToList();
                Listfilename.RemoveAll(o => o == "");
                return Listfilename;
            }
            catch
            {
                return Listfilename;
            }
        }
        /// <summary>
        /// Parses getprop output, one "[key]: [value]" per line. All brackets are removed, the line
        /// is split at the first colon only and both sides are trimmed, so "[a.b]: [x:y]" gives key
        /// "a.b" and value "x:y". Error text returns an empty dictionary; a repeated key makes
        /// Dictionary.Add throw, and the catch returns the partial dictionary.
        /// </summary>
        public Dictionary<string, string> GetAllProperty()
        {
            var dic = new Dictionary<string, string>();
            try
            {
                var Command = "adb -s " + idConnection + " shell \"getprop\" ";
                var o = GetCommandSync(Command);
                if (String.IsNullOrEmpty(o.StandardError))
                {
                    List<string> splits = o.StandardOutput.Replace("\r", "").Split('\n').ToList();
                    splits.RemoveAll(e => e == "");
                    foreach (string str in splits)
                    {
                        if (str.Trim() != "")
                        {
                            string[] couple = str.Replace("[", "").Replace("]", "").Split(new char[] { ':' }, 2);
                            if (couple.Length > 1)
                            {
                                dic.Add(couple[0].Trim(), couple[1].Trim());

                            }
                            else if (couple.Length > 0)
                            {
                                dic.Add(couple[0].Trim(), "");

                            }
                        }
                    }
                }
            }
            catch
            { }
            return dic;
        }

        /// <summary>
        /// Same parsing, limited to lines grep matches. prop is a grep pattern, so it can match
        /// several properties, and a dot in it matches any character.
        /// </summary>
        public Dictionary<string, string> GetProperty(string prop)
        {
            var dic = new Dictionary<string, string>();
            try
            {
                var Command = "adb -s " + idConnection + " shell \"getprop | grep " + prop + "\" ";
                var o = GetCommandSync(Command);
                if (String.IsNullOrEmpty(o.StandardError))
                {
                    List<string> splits = o.StandardOutput.Replace("\r", "").Split('\n').ToList();
                    splits.RemoveAll(e => e == "");
                    foreach (string str in splits)
                    {
                        if (str.Trim() != "")
                        {
                            string[] couple = str.Replace("[", "").Replace("]", "").Split(new char[] { ':' }, 2);
                            if (couple.Length > 1)
                            {
                                dic.Add(couple[0].Trim(), couple[1].Trim());

                            }
                            else if (couple.Length > 0)
                            {
                                dic.Add(couple[0].Trim(), "");

                            }
                        }
                    }
                }
            }
            catch
            { }
            return dic;
        }

        /// <summary>
        /// Returns the value from the first line whose key equals prop exactly, skipping other
        /// lines grep let through, such as longer names containing prop. A matching key without a
        /// value, no match, error text or an exception all give "".
        /// </summary>
        public String GetPropertySingle(string prop)
        {
            try
            {
                var Command = "adb -s " + idConnection + " shell \"getprop | grep " + prop + "\" ";
                var o = GetCommandSync(Command);
                if (String.IsNullOrEmpty(o.StandardError))
                {
                    List<string> splits = o.StandardOutput.Replace("\r", "").Split('\n').ToList();
                    splits.RemoveAll(e => e == "");
                    foreach (string str in splits)
                    {
                        if (str.Trim() != "")
                        {
                            string[] couple = str.Replace("[", "").Replace("]", "").Split(new char[] { ':' }, 2);
                            if (couple.Length > 0)
                            {
                                if (couple[0].Trim() == prop)
                                {
                                    if (couple.Length > 1)
                                    {
                                        return couple[1].Trim();
                                    }
                                    return "";
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                return "";
                            }
                        }
                    }
                }
            }
            catch
            { }
            return "";
        }
        /// <summary>
        /// Captures a PNG with screencap -p and sends the raw exec-out stream through the output
        /// redirection to FileName. Returns "FAILED: " plus error text, "SUCCES" spelled exactly
        /// so, or "ERROR" on exception; callers comparing results must use these exact strings.
        /// </summary>
        public String GetScreenshot(string FileName)
        {
            try
            {
                string command = "adb -s " + idConnection + " exec-out screencap -p > \"" + FileName + "\"";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync(command);
                if (resultCommand.StandardError != "")
                {
                    return "FAILED: " + resultCommand.StandardError;
                }
                else
                {
                    return "SUCCES";
                }
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Injects a tap at X, Y in screen pixels; output and exceptions are ignored.
        /// </summary>
        public void TapScreen(int X, int Y)
        {
            try
            {
                string Command = "adb -s " + idConnection + " shell input tap " + X + " " + Y;
                ExecuteCommand.StartCommandReadOutputSync(Command);
            }
            catch
            { }
        }
        /// <summary>
        /// Injects a swipe from p1 to p2, with timeout passed as the swipe duration argument;
        /// exceptions reach the caller.
        /// </summary>
        public void SwipeScreen(System.Drawing.Point p1, System.Drawing.Point p2, int timeout)
        {
            string Command = "adb -s " + idConnection + " shell input swipe " + p1.X + " " + p1.Y + " " + p2.X + " " + p2.Y + " " + timeout;
            ExecuteCommand.StartCommandReadOutputSync(Command);
        }
        public void SendScreenText(String txt)
        {
            // txt is appended to the shell command line without quotes.
            String Command = "adb -s " + idConnection + " shell input text " + txt;
            ExecuteCommand.StartCommandReadOutputSync(Command);
        }

        /// <summary>
        /// adb install <absolute path name>                 //adb install "C:/myFolder/myAPK.apk"
        /// </summary>
        /// <param name="appName">package</param>
        /// <param name="Async">bool execution syncronus or asyncronus</param>
        /// <returns>succes or failure result</returns>

        public String InstallPaket(String appName, bool Async = true)
        {
            try
            {
                String Command = "adb -s " + idConnection + " install -r \"" + appName + "\"";
                // In async mode the install helper runs the install and reports through
                // EventInstallApp, so "SUCCESS" here only means the request was handed over; a
                // still-null helper throws and gives "ERROR".
                if (Async)
                {
                    InstallPackage.Install(appName);
                    return "SUCCESS";
                }
                else
                {
                    var resultCommand = new List<string>();
                    try
                    {
                        // The synchronous path runs install -r. Any error text is returned
                        // verbatim; otherwise the last non-empty output line decides. A line
                        // starting with FAILURE is returned as is, one containing "success" in any
                        // case gives "SUCCESS", anything else "FAILURE". Empty output makes the
                        // index -1, and the catch answers "ERROR".
                        var result = ExecuteCommand.StartCommandReadOutputSync(Command);
                        resultCommand = result.StandardOutput.Replace("\r", "").Split('\n').ToList();
                        resultCommand.RemoveAll(o => o == "");
                        if (result.StandardError.Trim() != "")
                        {
                            return result.StandardError;
                        }
                        string lastLine = resultCommand[resultCommand.Count - 1];

                        if (lastLine.ToUpper().StartsWith("FAILURE"))
                        {
                            return lastLine;
                        }
                        Regex responseOk = new Regex(@"success", RegexOptions.IgnoreCase);
                        Match m = responseOk.Match(lastLine);
                        if (m.Success)
                        {
                            return "SUCCESS";
                        }
                        else
                        {
                            return "FAILURE";
                        }
                    }
                    catch
                    {
                        return "ERROR";
                    }
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Stops the install helper's running command; a null helper or any other exception is
        /// ignored.
        /// </summary>
        public void UndoInstallPaket()
        {
            try
            {
                InstallPackage.StopCommand();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Uninstalls appName and applies the same result rules as the synchronous install: error
        /// text verbatim, a FAILURE line verbatim, "SUCCESS" when the last line contains success,
        /// otherwise "FAILURE". An exception or empty output gives "ERROR".
        /// </summary>
        public String UninstallPaket(String appName)
        {

            var resultCommand = new List<string>();
            try
            {
                var result = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " uninstall \"" + appName + "\"");
                resultCommand = result.StandardOutput.Replace("\r", "").Split('\n').ToList();
                resultCommand.RemoveAll(o => o == "");
                if (result.StandardError.Trim() != "")
                {
                    return result.StandardError;
                }
                string lastLine = resultCommand[resultCommand.Count - 1];
                if (lastLine.ToUpper().StartsWith("FAILURE"))
                {
                    return lastLine;
                }
                Regex responseOk = new Regex(@"success", RegexOptions.IgnoreCase);
                Match m = responseOk.Match(lastLine);
                if (m.Success)
                {
                    return "SUCCESS";
                }
                else
                {
                    return "FAILURE";
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Re-raises the helper's progress with this client as sender instead of the helper.
        /// </summary>
        private void InstallPackage_EventInstallApp(object sender, string Package, string IdConnection, int Percent, string Data, StateOpration _Operation, StateIntsall _State)
        {
            if (EventInstallApp != null)
            {
                EventInstallApp(this, Package, IdConnection, Percent, Data, _Operation, _State);
            }
        }
        /// <summary>
        /// Both install command handlers replace the helper's description with the package being
        /// installed, read from InstallPackage when the event fires.
        /// </summary>
        private void InstallPackage_CommandStopped(string Command, string Description)
        {
            if (EventInstallCommandStopped != null)
            {
                EventInstallCommandStopped(Command, InstallPackage.Package);
            }
        }

        private void InstallPackage_CommandStarted(string Command, string Description)
        {
            if (EventInstallCommandStarted != null)
            {
                EventInstallCommandStarted(Command, InstallPackage.Package);
            }
        }

        /// <summary>
        /// UploadFile is based on "adb push"  <local> <remote>,<local> <remote>... <remote directory>
        /// srcFileName is a single file --> "C:\myfolder\myfile.*" (or list as option). You can specify a list of source files before the final destination
        /// dstFolder is a remote directory     --> "/data/local/tmp"   should exist, or the adb command will abort
        /// </summary>
        /// <param name="srcFileName">string (or list)</param>
        /// <param name="dstFolder"></param>
        /// <returns></returns>
        public String UploadFile(string srcFileName, string dstFolder, bool Async = true)
        {
            // Wraps the single path in a one-item list and delegates to the list overload.
            var Lst = new List<string>();
            Lst.Add(srcFileName);
          return   UploadFile(Lst, dstFolder);
        }
        /// <summary>
        /// Hands the sources and destination to FileTransferPackage. "SUCCESS" only means Upload
        /// returned without an exception; progress and results arrive through EventFileTransfer.
        /// </summary>
        public String UploadFile(List<string> srcFileName, string dstFolder)
        {
            try
            {
                FileTransferPackage.Upload(srcFileName, dstFolder);
                return "SUCCESS";
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// DownloadFile is based on "adb pull"  <remote> <local>
        /// srcFileName is a single file --> "/data/foo/bar"
        /// dstFolder is a directory     --> "c:\myFolder\myFile.*"
        /// where <remote> can be a filename or directory name on the device. 
        /// If <remote> is a directory, the entire directory is copied.
        /// The destination may be a filename or directory. If <local> does not exist adb will create it. 
        /// If <local> is a directory, the <remote> is copied inside that directory. If <local> is a file that already exists, it is overwritten.
        /// </summary>
        /// <param name="srcFileName">a single file --> "/data/foo/bar"</param>
        /// <param name="dstFileName">a directory     --> "c:\myFolder\myFile.*" </param>
        /// <param name="Async"></param>
        /// <returns>SUCCESS, FAILURE or ERROR (exception)</returns>
        public String DownloadFile(string srcFileName, string dstFileName, bool Async = true)
        {
            var resultCommand = new List<string>();
            try
            {
                // Async mode delegates to FileTransferPackage with a one-item list and returns
                // "SUCCESS" once the request is accepted.
                if (Async)
                {
                    var Lst = new List<string>();
                    Lst.Add(srcFileName);
                    FileTransferPackage.Download(Lst, dstFileName);
                    return "SUCCESS";
                }
                else
                {
                    // Sync mode runs adb pull and succeeds only if the last non-empty output line
                    // equals "[100%] " plus the source path, ignoring case and surrounding spaces.
                    // For source /data/foo/bar the line must be "[100%] /data/foo/bar". Empty
                    // output makes the index -1, and the catch returns "ERROR".
                    string Command = "adb -s " + idConnection + " pull \"" + srcFileName + "\" \"" + dstFileName + "\"";
                    resultCommand = ExecuteCommand.StartCommandReadOutputSync(Command).StandardOutput.Replace("\r", "").Split('\n').ToList();
                    resultCommand.RemoveAll(o => o == "");
                    string lastLine = resultCommand[resultCommand.Count - 1];
                    string Expected = "[100%] " + srcFileName;
                    if (lastLine.Trim().ToUpper() == Expected.Trim().ToUpper())
                    {
                        return "SUCCESS";
                    }
                    else
                    {
                        return "FAILURE";
                    }
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Stops the transfer helper's command; failures, including a null helper, are ignored.
        /// </summary>
        public void UndoFileTransfer()
        {
            try
            {
                FileTransferPackage.StopCommand();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Forwards transfer progress unchanged, keeping the helper's sender; these three handlers
        /// are the only link between FileTransferPackage and this class's transfer events.
        /// </summary>
        private void FileTransfer_EventFileTransfer(object sender, string srcFileName, string dstFileName, string IdConnection, int Percent, string Data, StateTransferOpration _Operation, StateTransfer _State)
        {
            if (EventFileTransfer != null)
            {
                EventFileTransfer(sender, srcFileName, dstFileName, IdConnection, Percent, Data, _Operation, _State);
            }
        }
        private void FileTransfer_CommandStarted(string Command, string Description)
        {
            if (EventFileTransferCommandStarted != null)
            {
                EventFileTransferCommandStarted(Command, Description);
            }
        }

        private void FileTransfer_CommandStopped(string Command, string Description)
        {
            if (EventFileTransferCommandStopped != null)
            {
                EventFileTransferCommandStopped(Command, Description);
            }
        }

        /// <summary>
        /// Returns the time of the newest logcat line as month-day hour:minute:second.millis, taken
        /// from the first two space-separated fields after removing blank lines and the "beginning
        /// of" buffer markers. The value is checked against that pattern, so the result is either a
        /// validated timestamp or "".
        /// </summary>
        public string getTimestampLogcat()
        {
            String timeStamp = "";
            try
            {
                string getstamp = "adb -s " + idConnection + " shell logcat -t 1 -v time";
                var stampOutput = ExecuteCommand.StartCommandReadOutputSync(getstamp);
                var stampLines = stampOutput.StandardOutput.Replace("\r", "").Split('\n').ToList();
                stampLines.RemoveAll(o => o.Trim() == "");
                stampLines.RemoveAll(o => o == "--------- beginning of main");
                stampLines.RemoveAll(o => o == "--------- beginning of system");
                // An empty list or a line without a space throws here, before timeStamp is
                // assigned, so the catch path returns the initial "".
                var stampSplit = stampLines[0].Split(' ');
                timeStamp = stampSplit[0] + " " + stampSplit[1];
                Regex responseOk = new Regex(@"^([0-9]$|^[0-1][0-2]|^[0][0-9])-([0-9]$|[0-2][0-9]$|[0-3][0-9]) ([01][0-9]|2[0-3]|[1-9]):([0-5][0-9]|[0-9]):([0-5][0-9]|[0-9]).([0-9][0-9][0-9])", RegexOptions.IgnoreCase);
                Match m = responseOk.Match(timeStamp);
                if (!m.Success)
                {
                    return "";
                }
            }
            catch (Exception)
            { }
            return timeStamp;
        }

        /// <summary>
        /// Stops user processes through KillMainService and waits for the home screen, then records
        /// the current logcat time and runs adb backup with option and file. It then reads the
        /// backup manager's log from that time onward. Success needs the begin line and both
        /// completion lines, with begin first, and returns the backup command's own output. A
        /// missing timestamp or message, or the wrong order, gives "FAILURE"; an exception gives
        /// "ERROR".
        /// </summary>
        public String Backup(String FileName, String option)
        {
            KillMainService();
            this.GoToHome(false);
            try
            {
                // Options <packages>
                //  -f  file destination
                //  -apk/-noapk
                //  -obb/-noobb
                //  -shared/-noshared
                //  -all                    All
                //  -system/-nosystem       means -all but system apps

                var endTimestamp = getTimestampLogcat();
                // The timestamp is taken before the backup starts so that logcat -t with it shows
                // only messages from this run onward; without it the method fails early.
                if (endTimestamp == "")
                {
                    return "FAILURE";
                }
                string Command = "adb -s " + idConnection + " backup " + option + " -f \"" + FileName + "\"";
                var backupOutput = ExecuteCommand.StartCommandReadOutputSync(Command);

                string logcat;
                if (endTimestamp != "")
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t '" + endTimestamp + "' -s BackupManagerService:D | busybox grep -e 'Beginning full backup...' -e 'Full backup processing complete.' -e 'Full backup pass complete.'\"";
                }
                else
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t  500 -s BackupManagerService:D  | busybox grep -e 'Beginning full backup...' -e 'Full backup processing complete.' -e 'Full backup pass complete.'\"";
                }
                var logcatOutput = ExecuteCommand.StartCommandReadOutputSync(logcat);
                var logLines = logcatOutput.StandardOutput.Replace("\r", "").Split('\n').ToList();
                logLines.RemoveAll(o => o.Trim() == "");
                logLines.RemoveAll(o => o == "--------- beginning of main");
                logLines.RemoveAll(o => o == "--------- beginning of system");

                // Each index is the first occurrence of its message, and -1 means the message is
                // missing, which the next test turns into failure.
                int indexStart = logLines.FindIndex(o => o.Contains("Beginning full backup..."));
                int indexProcessComplete = logLines.FindIndex(o => o.Contains("Full backup processing complete."));
                int indexPassComplete = logLines.FindIndex(o => o.Contains("Full backup pass complete."));

                if (indexStart < 0 || indexProcessComplete < 0 || indexPassComplete < 0)
                {
                    return "FAILURE";
                }
                if (indexStart < indexProcessComplete && indexStart < indexPassComplete)
                {
                    return backupOutput.StandardOutput;
                }
                else
                {
                    return "FAILURE";
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Backs up one package with -apk after KillMainService and judges the result from the same
        /// three backup manager messages as Backup; unlike Backup, it does not go to the home
        /// screen first.
        /// </summary>
        public String BackupApp(String FileName, string AppName)
        {
            KillMainService();
            try
            {
                var endTimestamp = getTimestampLogcat();
                if (endTimestamp == "")
                {
                    return "FAILURE";
                }
                string Command = "adb -s " + idConnection + " backup -apk " + AppName + " -f \"" + FileName + "\"";
                var backupOutput = ExecuteCommand.StartCommandReadOutputSync(Command);

                string logcat = "";
                if (endTimestamp != "")
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t '" + endTimestamp + "' -s BackupManagerService:D | busybox grep -e 'Beginning full backup...' -e 'Full backup processing complete.' -e 'Full backup pass complete.'\"";
                }
                else
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t  500 -s BackupManagerService:D | busybox grep -e 'Beginning full backup...' -e 'Full backup processing complete.' -e 'Full backup pass complete.'\"";
                }
                var logcatOutput = ExecuteCommand.StartCommandReadOutputSync(logcat);
                var logLines = logcatOutput.StandardOutput.Replace("\r", "").Split('\n').ToList();
                logLines.RemoveAll(o => o.Trim() == "");
                logLines.RemoveAll(o => o == "--------- beginning of main");
                logLines.RemoveAll(o => o == "--------- beginning of system");

                int indexStart = logLines.FindIndex(o => o.Contains("Beginning full backup..."));
                int indexProcessComplete = logLines.FindIndex(o => o.Contains("Full backup processing complete."));
                int indexPassComplete = logLines.FindIndex(o => o.Contains("Full backup pass complete."));

                if (indexStart < 0 || indexProcessComplete < 0 || indexPassComplete < 0)
                {
                    return "FAILURE";
                }
                if (indexStart < indexProcessComplete && indexStart < indexPassComplete)
                {
                    return backupOutput.StandardOutput;
                }
                else
                {
                    return "FAILURE";
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// Lists processes with ps and drops every line containing any of the excluded words
        /// anywhere. It takes the last column of each remaining line as the process name and
        /// force-stops them all through xargs. "SUCCESS" only means the command ran without an
        /// exception; its output is not checked.
        /// </summary>
        public String KillMainService()
        {
            try
            {
                // Chiusura Kill of the main service usefull for backup  
                String Command = "adb -s " + idConnection + "  exec-out \"ps | grep -v root | grep -v system | grep -v \"android.\" | grep -v radio | grep -v \"com.google.\" | grep -v \"com.lge.\" | grep -v shell | grep -v NAME | busybox awk '{print $NF}' | tr '\r' ' ' | xargs am force-stop\"";
                ExecuteCommand.StartCommandReadOutputSync(Command);
                return "SUCCESS";
            }
            catch
            {
                return "ERROR";
            }

        }
        /// <summary>
        /// Restores FileName with adb restore and checks the backup manager's restore messages,
        /// using the same timestamp and ordering rules as Backup. The parameter shadows the method
        /// of the same name, which is why the call uses this.KillMainService(); it runs only when
        /// requested.
        /// </summary>
        public String Restore(String FileName, bool KillMainService = false)
        {
            if (KillMainService)
                this.KillMainService();
            try
            {
                var endTimestamp = getTimestampLogcat();
                if (endTimestamp == "")
                {
                    return "FAILURE";
                }

                string Command = "adb -s " + idConnection + " restore \"" + FileName + "\"";
                var restoreOutput = ExecuteCommand.StartCommandReadOutputSync(Command);

                string logcat = "";
                if (endTimestamp != "")
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t '" + endTimestamp + "' -s BackupManagerService:D  | busybox grep -e 'Beginning full restore...' -e 'Full restore processing complete.' -e 'Full restore pass complete.'\"";
                }
                else
                {
                    logcat = "adb -s " + idConnection + " shell \" logcat -t  500 -s BackupManagerService:D  | busybox grep -e 'Beginning full restore...' -e 'Full restore processing complete.' -e 'Full restore pass complete.'\"";
                }
                var logcatOutput = ExecuteCommand.StartCommandReadOutputSync(logcat);
                var logLines = logcatOutput.StandardOutput.Replace("\r", "").Split('\n').ToList();
                logLines.RemoveAll(o => o.Trim() == "");
                logLines.RemoveAll(o => o == "--------- beginning of main");
                logLines.RemoveAll(o => o == "--------- beginning of system");

                int indexStart = logLines.FindIndex(o => o.Contains("Beginning full restore..."));
                int indexProcessComplete = logLines.FindIndex(o => o.Contains("Full restore processing complete."));
                int indexPassComplete = logLines.FindIndex(o => o.Contains("Full restore pass complete."));

                if (indexStart < 0 || indexProcessComplete < 0 || indexPassComplete < 0)
                {
                    return "FAILURE";
                }
                if (indexStart < indexProcessComplete && indexStart < indexPassComplete)
                {
                    return restoreOutput.StandardOutput;
                }
                else
                {
                    return "FAILURE";
                }
            }
            catch
            {
                return "ERROR";
            }


        }
        public String UpdateMedia(bool Sync = true)
        {
            try
            {
                string command = "adb -s " + idConnection + "  exec-out am broadcast -a android.intent.action.MEDIA_MOUNTED -d file:///sdcard";
                ClassOutputCommand resultCommand;
                if (Sync)
                { resultCommand = ExecuteCommand.StartCommandReadOutputSync(command); }
                else { resultCommand = ExecuteCommand.StartCommandReadOutputAsync(command); }
                if (resultCommand.StandardError != "")
                {
                    return "FAILED: " + resultCommand.StandardError;
                }
                else
                {
                    return resultCommand.StandardOutput;
                }
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }

        /// <summary>
        /// Reads the first two lines of dumpsys window windows, removes line breaks and closing
        /// braces, splits on '/' and returns the last piece; text without a slash comes back whole.
        /// Unlike ForeGroungWindows, it does not update foregroundProcess.
        /// </summary>
        public string ForeGroungWindowsIndex()
        {
            var outGroundSplit = new List<string>();
            try
            {
                string cmd = "\" dumpsys window windows  |  busybox head -2\"";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + cmd);
                outGroundSplit = resultCommand.StandardOutput.Replace("\r", "").Replace("\n", "").Replace("}", "").Split('/').ToList();
                outGroundSplit.RemoveAll(s => s == "");
                if (outGroundSplit.Count > 0)
                    return outGroundSplit[outGroundSplit.Count - 1];
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Takes the mCurrentFocus line and returns what follows its last '/'. For "Window{x u0
        /// com.pkg/com.pkg.Main}" that is "com.pkg.Main" once the brace is removed. The answer is
        /// also cached in foregroundProcess; an exception returns "" and leaves the cache as it
        /// was.
        /// </summary>
        public string ForeGroungWindows()
        {
            var outGroundSplit = new List<string>();
            try
            {
                string cmd = "\"dumpsys window windows | grep -E 'mCurrentFocus'\"";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + cmd);
                outGroundSplit = resultCommand.StandardOutput.Replace("\r", "").Replace("\n", "").Replace("}", "").Split('/').ToList();
                outGroundSplit.RemoveAll(s => s == "");
                if (outGroundSplit.Count > 0)
                {
                    foregroundProcess = outGroundSplit[outGroundSplit.Count - 1];
                    return outGroundSplit[outGroundSplit.Count - 1];
                }
                else
                {
                    foregroundProcess = "";
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        public String foregroundProcess { get; private set; }
        /// <summary>
        /// Force-stops AppName on the device; "SUCCESS" means only that the command ran without an
        /// exception.
        /// </summary>
        public String StopApplication(String AppName)
        {
            try
            {
                String Command = "\"am force-stop " + AppName + "\"";
                ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + Command);
                return "SUCCESS";
            }
            catch
            {
                return "ERROR";
            }

        }
        /// <summary>
        /// Greps the process list for AppName and reports true when any non-empty text comes back;
        /// the split on '/' does not affect the answer. grep matches substrings, so a name that is
        /// a prefix of another running process's name also reports true.
        /// </summary>
        public bool RunningApplication(String AppName)
        {
            try
            {
                String Command = "\" ps | grep " + AppName + "\"";
                var psOutput = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + Command);
                var pieces = psOutput.StandardOutput.Replace("\r", "").Replace("\n", "").Replace("}", "").Split('/').ToList();
                pieces.RemoveAll(s => s == "");
                if (pieces.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Starts the reboot without waiting and immediately raises the connection event with
        /// false, before the device has actually gone away.
        /// </summary>
        public void Reboot()
        {
            try
            {
                string cmd = "adb -s " + idConnection + " reboot";
                ExecuteCommand.StartCommandAsync(cmd);
                if (EventConnectionClient != null)
                {
                    EventConnectionClient(this, this, false);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// With Async, starts a thread that refreshes uptime and returns "" at once. The calls
        /// inside resolve to the parameterless overload, because C# prefers a candidate that needs
        /// no default arguments, so neither branch calls this method again.
        /// </summary>
        public string Uptime(bool Async = false)
        {
            if (Async)
            {
                new Thread(() =>
                {
                    Uptime();
                }).Start();
                return "";
            }
            else
            {
                return Uptime();
            }
        }
        /// <summary>
        /// Runs uptime on the device and caches its raw output, line break included, in uptime.
        /// Error text returns "FAILED: " plus that text and leaves the cache unchanged; an
        /// exception returns "ERROR".
        /// </summary>
        public string Uptime()
        {
            try
            {
                string command = "adb -s " + idConnection + " exec-out uptime";
                var resultCommand = ExecuteCommand.StartCommandReadOutputSync(command);
                if (resultCommand.StandardError != "")
                {
                    return "FAILED: " + resultCommand.StandardError;
                }
                else
                {
                    uptime = resultCommand.StandardOutput;
                    return resultCommand.StandardOutput;
                }
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// With OnlyCalronor false, every device is accepted and Device stays unset. Otherwise the
        /// candidates are the ModelTZs entries whose Model equals model. ro.build.id is split on
        /// '-', and the first candidate whose BuildId equals the first piece and whose Relase
        /// begins the second becomes Device. For example "ABC-12.3" matches BuildId "ABC" with
        /// Relase "12". A build id without a second piece throws and gives false.
        /// </summary>
        public bool IsCalronor()
        {
            if (!OnlyCalronor)
            {
               return true;
            }
            else
            {
                var calronorModel = ModelTZs.FindAll(o => o.Model == model);
                if(calronorModel.Count==0)
                {
                    return false;
                }
                var Lst = new List<string>();
                try
                {
                    string Command = "getprop ro.build.id";
                    var result = ExecuteCommand.StartCommandReadOutputSync("adb -s " + idConnection + " shell " + Command);
                    Lst = result.StandardOutput.Replace("\r", "").Replace("\n", "").Split('-').ToList();
                    Lst.RemoveAll(o => o == "");

                    foreach (CalronorDevice candidate in calronorModel)
                    {
                        if (Lst[0] == candidate.BuildId)
                        {
                            if (Lst[1].StartsWith(candidate.Relase))
                            {
                                Device = candidate;
                                return true;
                            }
                        }
                    }
                }
                catch { return false; }

                // if pass to here is not calronor tablet
                return false;
            }
        }
    }
    /// <summary>
    /// Decides how idConnection is built: usb uses the serial, ethernet the address and port.
    /// </summary>
    public enum ConnectionType
    {
        usb,
        ethernet
    }
    /// <summary>
    /// Device states parsed from listing text or get-state output; undefine is the fallback for
    /// unrecognised text.
    /// </summary>
    public enum State
    {
        undefine, device, offline, bootloader, unauthorized
    }

}

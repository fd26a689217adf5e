/*
 * Starts "adb install -r" for an apk without waiting and follows it through the events of the base
 * class. Each non-empty line of standard output or error updates the last line, the percent and
 * the success flag, then goes out as a Progress event. Once the process has ended, the End event
 * reports Success only if some line began with "success", whatever the exit code.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace ADBToolLib
{
    public enum StateOpration
    {
        Start, Progress, End
    }

    public enum StateIntsall
    {
        Running, Success, Failure
    }

    /// <summary>
    /// Installs an apk on one device in the background ("adb install -r"), reporting its start,
    /// its output and its end through EventInstallApp. StopCommand cancels it.
    /// </summary>
    public class ClassADBInstallPackage : ClassExecuteCommand
    {
        public delegate void InstallAppHandler(object sender, string Package, string IdConnection, int Percent, string Data, StateOpration StateOpration, StateIntsall StateIntsall);
        public event InstallAppHandler EventInstallApp;

        /// <summary>
        /// The apk in progress.
        /// </summary>
        public string Package { get; private set; }

        private string IdConnection;
        /// <summary>
        /// Percent, Success and LastData are shared by the line handler and the stop handler, and
        /// Install resets them for each run.
        /// </summary>
        private int Percent;
        private bool Success;
        private string LastData;

        public ClassADBInstallPackage(string WorkingDirectory, string package, string idConnection)
            : base(WorkingDirectory)
        {
            Package = package;
            IdConnection = idConnection;
            OutputDataHandler += Install_DataHandler;
            ErrorDataHandler += Install_DataHandler;
            // CommandStopped comes from the base class's waiting thread after the process exits,
            // so the End event is raised on that thread.
            CommandStopped += Install_CommandStopped;
        }

        public void Install(string apk)
        {
            // Package is replaced by the apk, so the constructor's value is reported only until
            // the first install.
            Package = apk;
            Percent = 0;
            Success = false;
            LastData = "";
            RaiseEventInstallApp("", StateOpration.Start, StateIntsall.Running);
            StartCommandAsync("adb -s " + IdConnection + " install -r \"" + apk + "\"");
        }

        private void Install_DataHandler(object sender, DataReceivedEventArgs e)
        {
            if (String.IsNullOrEmpty(e.Data.Trim()))
                return;
            LastData = e.Data.Trim();
            // Takes the first number of one to three digits before "%": "[ 45%] copying" sets
            // Percent to 45, and lines without one keep the old value.
            Match percent = Regex.Match(LastData, @"(\d{1,3})%");
            if (percent.Success)
                Percent = Int32.Parse(percent.Groups[1].Value);
            // Once set, Success stays true for the rest of the run.
            if (Regex.IsMatch(LastData, "^success", RegexOptions.IgnoreCase))
                Success = true;
            RaiseEventInstallApp(LastData, StateOpration.Progress, StateIntsall.Running);
        }

        private void Install_CommandStopped(string Command, string Description)
        {
            if (Success)
            {
                Percent = 100;
                RaiseEventInstallApp("Success", StateOpration.End, StateIntsall.Success);
            }
            else
            {
                RaiseEventInstallApp(LastData, StateOpration.End, StateIntsall.Failure);
            }
        }

        private void RaiseEventInstallApp(string Data, StateOpration Operation, StateIntsall State)
        {
            EventInstallApp?.Invoke(this, Package, IdConnection, Percent, Data, Operation, State);
        }
    }
}

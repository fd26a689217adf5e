/*
 * Runs one adb command per file in list order, waiting for each to end before the next, and raises
 * a Start event before each file and a Progress event after it. The first file whose command wrote
 * to standard error ends the loop with a single End/Failure event. A StopCommand call during a
 * command does the same. Otherwise End/Success follows the last file. StopCommand acts only when
 * called from another thread while Upload or Download blocks.
 */
using System.Collections.Generic;

namespace ADBToolLib
{
    public enum StateTransferOpration
    {
        Start, Progress, End
    }

    public enum StateTransfer
    {
        Running, Success, Failure
    }

    /// <summary>
    /// Copies files to ("adb push") or from ("adb pull") one device, one file after the other,
    /// reporting through EventFileTransfer. StopCommand ends the transfer.
    /// </summary>
    public class ClassADBFileTransfer : ClassExecuteCommand
    {
        public delegate void FileTransferHandler(object sender, string srcFileName, string dstFileName, string IdConnection, int Percent, string Data, StateTransferOpration StateTransferOpration, StateTransfer StateTransfer);
        public event FileTransferHandler EventFileTransfer;

        private string IdConnection;
        /// <summary>
        /// Volatile because StopCommand runs on another thread while Transfer waits for the
        /// command.
        /// </summary>
        private volatile bool Stopped;

        public ClassADBFileTransfer(string WorkingDirectory, string idConnection)
            : base(WorkingDirectory)
        {
            IdConnection = idConnection;
        }

        /// <summary>
        /// Pushes each file to dst on the device; returns when the transfer has ended.
        /// </summary>
        public void Upload(List<string> files, string dst)
        {
            Transfer("push", files, dst);
        }

        /// <summary>
        /// Pulls each file from the device to dst; returns when the transfer has ended.
        /// </summary>
        public void Download(List<string> files, string dst)
        {
            Transfer("pull", files, dst);
        }

        public override void StopCommand()
        {
            Stopped = true;
            base.StopCommand();
        }

        private void Transfer(string operation, List<string> files, string dst)
        {
            // Cleared at each start, so a stop of an earlier transfer does not end this one.
            Stopped = false;
            for (int i = 0; i < files.Count; i++)
            {
                // Percent counts finished files with integer division: with 3 files, the second
                // starts at 1*100/3 = 33 and its Progress event gives 2*100/3 = 66.
                RaiseEventFileTransfer(files[i], dst, i * 100 / files.Count, "", StateTransferOpration.Start, StateTransfer.Running);
                ClassOutputCommand output = StartCommandReadOutputSync("adb -s " + IdConnection + " " + operation + " \"" + files[i] + "\" \"" + dst + "\"");
                // Checked before the error output, so a stopped transfer is reported as "Stopped"
                // whatever the killed command wrote.
                if (Stopped)
                {
                    RaiseEventFileTransfer(files[i], dst, i * 100 / files.Count, "Stopped", StateTransferOpration.End, StateTransfer.Failure);
                    return;
                }
                // Any non-empty standard error fails the transfer and leaves the remaining files
                // untouched.
                if (output.StandardError.Trim() != "")
                {
                    RaiseEventFileTransfer(files[i], dst, i * 100 / files.Count, output.StandardError.Trim(), StateTransferOpration.End, StateTransfer.Failure);
                    return;
                }
                RaiseEventFileTransfer(files[i], dst, (i + 1) * 100 / files.Count, output.StandardOutput.Trim(), StateTransferOpration.Progress, StateTransfer.Running);
            }
            // The source lists every file joined by ";"; an empty list skips the loop and raises
            // only this event, with "" as source.
            RaiseEventFileTransfer(string.Join(";", files), dst, 100, "", StateTransferOpration.End, StateTransfer.Success);
        }

        private void RaiseEventFileTransfer(string src, string dst, int Percent, string Data, StateTransferOpration Operation, StateTransfer State)
        {
            EventFileTransfer?.Invoke(this, src, dst, IdConnection, Percent, Data, Operation, State);
        }
    }
}

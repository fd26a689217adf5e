using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace ADBToolLib
{
    /// <summary>
    /// Runs command lines through the Windows command interpreter ("cmd /C line") in
    /// DefaultWorkingDirectory. Every call gets its own process, so several threads can run
    /// commands on one executor at the same time.
    /// </summary>
    public class ClassExecuteCommand
    {
        public delegate void ExecuteCommandStartedHandler(string Command, string Description);
        public delegate void ExecuteCommandStoppedHandler(string Command, string Description);

        public event ExecuteCommandStartedHandler CommandStarted;
        public event ExecuteCommandStoppedHandler CommandStopped;
        public event DataReceivedEventHandler OutputDataHandler;
        public event DataReceivedEventHandler ErrorDataHandler;
        public event EventHandler Exited;

        public string DefaultWorkingDirectory { get; set; }

        /// <summary>
        /// Processes still running, the last started at the end.
        /// </summary>
        private readonly List<Process> ListProcess = new List<Process>();

        public ClassExecuteCommand()
            : this(Environment.CurrentDirectory)
        {
        }

        public ClassExecuteCommand(string WorkingDirectory)
        {
            DefaultWorkingDirectory = WorkingDirectory;
        }

        private Process StartProcess(string cmd, bool raiseEvents)
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo("cmd", "/C " + cmd)
            {
                WorkingDirectory = DefaultWorkingDirectory,
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process.EnableRaisingEvents = raiseEvents;
            lock (ListProcess)
            {
                process.Start();
                ListProcess.Add(process);
            }
            // No command reads its input: it gets the end of input at once.
            process.StandardInput.Close();
            return process;
        }

        private void RemoveProcess(Process process)
        {
            lock (ListProcess)
            {
                ListProcess.Remove(process);
            }
        }

        /// <summary>
        /// Runs the command and returns its output when it has ended. Past timeout_ms (-1: no
        /// limit) the command is ended and a TimeoutException thrown.
        /// </summary>
        public ClassOutputCommand StartCommandReadOutputSync(string cmd, int timeout_ms = -1)
        {
            Process process = StartProcess(cmd, false);
            try
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                Task<string> error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(timeout_ms) || !Task.WaitAll(new Task[] { output, error }, timeout_ms))
                {
                    Kill(process);
                    throw new TimeoutException("Timeout " + timeout_ms + " ms: " + cmd);
                }
                return new ClassOutputCommand(output.Result, error.Result);
            }
            finally
            {
                RemoveProcess(process);
            }
        }

        /// <summary>
        /// Starts the command and returns at once; its lines, its exit and its stop arrive as
        /// events.
        /// </summary>
        public void StartCommandAsync(string cmd)
        {
            StartAsync(cmd, null);
        }

        /// <summary>
        /// Starts the command and returns at once an output that fills while the command runs.
        /// </summary>
        public ClassOutputCommand StartCommandReadOutputAsync(string cmd)
        {
            var output = new ClassOutputCommand();
            StartAsync(cmd, output);
            return output;
        }

        private void StartAsync(string cmd, ClassOutputCommand output)
        {
            Process process = StartProcess(cmd, true);
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data == null) return;
                if (output != null) output.StandardOutput += e.Data + Environment.NewLine;
                OutputDataHandler?.Invoke(this, e);
            };
            process.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data == null) return;
                if (output != null) output.StandardError += e.Data + Environment.NewLine;
                ErrorDataHandler?.Invoke(this, e);
            };
            CommandStarted?.Invoke(cmd, "Started");
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            new Thread(() =>
            {
                // Waits for the end of the process and of its output.
                process.WaitForExit();
                RemoveProcess(process);
                Exited?.Invoke(this, EventArgs.Empty);
                CommandStopped?.Invoke(cmd, "Exit code " + process.ExitCode);
            })
            {
                IsBackground = true
            }.Start();
        }

        private static void Kill(Process process)
        {
            try
            {
                process.Kill();
            }
            catch
            { }
        }

        /// <summary>
        /// Ends the command started last that is still running.
        /// </summary>
        public virtual void StopCommand()
        {
            Process process = null;
            lock (ListProcess)
            {
                if (ListProcess.Count > 0)
                    process = ListProcess[ListProcess.Count - 1];
            }
            if (process != null)
                Kill(process);
        }

        /// <summary>
        /// Ends every running command.
        /// </summary>
        public void ExitCommand()
        {
            List<Process> all;
            lock (ListProcess)
            {
                all = new List<Process>(ListProcess);
            }
            all.ForEach(Kill);
        }
    }
}

/*
 * Checks GenericCommand with ClassExecuteCommand: synchronous output, null past a time limit,
 * commands aimed at a connected device, and the order of the asynchronous events. Each test body
 * runs in Task.Run inside an async method, as xUnit applies Timeout only to async tests.
 */
using ADBToolLib;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// L8: GenericCommand through ClassExecuteCommand and stubs/cmd.
    /// </summary>
    [Collection("device")]
    public class GenericCommandTests
    {
        public GenericCommandTests()
        {
            // xUnit builds a new instance for every test, so this runs before each one.
            Stubs.OnPath();
        }

        [Fact(Timeout = 20000)]
        public async Task GetCommandSyncReturnsTheOutputOfACommandLine()
        {
            await Task.Run(() =>
            {
                var command = new GenericCommand(new ClassExecuteCommand());
                // tr turns each "o" into "0", so "one two" becomes "0ne tw0"; Trim drops the line
                // end.
                ClassOutputCommand output = command.GetCommandSync("echo one two | tr o 0");
                Assert.Equal("0ne tw0", output.StandardOutput.Trim());
                Assert.Equal("", output.StandardError);
            });
        }

        [Fact(Timeout = 20000)]
        public async Task GetCommandSyncPastItsTimeLimitGivesNull()
        {
            await Task.Run(() =>
            {
                var command = new GenericCommand(new ClassExecuteCommand());
                // sleep 5 against a 300 ms limit: the test expects null rather than a thrown
                // exception.
                Assert.Null(command.GetCommandSync("sleep 5", 300));
            });
        }

        [Fact(Timeout = 60000)]
        public async Task GetCommandWithAnAddressSelectsTheDeviceAndLeavesTheArguments()
        {
            await Task.Run(() =>
            {
                using (var device = new Device())
                {
                    device.Connect();
                    var command = new GenericCommand(new ClassExecuteCommand(device.WorkFolder));
                    IPAddress address = IPAddress.Parse("127.0.0.1");
                    Assert.Equal("adbd", command.GetCommandSync(address, 5555, "adb shell echo adbd").StandardOutput.Trim());

                    var lines = new List<string>();
                    var stopped = new ManualResetEvent(false);
                    // Handlers run on the process's reader threads, hence the lock.
                    command.OutputDataHandler += (s, e) => { lock (lines) lines.Add(e.Data); };
                    command.CommandStopped += (c, d) => stopped.Set();
                    command.GetCommand(address, 5555, "adb shell echo adbd");
                    // The base class raises CommandStopped only after WaitForExit, which also
                    // waits for the redirected output, so lines is complete here.
                    Assert.True(stopped.WaitOne(10000));
                    Assert.Equal(new[] { "adbd" }, lines);
                }
            });
        }

        [Fact(Timeout = 20000)]
        public async Task GetCommandPassesTheEventsOn()
        {
            await Task.Run(() =>
            {
                var command = new GenericCommand(new ClassExecuteCommand());
                var events = new List<string>();
                var stopped = new ManualResetEvent(false);
                command.CommandStarted += (c, d) => { lock (events) events.Add("started " + c); };
                command.OutputDataHandler += (s, e) => { lock (events) events.Add("output " + e.Data); };
                command.Exited += (s, e) => { lock (events) events.Add("exited"); };
                command.CommandStopped += (c, d) => { lock (events) events.Add("stopped"); stopped.Set(); };

                command.GetCommand("echo hello");

                Assert.True(stopped.WaitOne(10000));
                // Started precedes the output because the base class raises it before reading
                // begins, and exited precedes stopped on the waiting thread.
                Assert.Equal(new[] { "started echo hello", "output hello", "exited", "stopped" }, events);
            });
        }
    }
}

/*
 * Finds the nearest "stubs" folder above the test binaries and puts it first on PATH, so the
 * commands the tests start resolve there first.
 */
using System;
using System.IO;
using Xunit;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// Puts stubs/ (cmd, adb) first on PATH for the commands the tests start.
    /// </summary>
    public static class Stubs
    {
        public static readonly string Folder = FindFolder();

        static string FindFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up one parent directory at a time, starting from the test output folder.
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }

        public static void OnPath()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // This prefix check means repeated calls add the folder only once.
            if (!path.StartsWith(Folder + Path.PathSeparator))
                Environment.SetEnvironmentVariable("PATH", Folder + Path.PathSeparator + path);
        }
    }

    /// <summary>
    /// Tests in this collection do not run in parallel with other collections.
    /// </summary>
    [CollectionDefinition("device", DisableParallelization = true)]
    public class DeviceCollection
    {
    }
}

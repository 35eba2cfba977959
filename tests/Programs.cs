using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The launchers' error boxes and the calculator's window share one display and its keyboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Programs
{
    internal static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

    internal static Process Start(string file, string arguments, string folder)
    {
        return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = folder });
    }

    // Waits for the program and returns its standard output, trimmed, and its exit code.
    internal static string Run(string file, string arguments, out int exitCode)
    {
        using (Process process = Start(file, arguments, Path.GetTempPath()))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            exitCode = process.ExitCode;
            return output.Trim();
        }
    }
}

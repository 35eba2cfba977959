/*
 * Starts the desk executable in the same folder as this program in calculator mode, waits for it
 * to exit and returns its exit code. Any exception on the way shows an error box and returns 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

internal static class Launcher
{
    [STAThread]
    static int Main()
    {
        try
        {
            // Resolving from the assembly's folder rather than the current directory finds the
            // executable however this program is started.
            var assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var start = new ProcessStartInfo(
                Path.Combine(assemblyDirectory, "BrirotroDesk.exe"),
                "--tool calculator")
            {
                UseShellExecute = false,
                WorkingDirectory = assemblyDirectory
            };

            using (var process = Process.Start(start))
            {
                // ExitCode can only be read after the process has exited.
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        catch (Exception)
        {
            MessageBox.Show(
                "Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.",
                "Калькулятор",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return 1;
        }
    }
}

/*
 * Starts a sibling executable from this assembly's folder with a tool argument, waits for it, and
 * returns its exit code; any exception shows an error box and returns 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

internal static class Launcher
{
    [STAThread]
    private static int Main()
    {
        try
        {
            // Resolving from the assembly location, not the current directory, lets the launcher
            // start from anywhere.
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var info = new ProcessStartInfo(Path.Combine(dir, "BrirotroDesk.exe"), "--tool presentation");
            info.UseShellExecute = false;
            info.WorkingDirectory = dir;
            using (var process = Process.Start(info))
            {
                // Waiting keeps the returned exit code the child's own.
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        catch (Exception)
        {
            MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.", "Презентация", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}

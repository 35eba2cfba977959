/*
 * Runs BrirotroDesk.exe from the launcher's own folder with the "--tool exit" argument, waits for
 * it to finish and returns its exit code as this process's result; if any step throws, it shows an
 * error box and returns 1.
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
            var launcherDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The child's working directory is the launcher's folder, so relative paths inside the
            // child do not depend on where the launcher was started from.
            var startInfo = new ProcessStartInfo(Path.Combine(launcherDirectory, "BrirotroDesk.exe"), "--tool exit")
            {
                UseShellExecute = false,
                WorkingDirectory = launcherDirectory
            };
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        catch (Exception)
        {
            // Any exception, such as a missing executable, ends up here.
            MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.", "Завершить занятие", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}

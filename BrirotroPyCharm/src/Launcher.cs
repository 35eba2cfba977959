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
            // Resolve the folder from this assembly's location rather than the current directory,
            // so the launcher finds BrirotroDesk.exe however it was started.
            var root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var startInfo = new ProcessStartInfo(Path.Combine(root, "BrirotroDesk.exe"), "--tool pycharm");
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = root;
            using (var process = Process.Start(startInfo))
            {
                // Block until the program closes so its exit code can be passed on as ours.
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        catch (Exception)
        {
            // Any start failure, such as a missing executable, ends here and returns 1.
            MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.", "PyCharm", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}

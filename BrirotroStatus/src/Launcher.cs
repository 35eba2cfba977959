/*
 * Runs BrirotroDesk.exe from this assembly's folder with the "--tool status" argument, waits for
 * it to exit and returns its exit code; any exception shows an error dialog and returns 1.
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
            // Using the assembly's folder instead of the current directory finds the executable
            // even when the launcher starts from elsewhere.
            string root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(root, "BrirotroDesk.exe"), "--tool status");
            info.UseShellExecute = false;
            info.WorkingDirectory = root;
            // Blocking until exit lets the child's exit code become this process's result.
            using (Process process = Process.Start(info)) { process.WaitForExit(); return process.ExitCode; }
        }
        catch (Exception)
        {
            MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.", "Статус прокторинга", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}

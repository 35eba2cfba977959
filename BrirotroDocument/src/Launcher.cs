/*
 * Launches BrirotroDesk.exe from this assembly's folder with the document tool argument and
 * returns that process's exit code, or shows an error and returns 1 when launching fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

static class Launcher {
    [STAThread]
    static int Main() {
        try {
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var info = new ProcessStartInfo(Path.Combine(dir, "BrirotroDesk.exe"), "--tool document") {
                UseShellExecute = false,
                WorkingDirectory = dir
            };
            // Waiting for the child to exit lets this launcher's exit code mirror the tool's.
            using (var process = Process.Start(info)) { process.WaitForExit(); return process.ExitCode; }
        } catch (Exception) {
            MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.", "Документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}

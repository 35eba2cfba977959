/*
 * Starts the desk executable beside this assembly in spreadsheet mode, waits for it to exit and
 * returns its exit code; any launch failure shows an error dialog and returns 1.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
/// <summary>
/// The working directory is set to this assembly's folder, so relative paths in the child resolve
/// there rather than in the caller's current directory.
/// </summary>
internal static class Launcher { [STAThread] static int Main() { try { string dir=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); var psi=new ProcessStartInfo(Path.Combine(dir,"BrirotroDesk.exe"),"--tool spreadsheet"); psi.UseShellExecute=false; psi.WorkingDirectory=dir; using(var p=Process.Start(psi)){ p.WaitForExit(); return p.ExitCode; } } catch(Exception){MessageBox.Show("Не удалось открыть инструмент. Завершите занятие и восстановите установку Brirotro.","Таблица",MessageBoxButtons.OK,MessageBoxIcon.Error);return 1;} } }

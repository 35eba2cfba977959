using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class LauncherTests
{
    [Theory]
    [InlineData("BrirotroDocument", "document", "Документ")]
    [InlineData("BrirotroStatus", "status", "Статус прокторинга")]
    [InlineData("BrirotroPresentation", "presentation", "Презентация")]
    [InlineData("BrirotroCalculator", "calculator", "Калькулятор")]
    [InlineData("BrirotroSpreadsheet", "spreadsheet", "Таблица")]
    [InlineData("BrirotroExit", "exit", "Завершить занятие")]
    [InlineData("BrirotroPyCharm", "pycharm", "PyCharm")]
    public void OpensItsToolInTheDeskOrShowsItsErrorBox(string launcher, string tool, string caption)
    {
        int exitCode;
        Assert.Equal("--tool " + tool + " " + Programs.Bin, Programs.Run(Path.Combine(Programs.Bin, launcher + ".exe"), "", out exitCode));
        Assert.Equal(0, exitCode);

        // Without the desk beside it, the launcher shows its box and returns 1 once it is dismissed.
        string alone = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.Copy(Path.Combine(Programs.Bin, launcher + ".exe"), Path.Combine(alone, launcher + ".exe"));
        using (Process process = Programs.Start(Path.Combine(alone, launcher + ".exe"), "", alone))
        {
            bool shown = false;
            for (int i = 0; i < 100 && !process.WaitForExit(300); i++)
            {
                shown = shown || Programs.Run("xdotool", "search --name . getwindowname %@", out exitCode).Contains(caption);
                if (shown) Programs.Run("xdotool", "search --name ^OK$ mousemove --window %1 5 5 click 1", out exitCode);
            }
            Assert.True(shown);
            Assert.Equal(1, process.ExitCode);
        }
        Directory.Delete(alone, true);
    }
}

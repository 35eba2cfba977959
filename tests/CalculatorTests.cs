using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class CalculatorTests
{
    [Fact]
    public void SelfTestPasses()
    {
        int exitCode;
        Programs.Run(Path.Combine(Programs.Bin, "Calculator.exe"), "--self-test", out exitCode);
        Assert.Equal(0, exitCode);
    }

    [Fact]
    public void WindowCalculatesFromButtonsAndKeys()
    {
        MethodInfo main = Assembly.LoadFrom(Path.Combine(Programs.Bin, "Calculator.exe")).GetType("Calculator").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        var shown = new ManualResetEvent(false);
        var thread = new Thread(() =>
        {
            // Windows Forms starts on this thread, and its loop going idle means the window is up.
            Application.Idle += (sender, eventArgs) => shown.Set();
            main.Invoke(null, new object[] { new string[0] });
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        shown.WaitOne();
        Form form = Application.OpenForms[0];
        Func<string, string> press = keys => (string)form.Invoke(new Func<string>(() =>
        {
            foreach (char key in keys) form.Controls[0].Controls.Cast<Button>().Single(b => b.Text == key.ToString()).PerformClick();
            return form.Controls[1].Text;
        }));
        Assert.Equal("14", press("2+3*4="));
        Assert.Equal("Ошибка", press("C1/0="));
        Assert.Equal("Ошибка", press("C="));
        Assert.Equal("", press("C"));

        // Typed into the display, Enter evaluates as "=" does.
        var corner = (Point)form.Invoke(new Func<Point>(() => form.Controls[1].PointToScreen(new Point(10, 10))));
        int exitCode;
        Programs.Run("xdotool", "mousemove " + corner.X + " " + corner.Y + " click 1 sleep 0.5 type 7-2", out exitCode);
        Programs.Run("xdotool", "key Return sleep 0.5", out exitCode);
        Assert.Equal("5", press(""));
        form.Invoke(new Action(form.Close));
        thread.Join();
    }
}

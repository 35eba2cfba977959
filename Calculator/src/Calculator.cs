/*
 * Evaluates typed arithmetic in a Windows Forms window, or checks the evaluator when started with
 * "--self-test". Buttons and the Enter key both call one shared press handler. That handler
 * inserts text into the display, clears it, or hands the display text to a recursive-descent
 * Parser. Any expression the Parser cannot accept surfaces as a FormatException or
 * OverflowException, which the form shows as an error text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

internal static class Calculator
{
    [STAThread]
    private static int Main(string[] args)
    {
        // The self-test exits with 1 when a valid expression gives a wrong value, 2 when a
        // rejected input is accepted, and 0 when every case passes.
        if (args.Length == 1 && args[0] == "--self-test")
        {
            if (new Parser("2+3*4").Result() != 14 || new Parser("(2+3)*4").Result() != 20 || new Parser("-5/2").Result() != -2.5 || new Parser("1,5+2").Result() != 3.5)
                return 1;
            string[] rejected = { "1/0", "1+", "System.Diagnostics.Process.Start()", "2**3", "1..2" };
            // Each of these inputs must throw: "1/0" yields infinity, which Result rejects; "1+"
            // and "2**3" reach Number with no digits; "1..2" fails in double.Parse.
            foreach (string expression in rejected) try { new Parser(expression).Result(); return 2; } catch (FormatException) { }
            return 0;
        }
        Application.EnableVisualStyles();
        var form = new Form { Text = "Калькулятор", ClientSize = new Size(340, 390), MinimumSize = new Size(320, 400),
            StartPosition = FormStartPosition.CenterScreen, Font = new Font("Segoe UI", 12F) };
        var display = new TextBox { Dock = DockStyle.Top, Font = new Font("Segoe UI", 24F), TextAlign = HorizontalAlignment.Right, MaxLength = 128 };
        var pad = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 5, Padding = new Padding(12) };
        for (int i = 0; i < 4; i++) pad.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
        for (int i = 0; i < 5; i++) pad.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
        Action<string> press = key =>
        {
            // Any key other than C and = is inserted at the caret, replacing any selection; a
            // leftover error text is cleared first.
            if (key == "C") display.Text = "";
            else if (key == "=")
            {
                try { display.Text = new Parser(display.Text).Result().ToString("0.##############################", CultureInfo.InvariantCulture); }
                catch (FormatException) { display.Text = "Ошибка"; }
                catch (OverflowException) { display.Text = "Ошибка"; }
            }
            else { if (display.Text == "Ошибка") display.Text = ""; display.SelectedText = key; }
            // Moving the caret to the end and refocusing lets keyboard typing continue after a
            // button click.
            display.SelectionStart = display.Text.Length; display.Focus();
        };
        string[] rows = { "789/", "456*", "123-", "C0.+", "()=" };
        for (int r = 0; r < rows.Length; r++) for (int c = 0; c < rows[r].Length; c++)
        {
            // key is declared inside the loop, so each Click lambda captures its own key.
            string key = rows[r][c].ToString();
            var button = new Button { Text = key, Dock = DockStyle.Fill, Margin = new Padding(3), Font = new Font("Segoe UI", 16F) };
            button.Click += (sender, eventArgs) => press(key);
            pad.Controls.Add(button, c, r);
        }
        display.KeyDown += (sender, eventArgs) =>
        {
            // Suppressing the key press keeps the Enter key from also reaching the text box.
            if (eventArgs.KeyCode == Keys.Return) { press("="); eventArgs.SuppressKeyPress = true; }
        };
        form.Controls.Add(pad); form.Controls.Add(display);
        Application.Run(form);
        return 0;
    }

    private sealed class Parser
    {
        private readonly string text;
        private int position;
        /// <summary>
        /// The 128 limit matches the display's MaxLength, and commas become dots, so "1,5" is read
        /// as 1.5.
        /// </summary>
        public Parser(string value) { if (value.Length > 128) throw new FormatException(); text = value.Replace(',', '.'); }
        private void Space() { while (position < text.Length && char.IsWhiteSpace(text[position])) position++; }
        private bool Take(char c) { Space(); if (position < text.Length && text[position] == c) { position++; return true; } return false; }
        private double Number()
        {
            // Unary signs recurse, so "--5" evaluates to 5.
            if (Take('+')) return Number();
            if (Take('-')) return -Number();
            if (Take('('))
            {
                double v = Sum();
                if (!Take(')')) throw new FormatException();
                return v;
            }
            Space();
            int start = position;
            while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.')) position++;
            if (start == position) throw new FormatException();
            // Only digits and dots are scanned, so "1.2.3" reaches double.Parse and throws
            // FormatException.
            return double.Parse(text.Substring(start, position - start), CultureInfo.InvariantCulture);
        }
        private double Product()
        {
            double value = Number();
            while (true)
            {
                // Dividing by zero yields infinity rather than throwing; Result rejects it
                // afterwards.
                if (Take('*')) value *= Number();
                else if (Take('/')) value /= Number();
                else return value;
            }
        }
        private double Sum()
        {
            double value = Product();
            while (true)
            {
                if (Take('+')) value += Product();
                else if (Take('-')) value -= Product();
                else return value;
            }
        }
        public double Result()
        {
            double value = Sum(); Space();
            // Leftover input such as the ")" in "1)" also rejects the expression.
            if (position != text.Length || double.IsNaN(value) || double.IsInfinity(value) || Math.Abs(value) > 1e30) throw new FormatException();
            return value;
        }
    }
}

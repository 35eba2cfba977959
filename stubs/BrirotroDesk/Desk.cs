// Stand-in for BrirotroDesk.exe, the desk program that the launchers open their tools in.
// The real host is not part of this code: this one only writes the arguments it was given and
// the folder it runs in, on one line, and exits with 0.
using System;

internal static class Desk
{
    private static int Main(string[] args)
    {
        Console.WriteLine(string.Join(" ", args) + " " + Environment.CurrentDirectory);
        return 0;
    }
}

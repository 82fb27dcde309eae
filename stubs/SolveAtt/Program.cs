// Stand-in for the SolveAtt attendance recalculation program (Task.AppSolveAtt) that Transfer.RunSolveAtt starts.
using System;
using System.IO;

namespace Stubs.SolveAtt
{
    /// <summary>
    /// Records what it was asked to solve: appends one line with its arguments (tab-separated) to
    /// "solved.txt" beside the program, and exits with 0.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "solved.txt");
            File.AppendAllText(log, string.Join("\t", args) + Environment.NewLine);
            return 0;
        }
    }
}

// Stand-in for the Android launcher: starts the app with the settings given as key=value arguments, then runs
// one command a line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;

static class Program
{
    static void Main(string[] args)
    {
        var settings = new Dictionary<string, string>();
        foreach (var arg in args)
        {
            int eq = arg.IndexOf('=');
            if (eq > 0) settings[arg.Substring(0, eq)] = arg.Substring(eq + 1);
        }
        Host.Launch(Assembly.Load("TalraFen"), settings);
        Console.WriteLine(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Host.Execute(line));
        // The app's own threads don't keep the device running.
        Environment.Exit(0);
    }
}

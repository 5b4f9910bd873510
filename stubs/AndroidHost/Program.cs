// Stands in for Android (Mono.Android): the phone's start of the app, then the user's typed commands.
using System;
using System.IO;
using System.Reflection;

namespace AndroidHost
{
    public static class Program
    {
        /// <summary>
        /// AndroidHost [SCRIPT]: starts the app's MainLauncher activity, then runs one command a line
        /// from SCRIPT or stdin and prints the screen after each. The app's data folder is
        /// $LORVITIX_HOME (default: home/ beside this program).
        /// </summary>
        public static int Main(string[] args)
        {
            Host.PrepareHome(Environment.GetEnvironmentVariable("LORVITIX_HOME") ?? Path.Combine(AppContext.BaseDirectory, "home"));
            var host = Host.Start(Assembly.Load(new AssemblyName("LorviTix")));
            Console.WriteLine(host.Screen());
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    Console.WriteLine(host.Run(line));
                }
                catch (HostCommandException e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            return 0;
        }
    }
}

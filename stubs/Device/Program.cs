// Stands in for the device (inverter with its controller): the program that runs it, with a console.
using System;
using System.Threading;

namespace Device
{
    public static class Program
    {
        /// <summary>
        /// Runs the device stand-in with the settings from the environment (see DeviceSettings),
        /// then takes console commands, one a line: status, update [VERSION|fail], pin NNNN, pin off,
        /// quit. At the end of input it keeps running until stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            SeldeNex.App.LowLevelExceptionHandler.SetupAction((e, function, class_name, name_space) =>
                Console.Error.WriteLine($"{name_space}.{class_name}.{function}: {e.Message}"));
            var device = new DeviceStandIn(DeviceSettings.FromEnvironment());
            device.Log += line => Console.Error.WriteLine(line);
            device.Start();
            Console.WriteLine($"device {device.Settings.SerialNumber} listening on port {device.Settings.Port}, discovery on 224.5.6.7:{DeviceStandIn.s_int_discovery_port}");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    device.Dispose();
                    return 0;
                }
                string output = device.State.RunCommand(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

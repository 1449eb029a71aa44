// The start of the app here: boots it on the device stand-in and reads commands from standard input.
using System;
using System.IO;
using StandIn;

namespace Device
{
    static class Program
    {
        static int Main(string[] args)
        {
            var dataDir = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "learners-device");
            Console.WriteLine("device data folder: " + Path.GetFullPath(dataDir));
            Console.WriteLine(Phone.Help);
            Console.Write(Phone.Boot(typeof(com.ralrira.calrarex.manager.MainActivity).Assembly, dataDir));
            string line;
            while (!Platform.Ended && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                Console.Write(Phone.Run(line));
            }
            if (Platform.Crash != null) Console.WriteLine("the app crashed: " + Platform.Crash);
            Phone.Shutdown();
            return 0;
        }
    }
}

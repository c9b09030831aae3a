// Stand-in for the intrusion panel device: the console program around StandInPanel.
// Not the real device. Usage: PanelStandIn.exe <port> [keyHex ivHex] [--pin <pin>]
using System;
using System.Collections.Generic;
using System.Threading;

namespace PanelStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var positional = new List<string>();
            var pin = "1234";
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--pin" && i + 1 < args.Length) pin = args[++i];
                else positional.Add(args[i]);
            }
            int port;
            if ((positional.Count != 1 && positional.Count != 3) || !int.TryParse(positional[0], out port))
            {
                Console.Error.WriteLine("usage: PanelStandIn.exe <port> [keyHex ivHex] [--pin <pin>]");
                return 2;
            }

            var panel = new StandInPanel(port, pin, positional.Count == 3 ? positional[1] : null, positional.Count == 3 ? positional[2] : null);
            panel.Start();
            Console.WriteLine(StandInPanel.Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!panel.Execute(line)) return 0;
            }
            // No console input (started in the background): run until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

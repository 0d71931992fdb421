// Stand-in for Windows' command processor (cmd.exe) with the two commands that
// SocketPrinterBuilder hands it: cscript prnport.vbs (adds a Standard TCP/IP port) and
// rundll32 printui.dll,PrintUIEntry (installs a printer on a port). It writes what Windows
// would write under HKLM, through Microsoft.Win32.Registry (Mono keeps it under
// MONO_REGISTRY_PATH). ComSpec points at this program in the README's start and test commands.
namespace SocketPrinterBuilder.Stubs
{
    using System;
    using Microsoft.Win32;

    static class Program
    {
        const string PortsPath = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\";
        const string PrintersPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers\";

        static int Main(string[] args)
        {
            string line = string.Join(" ", args);
            if (args.Length > 2 && args[0] == "/c" && args[1] == "cscript" && args[2] == "prnport.vbs" && Array.IndexOf(args, "-a") > 0)
            {
                using (RegistryKey port = Registry.LocalMachine.CreateSubKey(PortsPath + Option(args, "-r")))
                {
                    port.SetValue("IPAddress", Option(args, "-h"));
                    port.SetValue("HostName", "");
                    port.SetValue("PortNumber", int.Parse(Option(args, "-n")), RegistryValueKind.DWord);
                }
                return 0;
            }
            if (args.Length > 2 && args[0] == "/c" && args[1] == "rundll32" && args[2] == "printui.dll,PrintUIEntry" && Array.IndexOf(args, "/if") > 0)
            {
                string portName = Option(args, "/r");
                using (RegistryKey port = Registry.LocalMachine.OpenSubKey(PortsPath + portName))
                {
                    if (port == null)
                    {
                        Console.Error.WriteLine("The port " + portName + " does not exist: " + line);
                        return 1;
                    }
                }
                using (RegistryKey printer = Registry.LocalMachine.CreateSubKey(PrintersPath + Option(args, "/b")))
                {
                    printer.SetValue("Port", portName);
                    printer.SetValue("Printer Driver", Option(args, "/m"));
                }
                return 0;
            }
            Console.Error.WriteLine("Not a command this stand-in knows: " + line);
            return 1;
        }

        /// <summary>
        /// Returns the argument after Name, or "" when Name is absent or last.
        /// </summary>
        static string Option(string[] args, string Name)
        {
            int n = Array.IndexOf(args, Name);
            return n >= 0 && n + 1 < args.Length ? args[n + 1] : "";
        }
    }
}

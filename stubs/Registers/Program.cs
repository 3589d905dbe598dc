// Stand-in of the outside registers (MF VAT status, MF white list, VIES, the GUS service): the exe.
// Registers.exe [prefix] [registry.json]; defaults from App.config (Prefix, Registry next to the exe). Runs until killed.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace Registers
{
	static class Program
	{
		static void Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Prefix"];
			var registry = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["Registry"]);
			new RegistersServer().Start(prefix, registry);
			Console.WriteLine($"Registers listening on {prefix} with {Path.GetFullPath(registry)}");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

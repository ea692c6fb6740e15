// Stands in for the game's servers: `dotnet run --project stubs/Services -- [PORT] [MASTERPORT]`
// serves the web service (8735 unless given) and the master server (23466 unless given) on
// 127.0.0.1 until stopped; the web service's server data names the master server.
using System;
using System.Threading;

namespace Services
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using MasterServer master = new MasterServer(args.Length > 1 ? int.Parse(args[1]) : 23466);
			WebService service = new WebService(args.Length > 0 ? int.Parse(args[0]) : 8735);
			service.MasterServer = "127.0.0.1:" + master.Port;
			service.Start();
			Console.WriteLine("Web service on " + service.Url + ", master server on " + service.MasterServer);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

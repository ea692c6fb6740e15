// Stands in for the game's servers: `dotnet run --project stubs/Services -- [PORT]` (8735 unless
// given) serves the web service and the master server on 127.0.0.1 until stopped.
using System;
using System.Threading;

namespace Services
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			WebService service = new WebService(args.Length > 0 ? int.Parse(args[0]) : 8735);
			service.Start();
			Console.WriteLine("Web service and master server on " + service.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

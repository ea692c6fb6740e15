// The game's services on 127.0.0.1: the master server (port from the first argument, 23466 by default).
using System;
using System.Threading;

namespace Services
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using MasterServer master = new MasterServer(args.Length > 0 ? int.Parse(args[0]) : 23466);
			Console.WriteLine("master server on 127.0.0.1:" + master.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

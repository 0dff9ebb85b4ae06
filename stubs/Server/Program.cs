using System;
using System.Threading;

/// <summary>
/// Starts the server stand-ins on 127.0.0.1. The game server listens on the port given as the
/// first argument, 9000 by default; this program does not read src/Resources/ServerSettings.txt, so a
/// GameServerPort changed there is passed here too.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
		GameServer.Start(port);
		Console.WriteLine("game server stand-in on 127.0.0.1:" + port);
		HttpServices.Start();
		Thread.Sleep(Timeout.Infinite);
	}
}

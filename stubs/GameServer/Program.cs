// Stand-in for the game's HTTP server (see Server.cs): `GameServer [command args...]` listens on 127.0.0.1 at the
// port of `simServer` in BuildSetting.txt; given a command, it runs it beside the server and stops when it ends,
// else it serves until stopped.
using System;
using System.Diagnostics;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			using (var server = new Server(Server.PortFromBuildSetting()))
			{
				Console.Error.WriteLine("[GameServer] listening on http://127.0.0.1:" + server.port + "/");
				if (args.Length == 0)
				{
					Thread.Sleep(Timeout.Infinite);
					return 0;
				}
				var start = new ProcessStartInfo(args[0]) { UseShellExecute = false };
				for (int i = 1; i < args.Length; i++) start.ArgumentList.Add(args[i]);
				using (Process process = Process.Start(start))
				{
					process.WaitForExit();
					return process.ExitCode;
				}
			}
		}
	}
}

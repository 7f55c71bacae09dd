// The start: `dotnet run --project host [-- SceneName]` loads scene "Start" (or the one named) and runs
// frames driven by the commands typed on standard input; end of input quits.
using System;

namespace DFHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			Shell.Setup();
			Shell.Start(args.Length > 0 ? args[0] : "Start");
			string line;
			while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
				Console.Write(Shell.Run(line));
			Shell.Run("quit");
			return 0;
		}
	}
}

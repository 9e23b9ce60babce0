// The example host: does Unity's part for the game's scripts. It builds the start's scenes in code, runs frames,
// takes typed commands from standard input and prints the screen as text.
using System;
using UnityEngine.StandIn;

namespace Host
{
	public static class Program
	{
		public static int Main (string[] _args)
		{
			string start = _args.Length > 0 ? _args[0] : "house";
			if (!Shell.Starts.ContainsKey (start))
			{
				Console.Error.WriteLine ("usage: host [" + string.Join ("|", Shell.Starts.Keys) + "]");
				return 2;
			}
			Shell shell = new Shell ();
			shell.Start (start);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null)
			{
				try { shell.Command (line); }
				catch (Exception e) { Console.WriteLine ("error: " + e.Message); }
			}
			return 0;
		}
	}
}

// The start: plays the engine's part for the game's code, reading one input event a line from
// standard input. The first argument, when given, is the craft timer setting (1 timed, 0 instant,
// 2 half time).
using System;

public static class Program
{
	public static void Main(string[] _args)
	{
		Host host = new Host((_args.Length > 0) ? int.Parse(_args[0]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.Run(line);
		}
	}
}

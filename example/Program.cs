using System;
using UnityEngine;

// Starts a scene (startGame unless named) and runs the commands read from standard input, one a line.
public static class Program
{
	public static void Main(string[] args)
	{
		Commands.Start(args.Length > 0 ? args[0] : "startGame");
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
		{
			try
			{
				Commands.Run(line);
			}
			catch (Exception e)
			{
				Host.Print($"error {e.Message}");
			}
		}
	}
}

using System;
using UnityEngine;

// Starts the game at its Loading scene, then runs one command a line from standard input.
public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		host.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && host.Command(line))
		{
		}
	}
}

// The start: builds the scene with talkToServer pointed at --server (first page --first), then prints the screen after each typed command.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = "http://127.0.0.1:8080/";
		string first = "index.php";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--server") server = args[i + 1];
			if (args[i] == "--first") first = args[i + 1];
			if (args[i] == "--settle") Engine.settle_seconds = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
		}
		if (!server.EndsWith("/")) server += "/";
		scene.build(server, first);
		Engine.settle();
		Console.Write(Engine.screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Engine.command(line)) break;
			Console.Write(Engine.screen());
		}
		return 0;
	}
}

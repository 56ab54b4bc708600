// The console start: options --language NAME and --screen WxH, then one command a line from standard input.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		SystemLanguage language = SystemLanguage.English;
		int width = 1080, height = 1920;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--language") {
				language = Enum.Parse<SystemLanguage>(args[i + 1]);
			} else if (args[i] == "--screen") {
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		Console.Write(Game.Start(language, width, height));
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Console.Write(Game.Run(line));
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}

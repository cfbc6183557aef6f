/*
 * Plays the game from typed commands, one a line, and prints what the screen shows after each:
 *   new MODE        the menu picks mode 1 (sudden death) or 2 (time attack) and asks for a new game
 *   flick DX DY MS  a touch that moves DX,DY pixels and lifts after MS milliseconds
 *   tap             a touch that begins and ends in place
 *   wait SECONDS    frames pass
 *   back            the Escape key
 * Arguments: the screen's width and height, 480 800 when left out. The scripts' own prints go to
 * standard error.
 */
using System;
using System.Globalization;

public static class Program {
	public static void Main(string[] args) {
		int width = args.Length > 1 ? int.Parse(args[0]) : 480;
		int height = args.Length > 1 ? int.Parse(args[1]) : 800;
		Scene scene = new Scene(width, height);
		scene.Run(0.1f);
		Console.WriteLine(scene.Line());
		for (string line; (line = Console.ReadLine()) != null; ) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			switch (words[0] + "/" + (words.Length - 1)) {
				case "new/1":
					scene.New(int.Parse(words[1]));
					break;
				case "flick/3":
					scene.Flick(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), int.Parse(words[3]));
					break;
				case "tap/0":
					scene.Tap();
					break;
				case "wait/1":
					scene.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "back/0":
					scene.Back();
					break;
				default:
					Console.WriteLine("? new MODE | flick DX DY MS | tap | wait SECONDS | back");
					continue;
			}
			Console.WriteLine(scene.Line());
		}
	}
}

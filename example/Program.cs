// The game's start, doing the engine's part: it loads the PlayerPrefs saved in the working folder,
// loads the Main scene and runs typed commands, one a line. quit, or the end of input, saves the
// PlayerPrefs and ends.
using System;
using UnityEngine;

public static class Program {

	public const string PrefsFile = "PlayerPrefs.txt";

	public static void Main () {
		PlayerPrefs.Load(PrefsFile);
		Commands.Load("Main");
		Console.WriteLine("The Main scene is loaded. " + Commands.Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = Commands.Run(line);
			if (output == null) {
				break;
			}
			if (output.Length > 0) {
				Console.WriteLine(output);
			}
		}
		PlayerPrefs.Save();
		Console.WriteLine("PlayerPrefs saved to " + PrefsFile + ".");
	}

}

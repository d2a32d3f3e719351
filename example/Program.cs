// The start: plays Unity's part and no more. It loads the level select on the stand-in's 800x480 screen, then reads
// typed lines (tap X Y, wait S, pause, resume) and prints the screen after each.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Load("LevelSelect");
Engine.Frame();
Console.Write(Engine.Dump());
for(string line; (line = Console.ReadLine()) != null; ){
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch(words[0]){
			case "tap": Engine.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			default: throw new FormatException();
		}
		Console.Write(Engine.Dump());
	} catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		Console.WriteLine("commands: tap X Y, wait S, pause, resume");
	}
}
Engine.Unload();

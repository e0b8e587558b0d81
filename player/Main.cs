// The start: builds the game scene (or, with "samples", the samples scene) and plays it in real
// time, console keys going to the engine stand-in.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player {
	static void Main(string[] args) {
		if (args.Length > 0 && args[0] == "samples") {
			SamplesScene.Run();
			return;
		}
		Console.WriteLine("Keys: Space starts a round; Left, Up and Right answer the lit button A, B or C;");
		Console.WriteLine("      in the drum period every arrow taps the drum; Ctrl+C quits.");
		GameScene.Build();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (true) {
			while (!Console.IsInputRedirected && Console.KeyAvailable) {
				KeyCode key = Key(Console.ReadKey(true).Key);
				if (key != KeyCode.None) Engine.Press(key);
			}
			Thread.Sleep(15);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float) (now - last));
			last = now;
		}
	}

	static KeyCode Key(ConsoleKey key) {
		switch (key) {
		case ConsoleKey.Spacebar:
			return KeyCode.Space;
		case ConsoleKey.LeftArrow:
			return KeyCode.LeftArrow;
		case ConsoleKey.UpArrow:
			return KeyCode.UpArrow;
		case ConsoleKey.RightArrow:
			return KeyCode.RightArrow;
		case ConsoleKey.DownArrow:
			return KeyCode.DownArrow;
		}
		return KeyCode.None;
	}
}

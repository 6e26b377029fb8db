using System;
using UnityEngine;

// The engine's part of starting the game: load Scene_Menu, then run the frame loop, with the
// lines typed (or piped in) as the touches of the screen.
public static class Program {
	public static void Main() {
		Scene_Menu.Load();
		TouchScreen.Run(Console.In);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds Scene_Menu as example/ does and drives it with the typed commands of the touch screen.
// Every test starts from an empty scene, fresh services and settings, and the game's static
// "first instance" flags and shared state cleared, as a new start of the program would have them.
static class TestScene {
	const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

	public static readonly StringWriter Log = new StringWriter();

	// A new start of the program; the services folder is kept when asked, as another start on the
	// same machine would find it.
	public static void Reset(bool keepServices = false) {
		string folder = Path.Combine(Path.GetTempPath(), "checkers-test-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("CHECKERS_PREFS", folder + "-prefs.txt");
		if (!keepServices) Environment.SetEnvironmentVariable("CHECKERS_SERVICES", folder);
		Environment.SetEnvironmentVariable("CHECKERS_FACEBOOK_USER", null);
		if (Console.Out != Log) Console.SetOut(Log);
		Log.GetStringBuilder().Clear();
		typeof(PlayerPrefs).GetField("keys", Static).SetValue(null, null);
		Engine.Reset();
		foreach (Type t in new[] { typeof(SC_GuiManager), typeof(SC_AudioManager) })
			t.GetField("isInstantiate", Static).SetValue(null, false);
		((Dictionary<string, string>)typeof(SC_MenuLogic).GetField("realMoney_UserDetails", Static).GetValue(null)).Clear();
		SC_CheckerLogic.i = SC_CheckerLogic.j = -1;
		SC_CheckerLogic.isFocus = false;
		typeof(FB).GetField("signedIn", Static).SetValue(null, null);
	}

	public static void Start(bool keepServices = false) {
		Reset(keepServices);
		Scene_Menu.Load();
		Run(1);
	}

	// Runs frames in real time, as the program does beside a second copy, until the condition holds.
	public static bool Live(Func<bool> condition, float seconds) {
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double last = 0;
		while (clock.Elapsed.TotalSeconds < seconds && !condition()) {
			System.Threading.Thread.Sleep(20);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
		}
		return condition();
	}

	// A Facebook user of stubs/Facebook/users.txt signs in and picks the currency.
	public static void FacebookInLobby(string user, bool keepServices = true, string currency = "Virtual") {
		Start(keepServices);
		Environment.SetEnvironmentVariable("CHECKERS_FACEBOOK_USER", user);
		Do("tap Input_Login_Facebook", "wait 3", "tap Input_Currency_Pick_" + currency, "wait 1");
	}

	public static void Run(float seconds) {
		Engine.Run(seconds);
	}

	// Runs frames until the condition holds; false if it did not within the seconds.
	public static bool RunUntil(Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds && !condition(); t += 0.05f) Engine.Frame(0.05f);
		return condition();
	}

	// Each line as typed, then a few frames (or the line's wait).
	public static void Do(params string[] lines) {
		foreach (string line in lines) Run(Math.Max(TouchScreen.Command(line), 0.2f));
	}

	// A component of SC_Managers, where the scene keeps the GUI root and the service kits.
	public static T Manager<T>() {
		return GameObject.Find("SC_Managers").GetComponent<T>();
	}

	public static T Find<T>(string name) {
		return Manager<SC_GuiManager>().unityObjects[name].GetComponent<T>();
	}

	public static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}

	public static string Text(string name) {
		return Find<SpriteText>(name).Text;
	}

	public static User Player { get { return Manager<SC_GuiManager>().currentUser; } }
	public static SC_GameLogic Game { get { return GameObject.Find("SC_GameLogic").GetComponent<SC_GameLogic>(); } }

	public static void GuestInLobby() {
		Start();
		Do("tap Input_Login_Guest", "wait 2", "tap Input_Currency_Pick_Virtual");
	}

	// A bot game with the player to move.
	public static void BotGame() {
		GuestInLobby();
		Do("tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent", "wait 21");
		Assert.True(RunUntil(() => Player.IsMyTurn && Game.gameMode == DefinedVars.GameMode.AI, 10));
	}

	// The player's moves as the rules give them, e.g. "21 -> 32".
	public static List<Move> PlayerMoves() {
		return Game.GetCurrentBoard().GetValidMoves(Board.Side.Player);
	}

	public static void Drag(Move m) {
		Do("drag Checkers_" + m.FromI + m.FromJ + " Collider_" + m.ToI + m.ToJ);
	}

	// Puts pieces on an empty board, shown as the game shows them.
	public static void SetBoard(Dictionary<string, DefinedVars.SpotKind> pieces) {
		SC_GameLogic game = Game;
		game.EmptyBoard();
		for (int i = 0; i < DefinedVars.BoardSize; i++)
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				if ((i + j) % 2 == 0) continue;
				DefinedVars.SpotKind spot;
				bool has = pieces.TryGetValue("" + i + j, out spot);
				if (has) game.gameMatrix[i, j].spot = spot;
				Manager<SC_GuiManager>().unityObjects["Checkers_" + i + j].SetActive(has);
				if (has) Find<PackedSprite>("Checkers_" + i + j + "_Tex").PlayAnim(spot.ToString());
			}
	}
}

using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty scene, fresh saved settings, and the game's managers not yet
// made: their "first instance" flags are static and would outlive a scene in one process.
static class TestScene {
	public static void Reset() {
		Environment.SetEnvironmentVariable("CHECKERS_PREFS", Path.Combine(Path.GetTempPath(), "checkers-test-prefs-" + Guid.NewGuid() + ".txt"));
		typeof(PlayerPrefs).GetField("keys", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Engine.Reset();
		foreach (Type t in new[] { typeof(SC_GuiManager), typeof(SC_AudioManager) })
			t.GetField("isInstantiate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}
}

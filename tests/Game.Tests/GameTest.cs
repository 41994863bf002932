using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new scene: the engine reset, a fresh save file, the example's player rig.
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.GetTempFileName();

	protected GameTest() {
		// Engine and achievement state is static and shared, so it is reset for every test, and
		// the assembly never runs tests in parallel.
		PlayerLoop.Reset();
		Steamworks.SteamUserStats.Reset();
		PlayerPrefs.path = prefsFile;
		// A fixed seed makes any random choice in the scripts repeat on every run.
		UnityEngine.Random.InitState(7);
		PlayerRig.Build();
	}

	public void Dispose() { File.Delete(prefsFile); }

	protected static void Run(float seconds) { PlayerLoop.Run(seconds); }

	// Holds a button for one frame, then lets go.
	protected static void Tap(string button) {
		Input.Press(button);
		PlayerLoop.Frame();
		Input.Release(button);
		PlayerLoop.Frame();
	}

	// Pause clears the view's target: the level's scripts take that without an error.
	protected static void PauseAndBack() {
		PlayerLoop.errors.Clear();
		Tap("Pause");
		Tap("Pause");
		Assert.Empty(PlayerLoop.errors);
	}
}

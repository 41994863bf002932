using System;
using UnityEngine;

// The start: does Unity's part for the school's first room. It builds the player rig and the room
// (three places to search, the door), then plays: the player looks at each place, holds E, and
// watches the door; what the player sees is printed as it changes.
public static class Program {
	static string shown = "";

	public static int Main() {
		PlayerPrefs.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "iwantsomemilk-example.prefs");
		PlayerRig.Build();
		Prop("eraserMove", new Vector3(3, 0, 4));
		var places = new[] { Place("deskEventCollider", "desk", -3), Place("counterEventCollider", "counter", 0), Place("shelfEventCollider", "shelf", 3) };
		Prop("counterDoorOpen", new Vector3(0, 0, 4));
		Prop("bagActiveSound", new Vector3(-3, 0, 4));
		GameObject door = Prop("doorThatOpens", new Vector3(0, 0, -4));
		door.AddComponent<doorOpen>();
		foreach (var p in places) p.AddComponent<searchMilk>().adviceText = PlayerRig.main.adviceText;

		Play(4);
		foreach (var p in places) {
			PlayerRig.StandAndLook(p.transform.position, p.transform.GetChild(0).gameObject);
			Play(0.5f);
			Input.Press("Interact");
			Play(0.2f);
			Input.Release("Interact");
			Play(1);
		}
		float start = door.transform.localPosition.x;
		Play(6);
		float end = door.transform.localPosition.x;
		Console.WriteLine("door: slid from x = " + start.ToString("0.00") + " to x = " + end.ToString("0.00") + (end < start ? " (open)" : " (shut)"));
		return end < start ? 0 : 1;
	}

	static GameObject Place(string zone, string thing, float x) {
		GameObject place = PlayerRig.Box(zone, new Vector3(x, 0, 4), new Vector3(2, 3, 4), true);
		PlayerRig.Box(thing, new Vector3(x, 0.5f, 5.5f), new Vector3(1, 1, 1), false, place);
		return place;
	}

	static GameObject Prop(string name, Vector3 at) {
		var g = new GameObject(name);
		g.transform.position = at;
		g.AddComponent<AudioSource>();
		return g;
	}

	static void Play(float seconds) {
		for (float t = 0; t < seconds; t += 1 / 60f) {
			PlayerLoop.Frame(1 / 60f);
			string now = PlayerRig.Seen();
			if (now == shown) continue;
			shown = now;
			Console.WriteLine("[" + Time.time.ToString("00.00") + "s] " + (now == "" ? "(the room)\n" : now).TrimEnd('\n').Replace("\n", "\n         "));
		}
	}
}

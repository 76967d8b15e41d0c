using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene afresh and drives it as the host does.
public abstract class Frames {
	protected Frames(Action scene) {
		PlayerPrefs.DeleteAll();
		Screen.width = 1280;
		Screen.height = 800;
		Engine.quit = false;
		Engine.Up();
		Engine.scenes.Clear();
		Engine.scenes.Add(scene);
		Engine.Load(0);
		Engine.Frame();
	}

	protected static void Wait(float seconds) {
		for (float t = 0; t < seconds; t += Engine.frameLength) Engine.Frame();
	}
	protected static void Click(float x, float y) {
		Engine.Down(x, y);
		Engine.Frame();
		Engine.Up();
		Engine.Frame();
	}
	protected static void Escape() {
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Engine.Frame();
	}
	protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
	protected static int Drawn(string what) => Engine.drawn.Count(d => d.what == what);
}

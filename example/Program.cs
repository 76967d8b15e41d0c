// The host's part: builds a scene as the Unity editor holds it, runs the stand-in engine's frames, takes typed
// commands and prints the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

const string usage = "commands: click X Y | drag X1 Y1 X2 Y2 S | look PITCH YAW | escape | wait S | screen W H";
// The first argument picks the one scene put at index 0 of Engine.scenes; anything else prints a
// usage line and exits with code 2.
string program = args.FirstOrDefault();
if (program == "tour") {
	string json = File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "Resources", "tour.json"));
	Engine.scenes.Add(() => Scenes.Tour(json));
} else if (program == "viewer") {
	Engine.scenes.Add(Scenes.Viewer);
} else {
	Console.WriteLine("usage: tour [tour.json] | viewer");
	return 2;
}
// One frame after loading runs every Start and then OnGUI, so the first screen printed already
// shows what the scene draws.
Engine.Load(0);
Engine.Frame();
Print();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A word that fails to parse becomes NaN, and then the whole list is emptied, so no guarded
	// case matches: "click 10 x" prints the usage instead of clicking.
	float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
	if (n.Any(float.IsNaN)) n = new float[0];
	switch (w.FirstOrDefault()) {
		// Down and up fall in separate frames, because GUI.Button sees a press only in the frame
		// where the pointer went down.
		case "click" when n.Length == 2:
			Engine.Down(n[0], n[1]);
			Engine.Frame();
			Engine.Up();
			Engine.Frame();
			break;
		case "drag" when n.Length == 5:
			Engine.Down(n[0], n[1]);
			Engine.Frame();
			// One move per frame for S seconds, k being the share of the way done by the end of
			// that frame; with S 0.05 and 0.02 s frames, k runs 0.4, 0.8, then 1 by the Min.
			for (float t = 0; t < n[4]; t += Engine.frameLength) {
				float k = Math.Min(1, (t + Engine.frameLength) / n[4]);
				Engine.Move(n[0] + (n[2] - n[0]) * k, n[1] + (n[3] - n[1]) * k);
				Engine.Frame();
			}
			Engine.Up();
			Engine.Frame();
			break;
		case "look" when n.Length == 2 && Camera.main:
			Camera.main.transform.localEulerAngles = new Vector3(n[0], n[1], 0);
			Engine.Frame();
			break;
		case "escape":
			// The key lasts one frame; the second frame lets a level loaded at the end of the
			// first run its Start and draw.
			Engine.Press(KeyCode.Escape);
			Engine.Frame();
			Engine.Frame();
			break;
		case "wait" when n.Length == 1:
			for (float t = 0; t < n[0]; t += Engine.frameLength) Engine.Frame();
			break;
		case "screen" when n.Length == 2:
			Screen.width = (int)n[0];
			Screen.height = (int)n[1];
			Engine.Frame();
			break;
		default:
			Console.WriteLine(usage);
			continue;
	}
	Print();
}
return 0;

void Print() {
	foreach (var d in Engine.drawn) Console.WriteLine($"{d.kind} {d.what} at {d.rect}");
	foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
		Vector3 e = o.transform.localEulerAngles;
		if (o.GetComponent<Camera>()) Console.WriteLine($"camera {o.name}: pitch {e.x:0.#} yaw {e.y:0.#}");
		Texture tex = o.renderer ? o.renderer.material.mainTexture : null;
		if (tex) Console.WriteLine($"{o.name} shows {tex.name ?? "a picture"} {tex.width}x{tex.height}" + (e.y != 0 ? $" turned {e.y:0.#}" : ""));
		if (o.audio && o.audio.isPlaying) Console.WriteLine($"{o.name} plays {o.audio.clip.name}");
		SpriteRenderer s = o.GetComponent<SpriteRenderer>();
		if (s || o.GetComponent<Collider>()) Console.WriteLine($"{o.name} at {o.transform.position}" + (s ? $" sprite {s.sprite?.name}" : ""));
	}
	if (program == "viewer") Console.WriteLine("ad banner " + (AdsManager.SharedObject().bannerShown ? "shown" : "hidden"));
	Console.WriteLine("--");
}

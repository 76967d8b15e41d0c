// Stand-in for the Unity 4 engine's services and its frame loop, with the hooks that a host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Time {
	public static float deltaTime;
}

public static class Screen {
	public static int width = 1280, height = 800;
	public static int sleepTimeout;
}

public static class SleepTimeout {
	public const int NeverSleep = -1;
}

public static class PlayerPrefs {
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
	public static void SetInt(string key, int value) { ints[key] = value; }
	public static void DeleteAll() { ints.Clear(); }
}

// Pixels, origin bottom-left.
public static class Input {
	public static Vector3 mousePosition;
	internal static Vector3 downAt;
	internal static bool held, down;
	internal static KeyCode key;
	public static bool GetKeyDown(KeyCode k) => key == k;
	public static bool GetMouseButton(int button) => held;
	public static bool GetMouseButtonDown(int button) => down;
}

public static class Debug {
	public static void Log(object message) { Console.Error.WriteLine(message); }
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Application {
	public static int loadedLevel;
	internal static int next = -1;
	// As in Unity, the level loads at the end of the frame.
	public static void LoadLevel(int index) { next = index; }
	public static void Quit() { Engine.quit = true; }
}

public static class Resources {
	// Resources/<path>.<any extension> beside the program: a .png gives a Texture2D, a .wav an AudioClip.
	public static Object Load(string path) {
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
		if (file == null) return null;
		byte[] data = File.ReadAllBytes(file);
		string name = Path.GetFileNameWithoutExtension(file);
		switch (Path.GetExtension(file)) {
			case ".png":
				Texture2D tex = new Texture2D(0, 0) { name = name };
				tex.LoadImage(data);
				return tex;
			case ".wav":
				return new AudioClip { name = name, length = BitConverter.ToInt32(data, 40) / (float)BitConverter.ToInt32(data, 28) };
		}
		return null;
	}
}

public static class Physics {
	// The nearest active collider that the ray passes through.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
		hit = new RaycastHit();
		Vector3 d = direction.normalized;
		float best = maxDistance;
		foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())) {
			Vector3 to = c.transform.position - origin;
			float along = Vector3.Dot(to, d), off = Vector3.Dot(to, to) - along * along;
			if (along < 0 || off > c.radius * c.radius) continue;
			float dist = along - (float)Math.Sqrt(c.radius * c.radius - off);
			if (dist > best) continue;
			best = dist;
			hit.collider = c;
			hit.transform = c.transform;
		}
		return hit.collider != null;
	}
	public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.MaxValue);
}

// Each call adds what it draws to Engine.drawn, its rect mapped through GUI.matrix to screen pixels.
public static class GUI {
	public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

	static Rect Draw(string kind, string what, Rect r) {
		Vector3 s = matrix.scale;
		Rect m = new Rect(r.x * s.x, r.y * s.y, r.width * s.x, r.height * s.y);
		Engine.drawn.Add((kind, what, m));
		return m;
	}
	// True in the frame the pointer went down inside it; screen y counts from the top here.
	public static bool Button(Rect r, string text, GUIStyle style) {
		Rect m = Draw("Button", style.name, r);
		float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
		return Input.down && x >= m.x && x < m.x + m.width && y >= m.y && y < m.y + m.height;
	}
	public static void DrawTexture(Rect r, Texture texture) { Draw("Texture", texture.name, r); }
	public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", text, r); }
}

// The host's part: scenes, frames, and the user's input.
public static class Engine {
	public static readonly List<Action> scenes = new List<Action>();
	public static readonly List<GameObject> objects = new List<GameObject>();
	public static readonly List<(string kind, string what, Rect rect)> drawn = new List<(string, string, Rect)>();
	public static float frameLength = 0.02f;
	public static bool quit;
	static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
	static float time;

	// Drops every object and coroutine, then runs the scene.
	public static void Load(int level) {
		objects.Clear();
		routines.Clear();
		Application.loadedLevel = level;
		scenes[level]();
	}

	public static void Frame() {
		Time.deltaTime = frameLength;
		time += frameLength;
		foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
			b.started = true;
			Call(b, "Start");
		}
		foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
		foreach (var r in routines.Where(r => r.at <= time).ToList()) {
			routines.Remove(r);
			Step(r.routine);
		}
		foreach (AudioSource a in objects.SelectMany(o => o.components.OfType<AudioSource>())) a.Advance(frameLength);
		drawn.Clear();
		foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
		Input.down = false;
		Input.key = KeyCode.None;
		if (Application.next >= 0) {
			Load(Application.next);
			Application.next = -1;
		}
	}

	// The pointer at a screen pixel, origin top-left.
	public static void Down(float x, float y) {
		Move(x, y);
		Input.downAt = Input.mousePosition;
		Input.held = Input.down = true;
	}
	public static void Move(float x, float y) { Input.mousePosition = new Vector3(x, Screen.height - y, 0); }
	public static void Up() { Input.held = false; }
	public static void Press(KeyCode key) { Input.key = key; }

	internal static void Step(IEnumerator routine) {
		if (routine.MoveNext()) routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

	// Found by name whether private or not, as Unity finds them.
	static void Call(MonoBehaviour b, string method) {
		b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
}

// The scenes as the Unity editor holds them; what an inspector would set is a blank placeholder named after its field.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Both cameras share one Viewer, one options parent and the same three icons; each icon starts
	/// inactive, so it appears only when a script turns it on.
	/// </summary>
	public static void Tour(string json) {
		GameObject main = new GameObject("Main") { tag = "Main" };
		main.AddComponent<AudioSource>();
		GameObject viewer = new GameObject("Viewer");
		viewer.AddComponent<Renderer>();
		GameObject options = new GameObject("options");
		GameObject[] icons = new[] { "audio", "info", "move" }.Select((name, i) => {
			GameObject icon = new GameObject(name);
			icon.transform.parent = options.transform;
			// Icons sit 0.3 apart beside their parent: audio at x -0.3, info at 0, move at 0.3.
			icon.transform.localPosition = new Vector3(0.3f * i - 0.3f, 0, 0);
			icon.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
			icon.AddComponent<Collider>().radius = 0.1f;
			icon.SetActive(false);
			return icon;
		}).ToArray();
		GameObject sprite = new GameObject("sprite");
		sprite.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "sprite" };
		sprite.SetActive(false);

		// Each camera is tagged MainCamera but starts inactive, so Camera.main is whichever one
		// gets switched on.
		GameObject Cam(string name) {
			GameObject cam = new GameObject(name) { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			findngle tour = Inspect(cam.AddComponent<findngle>());
			tour.Viewer = viewer;
			tour.jason = json;
			tour.options = options;
			tour.sprite = sprite;
			tour.op_icons = icons;
			cam.SetActive(false);
			return cam;
		}
		GameObject cam1 = Cam("Cam1"), cam2 = Cam("Cam2");
		cam1.AddComponent<MouseLook>().MovementJoystick = cam1.AddComponent<CNAbstractController>();
		MainSetup setup = Inspect(new GameObject("Setup").AddComponent<MainSetup>());
		setup.Cam1 = cam1;
		setup.Cam2 = cam2;
	}

	public static void Viewer() {
		GameObject menu = new GameObject("Menu");
		MainUI ui = Inspect(menu.AddComponent<MainUI>());
		// If Resources holds no Audio/music file, Load gives null and the menu has no clip.
		menu.AddComponent<AudioSource>().clip = Resources.Load("Audio/music") as AudioClip;
		GameObject picture = new GameObject("Picture");
		picture.AddComponent<Renderer>();
		ImageControl control = Inspect(picture.AddComponent<ImageControl>());
		control.main_ = ui;
		// Pictures are sorted by path so their order is the same on each run; each becomes a
		// TextAsset named for its file without the extension.
		control.image_ = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Pictures"), "*.png").OrderBy(f => f)
			.Select(f => new TextAsset { name = Path.GetFileNameWithoutExtension(f), bytes = File.ReadAllBytes(f) }).ToArray();
		// One 600x60 caption per picture, named capt_ plus that picture's name.
		control.capt_ = control.image_.Select(t => new Texture2D(600, 60) { name = "capt_" + t.name }).ToArray();
	}

	/// <summary>
	/// Sets each public instance field of the declared type T whose type is exactly GUIStyle,
	/// Texture or Sprite to a placeholder named after the field; a Texture2D field, for one, is
	/// left as it is.
	/// </summary>
	static T Inspect<T>(T component) {
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(component, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(Texture)) f.SetValue(component, new Texture2D(64, 64) { name = f.Name });
			else if (f.FieldType == typeof(Sprite)) f.SetValue(component, new Sprite { name = f.Name });
		}
		return component;
	}
}

// Stand-in for the Unity 4 engine's objects and components: only the members that src/, the scenes and the tests use.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public string name;
	bool destroyed;
	// As in Unity, a destroyed object tests false.
	public static implicit operator bool(Object o) => o != null && !o.destroyed;
	/// <summary>
	/// Marks the object dead at once, where Unity destroys it only at the end of the frame.
	/// </summary>
	public static void Destroy(Object o) { if (o != null) o.destroyed = true; }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;
	internal readonly List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public Renderer renderer => GetComponent<Renderer>();
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public void SetActive(bool value) { activeSelf = value; }
	/// <summary>
	/// An undefined tag just finds nothing here and gives null, where Unity throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public AudioSource audio => gameObject.audio;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition;
	Vector3 angles;

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
	}
	public Vector3 localEulerAngles {
		get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); }
		set { angles = value; }
	}
	public Vector3 eulerAngles { get { return localEulerAngles; } set { angles = value; } }
	public Quaternion rotation => Quaternion.Euler(angles.x, angles.y, angles.z);
	public void Rotate(float x, float y, float z) { angles += new Vector3(x, y, z); }
	public Vector3 TransformDirection(Vector3 v) => rotation * v;
	static float Wrap(float a) => (a % 360 + 360) % 360;
}

public class MonoBehaviour : Component {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class AddComponentMenuAttribute : Attribute {
	public AddComponentMenuAttribute(string menu) { }
}

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new Material();
}

public class Sprite : Object { }

public class SpriteRenderer : Renderer {
	public Sprite sprite;
}

public class Rigidbody : Component {
	public bool freezeRotation;
}

// A sphere of the radius around its object's position.
public class Collider : Component {
	public float radius;
}

public class TextAsset : Object {
	public byte[] bytes;
}

public class GUIStyle {
	public string name;
}

public class Texture : Object {
	public int width, height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
	// Takes the size from the PNG header.
	public bool LoadImage(byte[] data) {
		// No pixels are decoded and the call always returns true, where Unity gives false for data
		// it cannot read.
		width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
		height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
		return true;
	}
}

public class AudioClip : Object {
	public float length;
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool isPlaying;
	float time;
	bool paused;

	// Resumes a paused clip, else starts it from the beginning.
	public void Play() {
		if (!paused) time = 0;
		paused = false;
		isPlaying = clip != null;
	}
	public void Stop() { isPlaying = paused = false; }
	public void Pause() {
		if (isPlaying) paused = true;
		isPlaying = false;
	}
	internal void Advance(float dt) {
		if (isPlaying && (time += dt) >= clip.length) Stop();
	}
}

public class Camera : Component {
	public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

	// A 60-degree vertical field of view, with the screen's aspect.
	public Ray ScreenPointToRay(Vector3 point) {
		float t = (float)Math.Tan(Math.PI / 6);
		Vector3 d = new Vector3((point.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (point.y / Screen.height * 2 - 1) * t, 1);
		return new Ray(transform.position, transform.TransformDirection(d.normalized));
	}
}
}

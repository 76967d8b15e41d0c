// Stand-in for the on-screen joystick asset: while the pointer is held, each axis is its offset from where it went
// down over the radius in pixels, held to -1..1 (vertical: up is positive); 0 when not held.
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
	public float radius = 100;

	public float GetAxis(string axis) {
		if (!Input.GetMouseButton(0)) return 0;
		Vector3 offset = Input.mousePosition - Input.downAt;
		return Mathf.Clamp((axis == "Horizontal" ? offset.x : offset.y) / radius, -1, 1);
	}
}

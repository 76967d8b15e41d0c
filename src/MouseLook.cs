/*
 * Turns the object from the Horizontal and Vertical axes of MovementJoystick while the left mouse
 * button is held. After release it keeps turning with a speed that fades out. Pitch is stored in
 * rotationY and clamped. Yaw is re-read from the current rotation every frame.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{

	bool dragging = false;

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	float rotationX = 0F;
	float rotationY = 0F;

	public CNAbstractController MovementJoystick;

	public float rotationSpeed = 10f;

	private Vector3 speed = new Vector3();
	private Vector3 avgSpeed = new Vector3();
	private Vector3 targetSpeedX = new Vector3();
	public float lerpSpeed = 1f;

	void Update ()
	{

		if (axes == RotationAxes.MouseXAndY && Input.GetMouseButton(0))
		{
			// Yaw builds on the current local rotation and is not clamped. Pitch accumulates in
			// rotationY and stays within minimumY..maximumY.
			rotationX = transform.localEulerAngles.y - MovementJoystick.GetAxis("Horizontal") * sensitivityX;
			rotationY += MovementJoystick.GetAxis("Vertical") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			transform.localEulerAngles = new Vector3 (rotationY, rotationX, 0);
		}
		else
		{
			// This branch uses speed from the previous frame. speed.x holds the negated Horizontal
			// axis, so coasting turns the same way as dragging did.
			rotationX = transform.localEulerAngles.y + speed.x * rotationSpeed * sensitivityX;
			rotationY += speed.y * rotationSpeed * sensitivityY;

			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

			transform.localEulerAngles = new Vector3(rotationY, rotationX, 0);
		}

		if(Input.GetMouseButtonDown(0)){

			dragging = true;
		}


		if(Input.GetMouseButton(0) && dragging){
			speed = new Vector3(-MovementJoystick.GetAxis("Horizontal"),MovementJoystick.GetAxis("Vertical"),0);
			avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime * 5);
		}

		else{

			if(dragging){
				// Only on the first frame after release does the smoothed drag speed become the
				// coasting speed. After that it moves toward zero by deltaTime*lerpSpeed each
				// frame, about 1.7% per frame at 60 fps with lerpSpeed 1.
				speed = avgSpeed;
			}
			dragging = false;
			float t = Time.deltaTime * lerpSpeed;
			speed = Vector3.Lerp(speed, Vector3.zero, t);
		}

	}

	void Start()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}

using UnityEngine;

/// <summary>
/// Drives the player's bike from the CanvasController's flags: forward accelerates along the
/// heading, back brakes and then reverses, nitro adds to the acceleration, the handbrake brakes
/// hard, and left or right turn the heading while it moves. Speed is in km/h; gear 0 is reverse.
/// </summary>
public class BikeControl : MonoBehaviour {

	public float speed;
	public int currentGear = 1;

	public float acceleration = 8f;
	public float nitroAcceleration = 6f;
	public float brake = 12f;
	public float handBrake = 25f;
	public float rollingDrag = 2f;
	public float maxSpeed = 30f;
	public float maxReverseSpeed = 5f;
	public float turnSpeed = 60f;
	public float gearSpeed = 25f;

	private Rigidbody rb;
	private CanvasController input;

	void Start () {
		rb = GetComponent<Rigidbody> ();
		input = GameObject.Find ("GameManager").GetComponent<GameManager> ().canvasController;
	}

	void Update () {
		float dt = Time.deltaTime;
		// Starts from the rigidbody's own motion, so a respawn or repair that stops it is kept.
		float v = Vector3.Dot (rb.velocity, transform.forward);

		if (input.handBrake) {
			v = Mathf.MoveTowards (v, 0f, handBrake * dt);
		} else if (input.moveForward) {
			v = Mathf.MoveTowards (v, maxSpeed, (acceleration + (input.nitro ? nitroAcceleration : 0f)) * dt);
		} else if (input.moveBack) {
			v = Mathf.MoveTowards (v, -maxReverseSpeed, (v > 0f ? brake : acceleration) * dt);
		} else {
			v = Mathf.MoveTowards (v, 0f, rollingDrag * dt);
		}

		if (input.moveLeft != input.moveRight && v != 0f) {
			float turn = (input.moveRight ? turnSpeed : -turnSpeed) * dt;
			transform.rotation = Quaternion.Euler (0f, turn, 0f) * transform.rotation;
		}

		rb.velocity = transform.forward * v;
		speed = Mathf.Abs (v) * 3.6f;
		currentGear = v < 0f ? 0 : 1 + (int) Mathf.Min (speed / gearSpeed, 4f);
	}
}

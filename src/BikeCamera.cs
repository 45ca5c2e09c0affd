using UnityEngine;

/// <summary>
/// Follows the bike from behind its heading and looks at it, from one of its views: a chase view
/// behind and above, and a close view at the rider.
/// </summary>
public class BikeCamera : MonoBehaviour {

	public Transform target;
	public Vector3[] views = { new Vector3 (0f, 2.5f, -6f), new Vector3 (0f, 1.4f, -1.2f) };

	private int view;

	public void CameraSwitch () {
		view = (view + 1) % views.Length;
	}

	void Update () {
		transform.position = target.TransformPoint (views [view]);
		transform.LookAt (target);
	}
}

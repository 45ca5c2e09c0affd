/*
 * A junction that links up to four VehicleWay entries and, with traffic on, rotates which group
 * may move. Awake sets each assigned way's mode to 1 when its wayNMode is 1 and to 2 otherwise.
 * With traffic on, Update counts TrafficTimer down and steps TrafficNumber through phases.
 * TrafficController then clears stop only on the current phase's ways, and setting the junction's
 * own stop holds every group.
 */
using UnityEngine;

public class VehicleWays : MonoBehaviour 
{
	public bool traffic;
	public Transform[] TrafficWays1,TrafficWays2,TrafficWays3;
	public int traffic1Number, traffic2Number, traffic3Number;
	public float TrafficTime;
	public int ways = 1;
	public Transform way1, way2, way3, way4;
	public enum WayMode
	{
		Side = 1,
		Center = 2
	}
	public int way1Mode = 1;
	public int way2Mode = 1;
	public int way3Mode = 1;
	public int way4Mode = 1;
	[HideInInspector]
	public GameObject aiCar;
	public int TrafficNumber = 1;
	public float TrafficTimer;
	public bool show_distance;
	public bool stop;
	public float size = 1;
	public float stopDistance = 4.0f;

	Transform AIController;
	int Cars,MaxCars;
	bool enabled;
	Transform player;
	bool checkWay;

	void Start ()
	{
		if (!traffic)
			return;
		
		// Primes the timer and applies the stop flags before the first Update.
		TrafficTimer = TrafficTime;
		TrafficController ();
	}

	void Awake ()
	{
		if (way1 && way1Mode == 1)
			way1.GetComponent <VehicleWay>().mode = 1;
		else if (way1)
			way1.GetComponent <VehicleWay>().mode = 2;

		if (way2 && way2Mode == 1)
			way2.GetComponent <VehicleWay>().mode = 1;
		else if (way2)
			way2.GetComponent <VehicleWay>().mode = 2;

		if (way3 && way3Mode == 1)
			way3.GetComponent <VehicleWay>().mode = 1;
		else if (way3)
			way3.GetComponent <VehicleWay>().mode = 2;

		if (way4 && way4Mode == 1)
			way4.GetComponent <VehicleWay>().mode = 1;
		else if (way4)
			way4.GetComponent <VehicleWay>().mode = 2;

		AIController = transform.root;
		// The root must carry an AIContoller.
		MaxCars = AIController.GetComponent <AIContoller>().AIVehicle.maxVehicles;

		if (player == null)
			player = transform.Find ("/Player");
	}
	
	void Update ()
	{
		if (!traffic)
			return;
		
		TrafficTimer = Mathf.MoveTowards (TrafficTimer, 0,Time.deltaTime);
		if (TrafficTimer == 0) {
			TrafficNumber++;
			// Without TrafficWays3 the phases run 1, 2, 1, and with it 1, 2, 3, 1.
			if (TrafficNumber > 2 && TrafficWays3.Length == 0) {
				TrafficNumber = 1;
			} else if (TrafficNumber > 3 && TrafficWays3.Length != 0) {
				TrafficNumber = 1;
			}
			checkWay = true;

			TrafficTimer = TrafficTime;
		}
		// Runs every frame, so toggling the junction's stop takes effect at once.
		TrafficController ();
	}

	void TrafficController () {
		foreach (Transform _t in TrafficWays1) {
			// A way moves only when its group is the current phase and the junction is not
			// stopped.
			_t.GetComponent <VehicleWay>().stop = TrafficNumber == 1 && !stop ? false : true;
		}

		foreach (Transform _t in TrafficWays2) {
			_t.GetComponent <VehicleWay>().stop = TrafficNumber == 2 && !stop ? false : true;
		}

		foreach (Transform _t in TrafficWays3) {
			_t.GetComponent <VehicleWay>().stop = TrafficNumber == 3 && !stop ? false : true;
		}
	}
	
	void OnDrawGizmos ()
	{
		Gizmos.color = Color.yellow;

		Gizmos.DrawCube (transform.position, Vector3.one * size);
	}

	/// <summary>
	/// Draws the stop radius and a marker on each of the first ways assigned way points.
	/// </summary>
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = new Color (0.5f,1.0f,0.5f);
		Gizmos.DrawWireSphere (transform.position, stopDistance);
		Gizmos.color = Color.blue;
		if (way1 && ways > 0)
			Gizmos.DrawSphere (way1.position, 1.0f);
		if (way2 && ways > 1)
			Gizmos.DrawSphere (way2.position, 1.0f);
		if (way3 && ways > 2)
			Gizmos.DrawSphere (way3.position, 1.0f);
		if (way4 && ways > 3)
			Gizmos.DrawSphere (way4.position, 1.0f);
	}
}

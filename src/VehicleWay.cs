/*
 * A waypoint linked through way_next and way_before to other VehicleWay nodes or to a VehicleWays
 * junction. Awake records which side leads to a junction and fills an unset mode from a neighbour.
 * InstantiateCar counts down a cooldown. It then spawns a random AI prefab here when no "Vehicle"
 * collider is within 50 units and the vehicle count allows, and aims the car along the path. stop
 * is set by junction traffic control.
 */
using UnityEngine;

public class VehicleWay : MonoBehaviour 
{
	public Transform way_next,way_before;
	
	[HideInInspector]
	public bool stop;
	[HideInInspector]
	public string current;
	[HideInInspector]
	public int mode;
	float curSpeed = 10;

	float stopDistance = 50;
	[HideInInspector]
	public float Timer;

	void Awake ()
	{
		// Both neighbours must be assigned before Awake.
		if (way_next.GetComponent <VehicleWays>())
			current = "next";
		else
			current = "before";

		// Mode 0 means unset. A plain previous node's non-zero mode wins; otherwise the next
		// node's mode is copied, which may also be 0.
		if (mode == 0) {
			if(!way_before.GetComponent <VehicleWays>() && way_before.GetComponent<VehicleWay>().mode != 0)
				mode = way_before.GetComponent <VehicleWay>().mode;

			else if (!way_next.GetComponent <VehicleWays>() && mode == 0)
				mode = way_next.GetComponent <VehicleWay>().mode;
		}
		AIController = transform.root;
		ACScript = AIController.GetComponent <AIContoller>();
	}
	
	Transform AIController;
	GameObject aiCar;
	public void InstantiateCar ()
	{
		// InstantiateTime starts at 0, so the first call tries to spawn. Counted with
		// Time.deltaTime, the cooldown is in seconds only when this runs once per frame.
		InstantiateTime = Mathf.MoveTowards (InstantiateTime, 0, Time.deltaTime);
		if (InstantiateTime != 0) {
			return;
		}

		// Repeats Awake's lookup, so a mode a neighbour received after this node's Awake is still
		// picked up.
		if (mode == 0) {
			if(!way_before.GetComponent <VehicleWays>() && way_before.GetComponent<VehicleWay>().mode != 0)
				mode = way_before.GetComponent <VehicleWay>().mode;

			else if (!way_next.GetComponent <VehicleWays>()  && mode == 0)
				mode = way_next.GetComponent <VehicleWay>().mode;
		}

		Collider[] hitColliders = Physics.OverlapSphere (transform.position, stopDistance);
		bool carAround = false;
		foreach (Collider col in hitColliders) {
			if (col.CompareTag ("Vehicle")) {
				carAround = true;
			}
		}
		aiCar = ACScript.AIVehicle.AIVehiclePerfabs [Random.Range (0, ACScript.AIVehicle.AIVehiclePerfabs.Length)];
		// With maxVehicles 10, spawning continues only while numVehicles is 8 or less.
		if (aiCar && !carAround && ACScript.numVehicles < ACScript.AIVehicle.maxVehicles - 1) {
			// The car is lifted a third of a unit and starts unrotated until LookAt aims it.
			GameObject go = Instantiate (aiCar, transform.position + Vector3.up / 3, Quaternion.identity);
			go.name =  "AICar";
			// Cars without CarController are configured through AIVehicle with the same steps.
			if (go.GetComponent <CarController>()) {
				CarController carController = go.GetComponent <CarController>();

				// Mode 1 picks 1 or 2 at random. Each branch faces one neighbour, shifts 5 units
				// along local x, and targets a neighbour.
				if (mode == 1) {
					random = Random.Range (1,3);
					if (random == 1) {
						carController.randomStart =  1;
						carController.myStatue = "next";
						go.transform.LookAt (GetComponent <VehicleWay>().way_before);
						carController.currentPoint = transform;
						go.transform.position = go.transform.TransformPoint (5,0,0);
						carController.next_point = GetComponent <VehicleWay>().way_next;
					} else {
						carController.randomStart =  2;
						carController.myStatue = "before";
						go.transform.LookAt (GetComponent <VehicleWay>().way_next);
						carController.currentPoint = transform;
						go.transform.position = go.transform.TransformPoint (5,0,0);
						carController.next_point = GetComponent <VehicleWay>().way_before;
					}
				} else {
					carController.myStatue = "before";
					go.transform.LookAt (GetComponent <VehicleWay>().way_next);
					carController.currentPoint = transform;
					carController.next_point = GetComponent <VehicleWay>().way_next;
				}
			} else {
				AIVehicle aiVehicle = go.GetComponent <AIVehicle>();

				if (mode == 1) {
					random = Random.Range (1,3);
					if (random == 1) {
						aiVehicle.randomStart =  1;
						aiVehicle.myStatue = "next";
						go.transform.LookAt (GetComponent <VehicleWay>().way_before);
						aiVehicle.currentPoint = transform;
						go.transform.position = go.transform.TransformPoint (5,0,0);
						aiVehicle.next_point = GetComponent <VehicleWay>().way_next;
					} else {
						aiVehicle.randomStart =  2;
						aiVehicle.myStatue = "before";
						go.transform.LookAt (GetComponent <VehicleWay>().way_next);
						aiVehicle.currentPoint = transform;
						go.transform.position = go.transform.TransformPoint (5,0,0);
						aiVehicle.next_point = GetComponent <VehicleWay>().way_before;
					}
				} else {
					aiVehicle.myStatue = "before";
					go.transform.LookAt (GetComponent <VehicleWay>().way_next);
					aiVehicle.currentPoint = transform;
					aiVehicle.next_point = GetComponent <VehicleWay>().way_next;
				}
			}
			// The cooldown is reset only after a spawn, so a blocked spawn retries on the next
			// call.
			InstantiateTime =  Random.Range (1.0f, 2.0f);
		}
	}
	
	/// <summary>
	/// Red means stopped or a missing neighbour, green means next to a junction, and yellow means a
	/// plain node.
	/// </summary>
	void OnDrawGizmos ()
	{
		if (stop)
			Gizmos.color = Color.red;
		else if (way_before && way_next) {
			if (way_before.GetComponent <VehicleWays>() || way_next.GetComponent <VehicleWays>())
				Gizmos.color = Color.green;
			else
				Gizmos.color = Color.yellow;
		}	else
			Gizmos.color = Color.red;

		Gizmos.DrawCube (transform.position, Vector3.one / 2);
	}
	int random;
	AIContoller ACScript;
	float InstantiateTime;
}

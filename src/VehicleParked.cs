/*
 * Spawns a parked AI car named "AICarPark" at this spot's position and rotation. The prefab is
 * picked at random from the AIContoller on the hierarchy root. Nothing spawns when a "carcollider"
 * collider lies within stopDistance (50 units) or the picked prefab is missing.
 */
using UnityEngine;

public class VehicleParked : MonoBehaviour 
{
	Transform AIController;
	GameObject aiCar;
	AIContoller ACScript;
	float InstantiateTime;

	float stopDistance = 50;

	void Awake ()
	{
		AIController = transform.root;
		ACScript = AIController.GetComponent <AIContoller>();
	}
	
	int random;
	public void InstantiateCar ()
	{
		InstantiateTime = Mathf.MoveTowards (InstantiateTime, 0, Time.deltaTime);

		Collider[] hitColliders = Physics.OverlapSphere (transform.position, stopDistance);
		bool carAround = false;
		foreach (Collider col in hitColliders) {
			if (col.CompareTag ("carcollider")) {
				carAround = true;
			}
		}
		// Integer Random.Range excludes its upper bound, so the index stays inside the array.
		aiCar = ACScript.AIVehicle.AIVehiclePerfabs [Random.Range (0, ACScript.AIVehicle.AIVehiclePerfabs.Length)];
		if (aiCar && !carAround) {
			GameObject go = Instantiate (aiCar, transform.position, transform.rotation);
			go.name =  "AICarPark";
		}
		InstantiateTime =  Random.Range (1.0f, 2.0f);
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawRay (transform.position,transform.forward);
		Gizmos.DrawSphere (transform.position, 0.5f);
	}
}

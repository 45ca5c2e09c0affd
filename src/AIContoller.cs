using UnityEngine;

/// <summary>
/// Sits at the root of the traffic objects. Each frame it lets every VehicleWay and VehicleParked
/// under it spawn, and keeps numVehicles, the AI cars alive (tagged "Vehicle"), current for their
/// limit.
/// </summary>
public class AIContoller : MonoBehaviour {

	[System.Serializable]
	public class AIVehicleSettings
	{
		public GameObject[] AIVehiclePerfabs;
		public int maxVehicles = 10;
	}
	public AIVehicleSettings AIVehicle;

	public int numVehicles;

	void Update () {
		CountVehicles ();
		foreach (VehicleWay way in GetComponentsInChildren<VehicleWay> ()) {
			way.InstantiateCar ();
			CountVehicles ();
		}
		foreach (VehicleParked parked in GetComponentsInChildren<VehicleParked> ()) {
			parked.InstantiateCar ();
			CountVehicles ();
		}
	}

	void CountVehicles () {
		numVehicles = GameObject.FindGameObjectsWithTag ("Vehicle").Length;
	}
}

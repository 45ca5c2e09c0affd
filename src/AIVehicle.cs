using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An AI car. It drives toward next_point at a steady speed, facing it, and holds while that
/// waypoint is stopped by its junction's lights. A reached waypoint becomes currentPoint and the
/// car goes on to its other neighbour, or at a junction to one of its ways at random other than
/// the one it came from. Without a next_point (a parked car) it stays where it is.
/// </summary>
public class AIVehicle : MonoBehaviour {

	public int randomStart;
	public string myStatue;
	public Transform currentPoint;
	public Transform next_point;
	public float speed = 8f;

	void Update () {
		if (!next_point)
			return;
		VehicleWay way = next_point.GetComponent<VehicleWay> ();
		if (way && way.stop)
			return;

		transform.LookAt (next_point);
		transform.position = Vector3.MoveTowards (transform.position, next_point.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, next_point.position) > 0.01f)
			return;

		Transform reached = next_point;
		VehicleWays junction = reached.GetComponent<VehicleWays> ();
		if (junction) {
			Transform[] all = { junction.way1, junction.way2, junction.way3, junction.way4 };
			List<Transform> ways = new List<Transform> ();
			for (int i = 0; i < junction.ways && i < all.Length; i++)
				if (all [i] && all [i] != currentPoint)
					ways.Add (all [i]);
			next_point = ways.Count > 0 ? ways [Random.Range (0, ways.Count)] : currentPoint;
		} else {
			next_point = way.way_next == currentPoint ? way.way_before : way.way_next;
		}
		currentPoint = reached;
	}
}

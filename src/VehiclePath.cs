/*
 * Treats each child as a numbered waypoint of one path. In the editor, OnDrawGizmos renames
 * children "1", "2", … in order, adds missing VehicleWay components, links neighbours and draws
 * the path. At Start, every node copies the first child's mode.
 */
using UnityEngine;

public class VehiclePath : MonoBehaviour 
{
	int x;
	Transform firstNode;
	public Color pathColor = new Color (1,0.5f,0);
	
	void Start ()
	{
		foreach (Transform _t in transform) {
			if (x == 0) {
				firstNode = _t;
				x ++;
			}
			_t.GetComponent <VehicleWay>().mode = firstNode.GetComponent <VehicleWay>().mode;
		}
	}

	void OnDrawGizmos ()
	{
		int i = 1;
		Gizmos.color = pathColor;

		foreach (Transform _t in transform) 
		{
			if (!_t.GetComponent <VehicleWay>())
				_t.gameObject.AddComponent <VehicleWay>();
			
			if (_t.name != i.ToString())
				_t.name = i.ToString();

			i++;
			// i was already incremented, so for child "3" this finds "4" as next and "2" as
			// before.
			Transform next = transform.FindChild (i.ToString());
			Transform before = transform.FindChild ((i-2).ToString());
			
			if (next)
			{
				Gizmos.DrawLine (_t.position, next.position);
				_t.GetComponent <VehicleWay>().way_next = next;
			}
			if (before) 
			{
				_t.GetComponent <VehicleWay>().way_before = before;
			}
		}
	}
}

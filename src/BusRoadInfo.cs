/*
 * Holds the ordered path points that boarding passengers receive through WalkToTarget.
 */
using UnityEngine;

public class BusRoadInfo : MonoBehaviour {
	public Transform[] list;
	void Start () {
		
	}
	

}

/*
 * Steers this rigidbody along a chain of RoadPoint objects: each frame it turns about the vertical
 * axis toward the current point at up to 100 degrees per second. Within 3 units it moves on to
 * point.next. Physics steps drive it forward at speed 10 and press it down.
 */
using UnityEngine;

public class AICar : MonoBehaviour {
	public RoadPoint point;
	private Vector3 oldRotation;
	private Vector3 saveangle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (point == null) {
			return;
		}
		// LookAt only measures the heading to the target; the old rotation is put back before the
		// limited turn.
		oldRotation = transform.eulerAngles;
		transform.LookAt (point.transform);
		saveangle = transform.eulerAngles;
		transform.eulerAngles = oldRotation;
		saveangle.x = 0;
		saveangle.z = 0;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (saveangle), 100 * Time.deltaTime);
		if (Vector3.Distance (transform.position, point.transform.position) < 3) {
			point = point.next;
		}
	}

	void FixedUpdate(){
		GetComponent<Rigidbody> ().velocity = transform.forward * 10;
		GetComponent<Rigidbody> ().AddForce (-transform.up * 10000);
	}
}

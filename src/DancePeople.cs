/*
 * Plays the dance animation from a random start. Once WalkToTarget hands it a path, it turns
 * toward each point in turn and walks across the ground plane. It climbs on the final leg and
 * deactivates itself after the last point.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {

	public string[] danceArray;

	public Transform[] walkPoints;
	public int nowPoint = 0;
	public bool walkToTarget = false;
	void Start () {
		PlayDance ();

	}

	void PlayDance(){
		GetComponent<Animator> ().Play ("dance", -1, Random.Range (0f, 0.9f));
	}

	public void WalkToTarget(Transform[] points){
		walkPoints = points;
		walkToTarget = true;

		GetComponent<Animator>().CrossFade ("IdleWalk", 0.1f);
		// A passenger on the positive local x side of the last point starts from the
		// second-to-last point, so the path needs at least two points. Others are moved to the
		// first point's x and z and dropped onto whatever a downward ray hits.
		if (walkPoints [walkPoints.Length - 1].InverseTransformPoint (transform.position).x > 0) {
			nowPoint = walkPoints.Length - 2;
		} else {
			transform.position = new Vector3 (walkPoints [0].position.x, transform.position.y, walkPoints [0].position.z);
			RaycastHit info;
			if (Physics.Raycast (transform.position,-transform.up, out info)) {
				transform.position = info.point;
			}
		}
	}

	void SetSpeed(){
		GetComponent<Animator> ().speed = 1; 
	}

	void Update () {
		if (walkToTarget) {
			// Forward is set only to read the heading; the old rotation is restored and turned at
			// most 300 degrees per second.
			Quaternion oldrotation = transform.rotation;
			transform.forward = walkPoints [nowPoint].position - transform.position;
			Vector3 saveangle = new Vector3 (0, transform.eulerAngles.y, 0);
			transform.rotation = oldrotation;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (saveangle),300 * Time.deltaTime);
			transform.Translate (0, 0, 1f * Time.deltaTime);
			// On the final leg it also rises 0.5 units per second.
			if (nowPoint == walkPoints.Length - 1) {
				transform.Translate (0, 0.5f * Time.deltaTime, 0);
			}

			// Distance ignores height so the climb doesn't block arrival. Within 0.3 units the
			// next point is taken.
			if(Vector2.Distance (new Vector2(transform.position.x,transform.position.z),new Vector2(walkPoints [nowPoint].position.x,walkPoints [nowPoint].position.z))<0.3f){
				nowPoint++;
				if (nowPoint == walkPoints.Length - 1) {
					GetComponent<Animator>().CrossFade ("UphillWalk", 0.5f);
				}
				// Past the last point the passenger stops and deactivates, which BusParkMission
				// waits for.
				if (nowPoint == walkPoints.Length) {
					walkToTarget = false;
					gameObject.SetActive (false);

				}
			}
		}
	}
}

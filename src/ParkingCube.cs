/*
 * Records the last Player-tagged collider to enter and adds up the seconds it stays. When that
 * collider exits, the time resets to zero.
 */
using UnityEngine;

/// <summary>
/// 停放检测方块：记录压住它的车辆和已压住的时间
/// </summary>
public class ParkingCube : MonoBehaviour {

	public float time;
	public GameObject hitObject;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			hitObject = other.gameObject;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject == hitObject) {
			hitObject = null;
			time = 0;
		}
	}

	void Update () {
		if (hitObject != null) {
			time += Time.deltaTime;
		}
	}
}

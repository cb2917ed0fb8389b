/*
 * Shows the arrow object while a collider tagged Player is inside this trigger, and hides it when
 * that collider leaves.
 */
using UnityEngine;

public class ArrowTriger : MonoBehaviour {

	public GameObject arrow;

	void Start () {
		
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player") {
			arrow.SetActive (false);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			arrow.SetActive (true);
		}
	}
}

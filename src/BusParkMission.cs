/*
 * Runs a boarding sequence. At start it removes 3 or 4 random passengers, so list must hold at
 * least that many. ParkOK takes the parking spot's path, then sends one passenger along it every 2
 * seconds and shrinks this object to nothing. Once no passenger is active, it destroys its parent
 * and posts BusPeopleGoInOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusParkMission : MonoBehaviour {

	public List<DancePeople> list;
	public BusRoadInfo info;
	private int nowindex=0;
	void Start () {
		int total = Random.Range (3,5);
		for (int i = 0; i < total; i++) {
			int index = Random.Range (0,list.Count);
			Destroy (list [index].gameObject);
			list.RemoveAt (index);
		}	
	}


	/// <summary>
	/// Stays false until ParkOK, so Update cannot end the sequence before boarding starts.
	/// </summary>
	private bool detect = false;
	void ParkOK(GameObject obj){
		detect = true;
		info = obj.GetComponent<BusRoadInfo> ();
		list [nowindex].WalkToTarget (info.list);
		UITween.ShowTween ("OpenBusDoor");
		Invoke ("NextPeople", 2f);
		transform.localScale = Vector3.zero;
	}

	void NextPeople(){
		nowindex++;
		if (nowindex < list.Count) {
			list [nowindex].WalkToTarget (info.list);
			Invoke ("NextPeople", 2f);
		}
	}

	void Update () {
		if (!detect) {
			return;
		}
		// Passengers deactivate themselves at the last path point, so finishing waits for all of
		// them.
		for (int i = 0; i < list.Count; i++) {
			if (list [i].gameObject.activeSelf) {
				return;
			}
		}
		Destroy (transform.parent.gameObject);
		UITween.HideTween ("OpenBusDoor2");
		NotificationCenter.DefaultCenter.PostNotification (this, "BusPeopleGoInOver");
	}
}

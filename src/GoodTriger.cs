/*
 * Tracks the goods on a truck bed. Awake records each good's local position, and Show puts every
 * good back there with zero velocity, sets the count to the number of goods and posts GoodChange.
 * FenLi hides them all and zeroes the count. Until Dao runs, each listed good that leaves the bed
 * trigger lowers the count by one and posts GoodChange again.
 */
using UnityEngine;

/// <summary>
/// 车厢货物检测：货物离开车厢的触发区即为丢失；数量变化时发布GoodChange
/// </summary>
public class GoodTriger : MonoBehaviour {

	public Transform[] goods;
	public int totleGoods;
	private Vector3[] places;
	private bool unloaded = false;

	void Awake () {
		places = new Vector3[goods.Length];
		for (int i = 0; i < goods.Length; i++) {
			places [i] = goods [i].localPosition;
		}
	}

	/// <summary>
	/// 装货完成：货物摆上车厢
	/// </summary>
	public void Show(){
		for (int i = 0; i < goods.Length; i++) {
			goods [i].gameObject.SetActive (true);
			goods [i].localPosition = places [i];
			goods [i].GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
		totleGoods = goods.Length;
		NotificationCenter.DefaultCenter.PostNotification (this, "GoodChange");
	}

	/// <summary>
	/// 装货前清空车厢
	/// </summary>
	public void FenLi(){
		foreach (Transform good in goods) {
			good.gameObject.SetActive (false);
		}
		totleGoods = 0;
	}

	/// <summary>
	/// 卸货：货物从车尾倒出，不再算丢失
	/// </summary>
	public void Dao(){
		unloaded = true;
		foreach (Transform good in goods) {
			good.GetComponent<Rigidbody> ().velocity = -transform.forward * 2;
		}
	}

	void OnTriggerExit(Collider other){
		// Only listed goods count, and the count never drops below zero: with 7 goods, the eighth
		// exit does nothing.
		if (!unloaded && totleGoods > 0 && System.Array.IndexOf (goods, other.transform) >= 0) {
			totleGoods--;
			NotificationCenter.DefaultCenter.PostNotification (this, "GoodChange");
		}
	}
}

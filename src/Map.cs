/*
 * ChooseRotateRandom turns the tile so that its +Z entry faces inVec, picks a random exit and
 * rounds the rotated exit into outMapVec. For example, inVec (1,0) gives yaw 90, and exit (1,0)
 * becomes (0,-1).
 */
using UnityEngine;

/// <summary>
/// 道路地块：未转动时道路沿+Z驶入，从exits中的一个方向驶出；easy、medium、hard为所属难度
/// </summary>
public class Map : MonoBehaviour {

	public bool easy;
	public bool medium;
	public bool hard;
	public Vector2[] exits = new Vector2[] { new Vector2 (0, 1) };
	public Vector2 outMapVec;

	/// <summary>
	/// 转动地块使道路沿inVec驶入，随机选一个出口，outMapVec为驶出方向
	/// </summary>
	public void ChooseRotateRandom(Vector2 inVec){
		transform.eulerAngles = new Vector3 (0, Mathf.Atan2 (inVec.x, inVec.y) * Mathf.Rad2Deg, 0);
		Vector2 exit = exits [Random.Range (0, exits.Length)];
		Vector3 outVec = transform.rotation * new Vector3 (exit.x, 0, exit.y);
		outMapVec = new Vector2 (Mathf.Round (outVec.x), Mathf.Round (outVec.z));
	}
}

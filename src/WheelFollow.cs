using UnityEngine;
/// <summary>
/// 车轮组件跟随脚本
/// </summary>
public class WheelFollow : MonoBehaviour {
	public WheelCollider	wheel;
	private Vector3  		pos;
	private Quaternion 		rot;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the simulated wheel pose every frame so the mesh matches the collider.
		wheel.GetWorldPose(out pos, out rot);
		transform.position = pos;
		transform.rotation = rot;
		
	}
}

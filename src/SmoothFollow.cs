/*
 * Each LateUpdate eases this object toward the position and rotation of target's child named
 * viewName, looked up every frame; with no target or no such child it stays put.
 */
using UnityEngine;

/// <summary>
/// 跟随摄像机：平滑移到目标车辆上当前视角（同名子物体）的位置和朝向
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public string viewName;
	public float damping = 5;

	public void ChangeCameraByName(string name){
		viewName = name;
	}

	void LateUpdate () {
		if (target == null) {
			return;
		}
		Transform view = target.FindChild (viewName);
		if (view == null) {
			return;
		}
		// At damping 5 and 60 frames a second, each frame closes a twelfth of the remaining gap,
		// so the motion slows as it nears the view.
		transform.position = Vector3.Lerp (transform.position, view.position, damping * Time.deltaTime);
		transform.rotation = Quaternion.Slerp (transform.rotation, view.rotation, damping * Time.deltaTime);
	}
}

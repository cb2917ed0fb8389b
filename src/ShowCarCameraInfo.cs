/*
 * Each time it is enabled, tweens the main camera to a stored position over half a second;
 * ReadTarget captures that position.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 车库购物车摄像机定位
/// </summary>
public class ShowCarCameraInfo : MonoBehaviour {

	public Vector3  targetPosition;
	// Use this for initialization
	void Start () {	
	}
	void OnEnable () {
        Camera.main.transform.DOMove(targetPosition,0.5f);
	}
	[ContextMenu("ReadTarget")]
	void ReadTargetCamera(){
		targetPosition = Camera.main.transform.position;
	}
}

using UnityEngine;
/// <summary>
/// 界外检测，用来检测汽车是否从视野内离开后停下
/// </summary>
public class OutSideTriger : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// 检测到有物体进入，发送通知
	void OnTriggerEnter(Collider other)
	{
		// Only objects tagged Player trigger the notification.
		if(other.gameObject.tag == "Player")
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
		}
	}
}

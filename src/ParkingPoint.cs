/*
 * While active, checks IsParked every frame. The first success deactivates the point, posts its
 * notification once and sends ParkOK with the player's car to the parent.
 */
using UnityEngine;

/// <summary>
/// 停车点（车站、终点、卸货点）：按有效停放点的规则停好后发布notification，并把车辆交给父物体（车站的ParkOK）
/// </summary>
public class ParkingPoint : ParkingPointBase {

	public string notification = "ParkComplete";

	void Update () {
		if (isActive && IsParked ()) {
			isActive = false;
			NotificationCenter.DefaultCenter.PostNotification (this, notification);
			transform.parent.SendMessage ("ParkOK", CarParkGameRule.instanse.userCar.gameObject);
		}
	}
}

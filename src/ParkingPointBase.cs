using UnityEngine;

/// <summary>
/// 停放点基类：车辆两端各压住一个检测方块
/// </summary>
public class ParkingPointBase : MonoBehaviour {

	public bool isActive = true;
	public ParkingCube cube01;
	public ParkingCube cube02;
	public float stopTime = 1;
	public float offset_x = 1;
	protected Transform mTransform;

	protected void Awake () {
		mTransform = transform;
	}

	protected void Start () {
		cube01 = mTransform.FindChild ("Cube01").GetComponent<ParkingCube> ();
		cube02 = mTransform.FindChild ("Cube02").GetComponent<ParkingCube> ();
	}

	/// <summary>
	/// The vehicle is parked when both cubes have held it longer than stopTime, it is centred
	/// within offset_x and it heads within 20 degrees of this point.
	/// </summary>
	protected bool IsParked () {
		// Both detector cubes must each have been occupied longer than stopTime before the
		// position checks run.
		if (cube01.time > this.stopTime && cube02.time > this.stopTime)
		{
			if (Mathf.Abs(CarParkGameRule.instanse.userCar.transform.InverseTransformPoint(mTransform.position).x) < offset_x)
			{
				// Euler angles wrap at 360, so a difference below 20 or above 340 means the
				// headings are within 20 degrees either way.
				float angle = Mathf.Abs(mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);
				if (angle < 20 || angle > 340)
				{
					return true;
				}
			}
		}
		return false;
	}
}

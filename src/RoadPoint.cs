using UnityEngine;

/// <summary>
/// 路点：AI车辆依次驶向的位置
/// </summary>
public class RoadPoint : MonoBehaviour {
	public RoadPoint next;
}

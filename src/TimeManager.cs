/*
 * Static property that reads and writes Unity's global Time.timeScale.
 */
using UnityEngine;

/// <summary>
/// 时间缩放：0为暂停，0.5为慢动作
/// </summary>
public class TimeManager {
	public static float scale {
		get{ return Time.timeScale; }
		set{ Time.timeScale = value; }
	}
}

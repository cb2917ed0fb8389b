/*
 * Loads the named scene after a DOTween delayed call that waits the given number of seconds.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 场景切换：过渡time秒后进入scene
/// </summary>
public class ChangeScene {
	public static void StartChange(string scene, float time){
		DOVirtual.DelayedCall (time, () => {
			Application.LoadLevel (scene);
		});
	}
}

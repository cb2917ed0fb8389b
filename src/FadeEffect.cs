/*
 * Only a DOTween delayed call runs: with delay 1 and time 0.5, the method is sent to target after
 * 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 黑屏过渡：delay秒后用time秒变黑，调用target上的method，再用time秒变亮
/// </summary>
public class FadeEffect {
	public static void DoFade(float time, GameObject target, string method, float delay){
		DOVirtual.DelayedCall (delay + time, () => {
			target.SendMessage (method);
		});
	}
}

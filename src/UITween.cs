/*
 * Each UITween adds itself to a shared static list in Awake, so one whose object has never been
 * active is not found. The static calls act on every listed instance with a matching tweenName:
 * they scale it toward showScale or zero over duration, or set it to zero at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 界面动画：同名的界面元素一起弹出（ShowTween）、缩回（HideTween）或立即隐藏（SetTweenHide），
/// 暂停（时间缩放为0）时照常播放
/// </summary>
public class UITween : MonoBehaviour {

	public string tweenName;
	public Vector3 showScale = Vector3.one;
	public float duration = 0.3f;
	private static List<UITween> tweens = new List<UITween> ();

	void Awake () {
		tweens.Add (this);
	}

	private static List<UITween> Find(string name){
		// Destroyed components compare equal to null, so they are pruned before names are matched.
		tweens.RemoveAll (t => t == null);
		return tweens.FindAll (t => t.tweenName == name);
	}

	public static void ShowTween(string name){
		foreach (UITween t in Find (name)) {
			t.transform.DOScale (t.showScale, t.duration).SetUpdate (true);
		}
	}

	public static void HideTween(string name){
		foreach (UITween t in Find (name)) {
			t.transform.DOScale (Vector3.zero, t.duration).SetUpdate (true);
		}
	}

	public static void SetTweenHide(string name){
		foreach (UITween t in Find (name)) {
			t.transform.localScale = Vector3.zero;
		}
	}
}

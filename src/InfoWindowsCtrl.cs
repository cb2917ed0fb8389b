/*
 * Keeps one question window. Awake stores it as the static instance and hides it, so AddInfo only
 * works after that Awake has run. AddInfo fills in the text, target and method names, and hides No
 * for ok-only questions. OnYes and OnNo both hide the window before sending their message; an
 * empty noMethod only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 询问窗口：显示问题，点“是”调用目标物体上的yesMethod，点“否”调用noMethod（为空则只关闭）
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour {

	public Text info;
	public GameObject noButton;
	private static InfoWindowsCtrl instance;
	private GameObject target;
	private string yesMethod;
	private string noMethod;

	void Awake () {
		instance = this;
		gameObject.SetActive (false);
	}

	public static void AddInfo(GameObject target, string text, string yesMethod, bool okOnly, string noMethod){
		instance.target = target;
		instance.yesMethod = yesMethod;
		instance.noMethod = noMethod;
		instance.info.text = text;
		instance.noButton.SetActive (!okOnly);
		instance.gameObject.SetActive (true);
	}

	public void OnYes(){
		gameObject.SetActive (false);
		target.SendMessage (yesMethod);
	}

	public void OnNo(){
		gameObject.SetActive (false);
		if (noMethod != "") {
			target.SendMessage (noMethod);
		}
	}
}

/*
 * Shows CarParkGameRule's state. Each frame it writes the remaining time as mm:ss, opens the
 * pause, win and fail panels with named UI tweens, and fills the win panel's bonus texts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CarParkUICtrl : MonoBehaviour {

	/// <summary>
	/// Keeps the fail panel from reopening when several failure paths call OpenFail.
	/// </summary>
	public bool isShowFail=false;
	public CarParkGameRule gameRule;
	public Text gameTimeText;
	public Text goodText;

	public Text infoText;
	public GameObject pause;
	public GameObject win;
	public GameObject fail;

	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;

	public Text starInfo;
	public Text timeInfo;

	public GameObject blackmask;
	void Start () {
		Destroy (blackmask, 0.5f);
	}

	public void OpenPause(){
		pause.SetActive (true);
		UITween.ShowTween ("Pause");
	}

	public void ClosePause(){
		UITween.HideTween ("Pause");
		// The panel is deactivated a second later so the hide tween can play out.
		DOVirtual.DelayedCall (1, () => {
			pause.SetActive(false);
		});
	}

	public void OpenFail(){
		if (!isShowFail) {
			fail.SetActive (true);
			UITween.ShowTween ("Fail");
			isShowFail = true;
		}
	}

	public void OpenWin(){
		win.SetActive (true);
		UITween.ShowTween ("win");
	}

	/// <summary>
	/// 设置胜利界面信息
	/// </summary>
	public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB){
		starBonue.text = string.Empty + starB;
		timeBonus.text = string.Empty + timeB;
		// The total is star coins plus goods coins, the second value passed in.
		totalBonus.text = string.Empty + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;
	}

	void Update () {
		FreashTime ();
	}

	public void ShowInfo(string info){
		infoText.text = info;
		UITween.ShowTween ("ShowInfo");
	}

	public void FreashGoodData(string info){
		goodText.text = info;
	}

	/// <summary>
	/// For example, time 125.7 gives min 2 and second 5, shown as "02:05". Small negative times
	/// truncate to 0 and show "00:00".
	/// </summary>
	private void FreashTime(){
		int min = (int)(gameRule.time / 60f);
		int second = (int)(gameRule.time - min * 60);
		gameTimeText.text = min.ToString ("00") + ":" + second.ToString ("00");
	}
}

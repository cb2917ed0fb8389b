/*
 * Drives a parking level. On start it spawns the level prefab and the chosen vehicle at
 * CarStartPoint, sets the timer and subscribes to notifications posted by other objects. Running
 * out of time, losing every good or a crash leads to the fail panel. Finished boardings count down
 * missions and reveal finalPoint, and MissionComplete leads to the win panel with stars and coins.
 * TimeManager.scale is set to 0 while pause, win or fail panels show, and back to 1 by the buttons
 * that leave them.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.UI;

public class CarParkGameRule : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened rule.
	/// </summary>
	public static CarParkGameRule instanse=null;

	public SmoothFollow followCamera;
	public GameObject player;
	public RCCCarControllerV2 userCar;
	public string[] cameraList;
	public CarParkUICtrl uiCtrl;
	/// <summary>
	/// Index into cameraList of the player's view; it is restored after scripted cameras.
	/// </summary>
	public int nowCameraIndex=0;

	public bool loadExcelData;

	/// <summary>
	/// Set once a failure starts, so the timeout branch runs only once.
	/// </summary>
	public bool isFail;
	/// <summary>
	/// Seconds left, taken from the level's Time in Start, or 1 in editor levels, where it counts
	/// upward. Star thresholds compare against what remains at the win.
	/// </summary>
	public float time=100;
	public float hp=3;
	public int missionCount;

	public GameObject finalPoint;

	public bool EditorLevel;
	public int nowGoods;

	/// <summary>
	/// Read fresh from user data on each access.
	/// </summary>
	public int level{
		get{ 
			return  Main.Sington().GetUserData().nowlevel ;  
		}
	}

	public Button unloadBtn;
	void Awake(){
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		instanse = this;
		// Hidden until a truck parks.
		unloadBtn.gameObject.SetActive (false);

	}
	void Start () 
	{
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);
		NotificationCenter.DefaultCenter.AddObserver (this, "ParkComplete");
		NotificationCenter.DefaultCenter.AddObserver (this, "BusPeopleGoInOver");
		NotificationCenter.DefaultCenter.AddObserver (this, "MissionComplete");
		NotificationCenter.DefaultCenter.AddObserver (this, "OutSide");
		NotificationCenter.DefaultCenter.AddObserver (this, "GoodChange");
		NotificationCenter.DefaultCenter.AddObserver (this, "TransmissionMove");
		NotificationCenter.DefaultCenter.AddObserver (this,"UnloadThings");
		Invoke ("PlayMusic",0.1f);
		// Editor levels keep the scene's own layout, so no level prefab is loaded.
		if (!EditorLevel) {
			Instantiate (Resources.Load ("Level/Level" + Main.Sington ().GetUserData ().nowlevel));
			time = Main.Sington ().GetNowLevelData (level).Time;
		} else {
			time = 1;
		}
		// The CarStartPoint marker must exist in the scene or the spawned prefab. It is destroyed
		// after use.
		GameObject startPoint = GameObject.Find ("CarStartPoint");
		GameObject carobj=(GameObject)Instantiate(Resources.Load("Bus/"+Main.Sington().GetUserData().nowcar), startPoint.transform.position, startPoint.transform.rotation);
		userCar = carobj.GetComponent<RCCCarControllerV2>();
		followCamera.target = carobj.transform;
		Destroy (startPoint);
		// Counted once after the level spawns; each BusPeopleGoInOver lowers it, and reaching 0
		// shows finalPoint.
		missionCount = GameObject.FindGameObjectsWithTag ("MissionPoint").Length;
		if (level == 1) {
			Invoke ("ShowTip1",1f);
		}
	}

	private void ShowTip1(){
		Instantiate (Resources.Load ("Tip1"));
	}

	private void ShowTip2(){
		Instantiate (Resources.Load ("Tip2"));
	}

	private void PlayMusic(){
		MasterAudio.StartPlaylist ("InGame");
	}
	void Update () 
	{
		if (!EditorLevel) {
			// The countdown stops at or just below zero instead of going further negative.
			if (time > 0) {
				time -= Time.deltaTime;
			}
		} else {
			time += Time.deltaTime;
		}
			
		// The info text shows now, and the fail panel follows 1 second later.
		if (time <= 0 && !isFail) {
			isFail = true;
			uiCtrl.ShowInfo ("Time Out!");
			DOVirtual.DelayedCall (1f, ShowFail);
			MasterAudio.PlaySound ("TimeOut");
		}
	}

	void ShowFail(){
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		TimeManager.scale = 0;
		uiCtrl.OpenFail ();
	}

	/// <summary>
	/// Switches to the overview camera and locks control while passengers board; BusPeopleGoInOver
	/// gives control back.
	/// </summary>
	void ParkComplete(NotificationCenter.Notification note){			
		followCamera.ChangeCameraByName ("Camera2");
		userCar.canControl = false;
		// A truck parked at its unload point is offered the unload button.
		if (userCar.GetComponent<TruckAni> () != null) {
			unloadBtn.gameObject.SetActive (true);
		}
	}

	void OutSide(NotificationCenter.Notification note){			
		followCamera.ChangeCameraByName ("Dead");
		userCar.canControl = false;
		// A crash schedules its own message only when no failure is already under way.
		if (!isFail) {
			Invoke ("ShowOutSideOver", 1.5f);
		}
		TimeManager.scale = 0.5f;
		// A high centre of mass lets the vehicle roll over, shown at half-speed time.
		userCar.GetComponent<Rigidbody> ().centerOfMass = new Vector3 (0, 5, 0);
		isFail = true;
	}

	void GoodChange(NotificationCenter.Notification note){
		// The sender must be a GoodTriger, or the cast throws. The label reads remaining/total,
		// e.g. "4/6".
		nowGoods = ((GoodTriger)note.sender).totleGoods;
		uiCtrl.FreashGoodData (((GoodTriger)note.sender).totleGoods + "/" + ((GoodTriger)note.sender).goods.Length);
		ShowGoodLoseOver ();
	}

	void ShowGoodLoseOver(){
		// Losing every good fails the level after a 2 second delay.
		if (nowGoods == 0) {
			isFail = true;
			uiCtrl.ShowInfo ("All the goods lost!");
			DOVirtual.DelayedCall (2f, ShowFail);
			MasterAudio.PlaySound ("TimeOut");
		}
	}

	void ShowOutSideOver(){
		TimeManager.scale = 0.5f;
		uiCtrl.ShowInfo ("Your truck crashed!");
		DOVirtual.DelayedCall (2f, ShowFail);
		MasterAudio.PlaySound ("TimeOut");
	}
	/// <summary>
	/// Each finished boarding returns control and the player's camera, and counts one mission done.
	/// </summary>
	void BusPeopleGoInOver(NotificationCenter.Notification note){
		userCar.canControl = true;
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);
		missionCount--;
		if (missionCount == 0) {
			finalPoint.SetActive (true);
		}
		if (Main.Sington ().GetUserData ().nowlevel == 1) {
			Invoke ("ShowTip2",1f);
		}
	}

	void MissionComplete(NotificationCenter.Notification note){
		TimeManager.scale = 0.5f;
		MasterAudio.StopAllPlaylists ();
		MasterAudio.PlaySound ("LevelComplete");
		DOVirtual.DelayedCall (2f, ShowWinUI);
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so ArrowCube, Arrow and GoodTriger must be active
	/// here.
	/// </summary>
	void TransmissionMove(){
		TransmissionControl.GetInstance ().inMoving = true;
		userCar.canControl = false;
		GameObject.Find ("ArrowCube").SetActive (false);	
		GameObject.Find ("Arrow").SetActive (false);
		GameObject.Find ("GoodTriger").GetComponent<GoodTriger> ().FenLi ();
	}

	private int completeGoods ;
	void UnloadThings(){
		Debug.Log ("UnloadThings");
		// This object observes MissionComplete, so posting it starts the win sequence.
		NotificationCenter.DefaultCenter.PostNotification (this, "MissionComplete");
		userCar.canControl = false;
		completeGoods = GameObject.Find ("GoodTriger").GetComponent<GoodTriger> ().totleGoods ;
		Debug.Log ("completeGoods----" + completeGoods);
	}
	/// <summary>
	/// Each star whose threshold the remaining time beats shows and adds 0.3 s before winOver. For
	/// example, 40 s left against thresholds 30, 50 and 70 gives starGet 1 and delay 1.3.
	/// </summary>
	void ShowWinUI(){
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		TimeManager.scale = 0;
		uiCtrl.OpenWin ();
		UITween.SetTweenHide ("winOver");
		UITween.SetTweenHide ("winOverButton");
		UITween.SetTweenHide ("Star1");
		UITween.SetTweenHide ("Star2");
		UITween.SetTweenHide ("Star3");
		int starGet = 0 ;
		float delay = 1;
		if (time > Main.Sington ().GetNowLevelData (level).g1st) {
			delay += 0.3f;
			UITween.ShowTween ("Star1");
			starGet += 1;
		}
		if (time > Main.Sington ().GetNowLevelData (level).g2st) {
			UITween.ShowTween ("Star2");
			delay += 0.3f;
			starGet += 1;
		}
		if (time > Main.Sington ().GetNowLevelData (level).g3st) {
			UITween.ShowTween ("Star3");
			delay += 0.3f;
			starGet += 1;
		}
		int coinbonus=0;
		int starsbonus=0;
		// Only stars above the stored best pay. A best of 1 and a new 3 give starsbonus 2 and
		// coinbonus 2 × the level's money, and 3 is saved as the new best.
		if (starGet > Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel).nowStars) {
			starsbonus = starGet - Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel).nowStars;
			coinbonus=(starGet-Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington ().GetNowLevelData (level).money;
			Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars=starGet;
		}
		// Unlocks the next level only when level data exists for it.
		if (Main.Sington ().GetNowLevelData (Main.Sington().GetUserData().nowlevel+1) != null) {
			Main.Sington ().GetNowLevelData (Main.Sington().GetUserData().nowlevel+1).isunlcok=true;
		}
		// The goods line shows nowGoods, the last GoodChange value, which the payout below uses.
		uiCtrl.SetWinInfo (coinbonus, nowGoods * 50, "x" + starsbonus + "  x" + Main.Sington().GetNowLevelData(level).money, "x" + nowGoods + "  x50");
		// Each remaining good pays 50, e.g. 4 goods give 200 on top of the star coins.
		Main.Sington ().GetUserData ().money += coinbonus + nowGoods * 50;

		DOVirtual.DelayedCall (delay, () => {
			UITween.ShowTween ("winOver");
		});
		// The rating prompt runs a second after winOver; the continue buttons appear only when its
		// callback runs.
		DOVirtual.DelayedCall (delay + 1, () => {
			//多久后显示
			RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), ()=>{
				UITween.ShowTween ("winOverButton");
			});
		});
	}
	void HitSomeThing(NotificationCenter.Notification note){
		
	}

	/// <summary>
	/// Cycles cameraList and wraps to 0 after the last entry. It is ignored while control is
	/// locked, so scripted cameras are not overridden.
	/// </summary>
	public void CameraNextChange(){
		if (!userCar.canControl) {
			return;
		}
		nowCameraIndex++;
		if (nowCameraIndex == cameraList.Length) {
			nowCameraIndex = 0;
		}
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);
	}

	/// <summary>
	/// Pausing is only offered while the player is driving.
	/// </summary>
	public void ShowPause(){
		if (!userCar.canControl) {
			return;
		}
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		TimeManager.scale = 0;
		uiCtrl.OpenPause ();
	}


	public void HidePause(){
		TimeManager.scale = 1;
		uiCtrl.ClosePause ();
	}

	public void OnMenu(){
		TimeManager.scale = 1;
		Loading.LoadScene ("Cover", "Loading");
	}

	public void OnLevelSelect(){
		TimeManager.scale = 1;
		Loading.LoadScene ("Garage", "Loading");
	}

	public void OnReset(){
		TimeManager.scale = 1;
		Loading.LoadScene (Application.loadedLevelName, "Loading");
	}

	/// <summary>
	/// With no next level it goes to Cover. If the next level belongs to another scene, it goes to
	/// SceneSelect without advancing nowlevel. Otherwise it advances nowlevel and loads Garage.
	/// </summary>
	public void OnNextLevel(){
		TimeManager.scale = 1;
		if (Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1) == null) {
			Loading.LoadScene ("Cover", "Loading");
			return;
		}
		if (Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel+1).belongscene!=Main.Sington ().GetUserData ().nowScene) {
			Loading.LoadScene ("SceneSelect", "Loading");
			return;
		}
		Main.Sington ().GetUserData ().nowlevel++;
		Loading.LoadScene ("Garage", "Loading");
	}

	/// <summary>
	/// The car needs a TruckAni, which ParkComplete checks before showing this button. The button
	/// is disabled after one press.
	/// </summary>
	public void PressUnloadBtn(){
		userCar.GetComponent<TruckAni> ().Open ();
		unloadBtn.interactable = false;
		followCamera.ChangeCameraByName("Camera5");	 
	}

}

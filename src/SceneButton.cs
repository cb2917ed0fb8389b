/*
 * Shows one scene in the selection list and handles selecting or unlocking it. LoadData fills the
 * labels and lock state from the game data entry for a key. Clicking an unlocked scene stores it
 * as the user's current scene and posts FreashSceneChoose, for which each button registers in
 * Awake. Its handler toggles the outline, and the selected button then posts FreashInfo. A locked
 * scene opens a coin prompt whose confirm runs BuyYes, or can be bought through the SDK billing
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

/// <summary>
/// 选择场景面板按钮
/// </summary>
public class SceneButton : SDKComponent {
	
	public Text sceneName;
	public Text needCoin;
	public Text needMoney;
	public Image view;
	public Image lockImage;
    public Image outLine;
    public GameObject buyButton;
    public GameObject buyButton2;

	public GDESceneDataData data;
	void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
	}
	/// <summary>
	/// 外部调用的读取道具数据方法。
	/// </summary>
	/// <param name="key"> 数据Key，于表格数据Key一致  </param>
	public void LoadData(string key){
		// Until this has run, data is null, which FreashSceneChoose guards against.
		GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), key, out data);
		view.sprite = Resources.Load<Sprite>("Icon/"+data.viewImage);
		needCoin.text = "" + data.money;
		needMoney.text = "" + data.usd;
		sceneName.text = data.sceneShowName;
		if(data.isunlcok){
			view.color = Color.white;
			lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
		}else{
			// Locked scenes are greyed to half brightness and show the lock and both buy buttons.
			view.color = new Color(0.5f,0.5f,0.5f,1.0f);
			lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
		}
	}
	/// <summary>
	/// 删除选中框的状态并添加到当前选中的道具
	/// </summary>
	private void FreashSceneChoose(){
        if (data == null)
        {
            return;
        }
		if(Main.Sington().GetUserData().nowScene == data.Key){
			outLine.gameObject.SetActive(true);
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
		}else{
			outLine.gameObject.SetActive(false);
		}
	}
   

	/// <summary>
	/// DG插件的点击事件接口。选择当前按钮对应的场景
	/// </summary>
	public void OnClick(){
		if(data.isunlcok){
			Main.Sington().GetUserData().nowScene = data.Key;
			
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
			
		}else{			
			OnBuy();
		}
	}
	public void OnBuy(){
		// In the shown code, BuyYes and GoShop are reached only through the method names passed as
		// strings in these prompts.
		InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna unlock this MAP?","BuyYes" ,false,"");
	}
	public void OnBuyByRealMoney(){
		Debug.Log(data.paykey);
		SDKManager.Instance().BillItem(this, data.paykey);
	}


	public override void BuySucceeded()
	{
		// Same outcome as BuyYes but without spending coins; LoadData is rerun to hide the lock
		// and buy buttons.
		data.isunlcok = true;
		Main.Sington().GetUserData().nowScene = data.Key;
		LoadData(data.Key);		
		MasterAudio.PlaySound("Buy",1.0f);
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
	}
	void BuyYes(){
		// Coins are taken only when money is at least the price; e.g. 500 coins buys a 500-coin
		// scene and leaves 0.
		if(Main.Sington().GetUserData().money>=data.money){
			Main.Sington().GetUserData().money -= data.money;
			data.isunlcok = true;
			Main.Sington().GetUserData().nowScene = data.Key;
			LoadData(data.Key);
			MasterAudio.PlaySound("Buy",1.0f);
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
		}else{
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop" ,false,"");
		}
	}

	void GoShop(){
		ChangeScene.StartChange("Shop", 2.0f);
	}

}

/*
 * Refreshes the text with the user's money every half second. OnShop starts a change to the Shop
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class Coins : MonoBehaviour {

	public Text text;
	void Start () {
		InvokeRepeating ("FreashCoins", 0.01f, 0.5f);
	}

	private void FreashCoins(){
		text.text = string.Empty + Main.Sington ().GetUserData ().money;
	}
	public void OnShop(){
		ChangeScene.StartChange ("Shop", 2);
	}



}

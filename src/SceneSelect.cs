/*
 * Builds the scene list, shows the selected scene's description and handles back and next
 * navigation.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 场景选择面板
/// </summary>
public class SceneSelect : MonoBehaviour {
	public LevelListMaker sceneCreator;	
	public UnityEngine.UI.Text info;

	// Use this for initialization
	void Start () {
		List<string> keyList = Main.Sington().GetKeysBySchema("SceneData");
		List<GameObject> buttonList = sceneCreator.MakeList(keyList.Count);
		for(int i =0;i<buttonList.Count;i++){
			buttonList[i].GetComponent<SceneButton>().LoadData(keyList[i]);
		}		
		// The observer is added before FreashSceneChoose is posted, so the selected button's
		// FreashInfo reply reaches FreashInfo, which reads the description from the sender's data.
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
	}
	void FreashInfo(NotificationCenter.Notification note)
	{
		info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
	}
	
	public void OnBack(){
		ChangeScene.StartChange("Cover",2.0f);
	}

	public void OnNext(){
		Loading.LoadScene("Garage","Loading");
	}
}

/*
 * LoadScene keeps the target in a static field and opens the loading scene. That scene's Loading
 * component loads the target 0.5 seconds after its Start.
 */
using UnityEngine;

/// <summary>
/// 加载界面：先进入加载场景，再进入目标场景
/// </summary>
public class Loading : MonoBehaviour {

	private static string nextScene;

	public static void LoadScene(string scene, string loadingScene){
		nextScene = scene;
		Application.LoadLevel (loadingScene);
	}

	void Start () {
		Invoke ("LoadNext", 0.5f);
	}

	private void LoadNext(){
		Application.LoadLevel (nextScene);
	}
}

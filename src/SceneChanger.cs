/*
 * Applies the current scene's look from its game data entry. On Awake it swaps the main textures
 * of five materials, sets the directional light's intensity and stores the scene's itemSkin in the
 * static index.
 */
using UnityEngine;
using GameDataEditor;
/// <summary>
/// 场景替换脚本，需要挂载在SceneCtrl物体上
/// </summary>
public class SceneChanger : MonoBehaviour {
	public Material road;
	public Material cliff;
	public Material two;
	public Material ground;
	public Material bottom;
	public static int index = 0;
	public static int loadIndex;
	// Use this for initialization
	void Awake () {
		
		// loadIndex is static, so it is reset here each time this object awakes.
		loadIndex = 0;
		FreashScene();
        GDESceneDataData dataScene;
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), Main.Sington().GetUserData().nowScene, out dataScene);
		
        index = dataScene.itemSkin;
	}
	/// <summary>
	/// 根据DataScene表格的数据进行刷新
	/// </summary>
	public void FreashScene(){
        GDESceneDataData dataScene;
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(),Main.Sington().GetUserData().nowScene, out dataScene);
		
		// Each texture field is a Resources path; the materials themselves are changed, so every
		// renderer using them updates.
		road.SetTexture ("_MainTex", Resources.Load(dataScene.roadTexture) as Texture);
		cliff.SetTexture ("_MainTex", Resources.Load(dataScene.cliffTexture) as Texture);
		two.SetTexture ("_MainTex", Resources.Load(dataScene.twoTexture) as Texture);
		ground.SetTexture ("_MainTex", Resources.Load(dataScene.groundTexture) as Texture);
		bottom.SetTexture ("_MainTex", Resources.Load(dataScene.bottomTexture) as Texture);
		GameObject.Find("Directional light").GetComponent<Light>().intensity = dataScene.light;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game data: the scene, level and user records, loaded once from Resources/GameData. Changes to
/// them (coins, unlocks, stars) hold for the run.
/// </summary>
public class Main {

	[System.Serializable]
	class GameData {
		public GDESceneDataData[] SceneData;
		public GDELevelDataData[] LevelData;
		public GDEUserDataData UserData;
	}

	private static Main instance = null;
	private GDEUserDataData userData;
	private Dictionary<string, object> gameData = new Dictionary<string, object> ();
	private Dictionary<string, List<string>> schemaKeys = new Dictionary<string, List<string>> ();

	public static Main Sington(){
		if (instance == null) {
			instance = new Main ();
		}
		return instance;
	}

	Main(){
		GameData data = JsonUtility.FromJson<GameData> (Resources.Load<TextAsset> ("GameData").text);
		userData = data.UserData;
		schemaKeys ["SceneData"] = new List<string> ();
		foreach (GDESceneDataData scene in data.SceneData) {
			gameData [scene.Key] = scene;
			schemaKeys ["SceneData"].Add (scene.Key);
		}
		schemaKeys ["LevelData"] = new List<string> ();
		foreach (GDELevelDataData level in data.LevelData) {
			gameData [level.Key] = level;
			schemaKeys ["LevelData"].Add (level.Key);
		}
	}

	public GDEUserDataData GetUserData(){
		return userData;
	}

	/// <summary>
	/// The record of level n, keyed "Level" + n; null where there is no such level.
	/// </summary>
	public GDELevelDataData GetNowLevelData(int level){
		object data;
		gameData.TryGetValue ("Level" + level, out data);
		return data as GDELevelDataData;
	}

	public Dictionary<string, object> GetGameDate(){
		return gameData;
	}

	public List<string> GetKeysBySchema(string schema){
		return schemaKeys.ContainsKey (schema) ? new List<string> (schemaKeys [schema]) : new List<string> ();
	}
}

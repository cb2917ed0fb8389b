/// <summary>
/// 场景数据：名称、介绍、图标、解锁价格（金币与现金）、贴图与灯光
/// </summary>
[System.Serializable]
public class GDESceneDataData {
	/// <summary>
	/// Key indexes the record in Main's dictionary. Field names must match the GameData JSON keys
	/// that JsonUtility reads into this class.
	/// </summary>
	public string Key;
	public string sceneShowName;
	public string info;
	public string viewImage;
	public int money;
	public float usd;
	public string paykey;
	public bool isunlcok;
	public int itemSkin;
	public string roadTexture;
	public string cliffTexture;
	public string twoTexture;
	public string groundTexture;
	public string bottomTexture;
	public float light;
}

/// <summary>
/// 关卡数据：限时、三颗星的剩余时间线、已得星数、每颗星的金币、所属场景
/// </summary>
[System.Serializable]
public class GDELevelDataData {
	/// <summary>
	/// Level keys have the form "Level" plus a number, so GetNowLevelData(3) finds the record keyed
	/// "Level3".
	/// </summary>
	public string Key;
	public float Time;
	public float g1st;
	public float g2st;
	public float g3st;
	public int nowStars;
	public int money;
	public bool isunlcok;
	public string belongscene;
}

/// <summary>
/// 玩家数据：金币、当前关卡、当前场景、当前车辆
/// </summary>
[System.Serializable]
public class GDEUserDataData {
	/// <summary>
	/// Program's show command prints this coin count.
	/// </summary>
	public int money;
	public int nowlevel;
	public string nowScene;
	/// <summary>
	/// Garage sets this to "Truck" or "Bus".
	/// </summary>
	public string nowcar;
}

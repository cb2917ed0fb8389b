/// <summary>
/// Serializable list condition with two values: Terrain is 0, Random is 1.
/// </summary>
[System.Serializable]
public enum list_condition_enum {Terrain, Random};

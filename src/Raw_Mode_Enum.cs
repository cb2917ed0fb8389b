/// <summary>
/// Serializable raw mode with two values, Windows as 0 and Mac as 1.
/// </summary>
[System.Serializable]
public enum raw_mode_enum {Windows, Mac};

/// <summary>
/// Serializable mix mode choosing between Group, value 0, and Single, value 1.
/// </summary>
[System.Serializable]
public enum mix_mode_enum {Group, Single};

/// <summary>
/// Serializable select mode with lowercase values free, numbered 0, and select, numbered 1.
/// </summary>
[System.Serializable]
public enum select_mode_enum {free, select};

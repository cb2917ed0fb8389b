/// <summary>
/// Serializable raycast mode choosing Hit, value 0, or Height, value 1.
/// </summary>
[System.Serializable]
public enum raycast_mode_enum {Hit, Height};

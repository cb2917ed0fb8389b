/// <summary>
/// Serializable rotation mode choosing Local, value 0, or World, value 1.
/// </summary>
[System.Serializable]
public enum rotation_mode_enum {Local, World};

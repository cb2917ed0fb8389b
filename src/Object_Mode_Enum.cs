/// <summary>
/// Serializable object mode: SinglePlacement is 0 and LinePlacement is 1 by default numbering.
/// </summary>
[System.Serializable]
public enum object_mode_enum {SinglePlacement, LinePlacement};

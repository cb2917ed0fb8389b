/// <summary>
/// Serializable subfilter mode: strength is 0, smooth is 1 and lerp is 2.
/// </summary>
[System.Serializable]
public enum subfilter_mode_enum {strength, smooth, lerp};

/// <summary>
/// Five serializable subfilter outputs, max, min, average, add and subtract, numbered 0 to 4.
/// </summary>
[System.Serializable]
public enum subfilter_output_enum {max, min, average, add, subtract};

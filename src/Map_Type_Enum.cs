/// <summary>
/// Three serializable map types: Aerial, AerialWithLabels and Road, numbered 0 to 2.
/// </summary>
[System.Serializable]
public enum map_type_enum {Aerial, AerialWithLabels, Road};

/// <summary>
/// Nine serializable resolution modes, numbered from 0 for Automatic to 8 for Colormap.
/// </summary>
[System.Serializable]
public enum resolution_mode_enum {Automatic, Heightmap, Splatmap, Tree, Detailmap, Object, Units, Custom, Colormap};

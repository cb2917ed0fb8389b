/// <summary>
/// Serializable smoothing method: lerp is 0, smoothstep is 1 and clamp is 2.
/// </summary>
[System.Serializable]
public enum smooth_method_enum {lerp, smoothstep, clamp};

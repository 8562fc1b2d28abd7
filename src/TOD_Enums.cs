/// <summary>
/// Defines the type of ambient lighting.
/// </summary>
public enum TOD_AmbientType
{
    /// <summary>
    /// Unity stores enum fields by their integer value, and members count from zero, so reordering
    /// or inserting members changes what saved scenes and assets select.
    /// </summary>
    None,
    Color,
}

/// <summary>
/// Defines the type of cloud quality.
/// </summary>
public enum TOD_CloudQualityType
{
    Fastest,
    Density,
    Bumped,
}

/// <summary>
/// Defines the shape of the worley noise for cloud rendering.
/// </summary>
public enum TOD_CloudType
{
    /// <summary>
    /// Use the cloud's custom worley noise settings.
    /// </summary>
    Custom,
    /// <summary>
    /// Disable cloud rendering.
    /// </summary>
    None,
    /// <summary>
    /// Use worley noise to create a mostly transparent cloudy sky.
    /// </summary>
    Few,
    /// <summary>
    /// Use worley noise to create a partially transparent cloudy sky.
    /// </summary>
    Scattered,
    /// <summary>
    /// Use worley noise to create a half transparent cloudy sky.
    /// </summary>
    Broken,
    /// <summary>
    /// Use worley noise to create an overcast sky.
    /// </summary>
    Overcast,
}

/// <summary>
/// Defines the type of color range.
/// </summary>
public enum TOD_ColorRangeType
{
    /// <summary>
    /// Auto is value 0, the value any unset field of this type holds.
    /// </summary>
    Auto,
    HDR,
    LDR,
}

/// <summary>
/// Defines the type of color space.
/// </summary>
public enum TOD_ColorSpaceType
{
    /// <summary>
    /// Auto is value 0, the default for an unset field.
    /// </summary>
    Auto,
    Linear,
    Gamma,
}

/// <summary>
/// Defines the type of fog handling.
/// </summary>
public enum TOD_FogType
{
    None,
    Color,
    Directional,
}

/// <summary>
/// Defines the type of mesh quality.
/// </summary>
public enum TOD_MeshQualityType
{
    Low,
    Medium,
    High,
}

/// <summary>
/// Defines the type of moon placement.
/// </summary>
public enum TOD_MoonPositionType
{
    OppositeToSun,
    Realistic,
}

/// <summary>
/// Defines the type of reflection capturing.
/// </summary>
public enum TOD_ReflectionType
{
    /// <summary>
    /// None is the only member, so every field of this type holds it.
    /// </summary>
    None,
}

/// <summary>
/// Defines the type of sky quality.
/// </summary>
public enum TOD_SkyQualityType
{
    PerVertex,
    PerPixel,
}

/// <summary>
/// Defines the type of star placement.
/// </summary>
public enum TOD_StarsPositionType
{
    Static,
    Rotating,
}

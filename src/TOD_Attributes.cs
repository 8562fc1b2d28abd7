/*
 * Three inspector property attributes that store float bounds: a minimum, a maximum, or both.
 */
using UnityEngine;

public class TOD_MinAttribute : PropertyAttribute {
    public float min;

    public TOD_MinAttribute (float min) {
        this.min = min;
    }
}

public class TOD_MaxAttribute : PropertyAttribute {
    public float max;

    public TOD_MaxAttribute (float max) {
        this.max = max;
    }
}

public class TOD_RangeAttribute : PropertyAttribute {
    public float min;

    public float max;

    /// <summary>
    /// Both bounds are stored as given; nothing checks that min is not above max.
    /// </summary>
    public TOD_RangeAttribute (float min, float max) {
        this.min = min;
        this.max = max;
    }
}

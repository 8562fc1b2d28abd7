// Stand-in for the time-of-day sky package: an hour of the day that day and night follow, and the
// weather. LoadParameters reads this stand-in's own plain format, one Name=Value a line
// (Hour=20, Weather=Storm).
using System;
using System.Globalization;
using UnityEngine;

public enum TOD_WeatherType { Clear, Storm, Fog }

public class TOD_Weather
{
    public TOD_WeatherType Weather;
}

public class TOD_Components
{
    public TOD_Weather Weather = new TOD_Weather();
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public float Hour = 12f;
    public TOD_Components Components = new TOD_Components();

    // Day runs from 6 to 18.
    public bool IsDay => Hour >= 6f && Hour < 18f;
    public bool IsNight => !IsDay;

    void Awake() => Instance = this;

    public void LoadParameters(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            string[] pair = line.Split('=', 2);
            if (pair.Length < 2) continue;
            string value = pair[1].Trim();
            switch (pair[0].Trim())
            {
                case "Hour": Hour = float.Parse(value, CultureInfo.InvariantCulture); break;
                case "Weather": Components.Weather.Weather = Enum.Parse<TOD_WeatherType>(value); break;
            }
        }
    }
}

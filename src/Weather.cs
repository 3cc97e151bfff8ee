/// <summary>
/// Weather kinds plus a trailing NULL member; Sunny is the zero default.
/// </summary>
public enum Weather
{
    Sunny,
    Cloudy,
    Rainy,
    Snowy,
    Blizzard,
    NULL
}

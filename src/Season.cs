/// <summary>
/// Three seasons; Fall is declared first, so it is the default value.
/// </summary>
public enum Season
{
    Fall,
    Winter,
    Summer
}

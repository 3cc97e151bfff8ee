/// <summary>
/// Temperature states; Clear is declared first, so it is the zero default.
/// </summary>
public enum Temper
{
    Clear,
    Cold,
    Frost,
    Hot,
    Super_hot
}

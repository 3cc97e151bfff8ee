/// <summary>
/// The days of the week, MON first. MON is 0, so callers compare (int)weekDay + 1 with 1-based
/// days.
/// </summary>
public enum Week
{
    MON,
    TUE,
    WED,
    THU,
    FRI,
    SAT,
    SUN
}

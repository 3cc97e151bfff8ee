/// <summary>
/// Three time-of-day slots, followed by a NULL member declared last.
/// </summary>
public enum Day
{
    Morning,
    Afternoon,
    Night,
    NULL
}

/// <summary>
/// Names seven alba entries, numbered from zero in declaration order.
/// </summary>
public enum AlbaName
{
    MoneybegAlba,
    AcademyAlba,
    HopeAlba,
    GambleAlba,
    GroceryAlba,
    ChurchAlba,
    ChurchCleanAlba,
}

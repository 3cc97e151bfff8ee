/// <summary>
/// Seven shop types, numbered from zero in declaration order.
/// </summary>
public enum eSHOP
{
    GeneralStore,
    Convenience,
    Pub,
	GroceryStore,
    RamenShop,
	JunkShop,
    PawnShop
}

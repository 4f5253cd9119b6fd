/// <summary>
/// Card grouping. MakeMessage has its own tables for ThreeCards and FourCards, and sends TwoCards
/// to its default tables.
/// </summary>
public enum ASetOfCard
{
    TwoCards,
    ThreeCards,
    FourCards
}

/// <summary>
/// Marks a card's data. ACardData implements it; ExchangeData takes it and each card set casts it
/// to its own data class.
/// </summary>
public interface ICardData
{
}

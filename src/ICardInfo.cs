/// <summary>
/// Contract for a card: it is set up from an ACardData and reacts to a touch.
/// </summary>
public interface ICardInfo
{
    void Initialize(ACardData cardData);
    void TouchCard();
}

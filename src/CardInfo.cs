/*
 * Defines the card contract and a MonoBehaviour base whose subclasses supply Initialize and
 * TouchCard; SetEventTrigger links Drop events to TouchCard.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Implements of ICardInfo

public interface ICardInfo
{
    ACardData CardData { get; set; }

    CardStatus Status { get; set; }

    void Initialize(ACardData cardData);

    void TouchCard();
}

public abstract class ACardInfo : MonoBehaviour, ICardInfo
{
    public ACardData CardData { get; set; }

    public CardStatus Status { get; set; }

    public bool isDummy = false;

    public virtual void Initialize(ACardData cardData)
    {
    }

    public virtual void TouchCard()
    {
    }

    public void SetEventTrigger()
    {
        // GetComponentInParent also searches this object itself; each call adds another entry.
        EventTrigger et = GetComponentInParent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.Drop;
        entry.callback.AddListener((eventData) => { TouchCard(); });
        et.triggers.Add(entry);
    }
}

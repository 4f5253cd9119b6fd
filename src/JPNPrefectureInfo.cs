/*
 * Sets up a prefecture card face down and hands touches to the nearest CardManager above it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class JPNPrefectureInfo : ACardInfo
{
    public JPNPrefectureInfo() { }

    public override void Initialize(ACardData cardData)
    {
        CardData = cardData;

        Status = CardStatus.facedown;
        // The cast throws InvalidCastException unless the card data is a JPNPrefectureData.
        CardData.JudgeValue = ((JPNPrefectureData)CardData).InfoId;
        CardData.Kind = -1;
        // Searches this object, then its ancestors, and tweens that RectTransform's scale to 1
        // over 1.3 seconds.
        gameObject.GetComponentInParent<RectTransform>()
                                .DOScale(1f, 1.3f).OnComplete(delegate () { });
    }

    public override void TouchCard()
    {
        gameObject.GetComponentInParent<CardManager>().TouchCard(this);
    }
}

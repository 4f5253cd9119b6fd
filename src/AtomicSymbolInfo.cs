/*
 * Element card behaviour: Initialize lays the card face down, makes InfoId its match value and
 * tweens its RectTransform scale to 1 over 1.3 seconds; TouchCard passes the touch to the
 * CardManager above it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AtomicSymbolInfo : ACardInfo
{    

    public AtomicSymbolInfo()
    {
    }

    public override void Initialize(ACardData cardData)
    {
        this.CardData = cardData;
        this.Status = CardStatus.facedown;
        this.CardData.JudgeValue = ((AtomicSymbolData)this.CardData).InfoId;
        this.CardData.Kind= -1;
        this.gameObject.GetComponentInParent<RectTransform>()
            .DOScale(1f, 1.3f)
            .OnComplete(() =>{});

    }

    public override void TouchCard()
    {            
        this.gameObject.GetComponentInParent<CardManager>().TouchCard(this);
    }
}

/*
 * Card component for a kanji card: it sets up its data face down with a short scale tween, and
 * passes touches to the nearest CardManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KanjiInfo : ACardInfo {

    public override void Initialize(ACardData cardData){
        CardData = cardData;
        Status = CardStatus.facedown;
        // JudgeValue copies InfoId, so copies dealt from the same kanji entry get the same value.
        CardData.JudgeValue = ((KanjiData)CardData).InfoId;
        CardData.Kind = -1;        
        base.gameObject.GetComponentInParent<RectTransform>().DOScale(1f, 1.3f)
                                .OnComplete(() =>{
                                    return;
                                });
    }

    public override void TouchCard(){        
        // The CardManager is looked up on this object or any of its ancestors.
        gameObject.GetComponentInParent<CardManager>().TouchCard(this);
     }
}

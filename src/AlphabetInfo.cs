/*
 * Alphabet card: Initialize stores the data face down, matches on InfoId, sets Kind to -1 and
 * scales the card in; touches go to the parent CardManager.
 */
using UnityEngine;
using DG.Tweening;

public class AlphabetInfo : ACardInfo {
    public AlphabetInfo () : base() { }

    public override void Initialize (ACardData cardData) {
        this.CardData = cardData;
        Status = CardStatus.facedown;
        // The cast throws if the data is not AlphabetData.
        CardData.JudgeValue = ((AlphabetData)this.CardData).InfoId;
        CardData.Kind = -1;
        this.gameObject.GetComponentInParent<RectTransform>().DOScale(1.0f, 1.3f).OnComplete(() => { return; }); //はいったときのアニメーション
    }

    public override void TouchCard () {
        this.gameObject.GetComponentInParent<CardManager>().TouchCard(this);
    }
}

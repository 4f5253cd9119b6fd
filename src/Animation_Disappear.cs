/*
 * Makes a face-up card vanish: the card set builds and returns the tween sequence, which is then
 * played, and FinishAnimation clears one opened-card slot and passes the card to CardManager's
 * post-disappear step.
 */
using UnityEngine;
using DG.Tweening;

public class Animation_Disappear : ACardAnimation
{
    public override void StartAnimation(ACardInfo cardInfo, int targetNumber)
    {        
        this.targetNumber = targetNumber;

        // Only a face-up card starts; switching to disappearingAnim makes a repeat call on the
        // same card do nothing.
        if (cardInfo.Status == CardStatus.faceup)
        {
            cardInfo.Status = CardStatus.disappearingAnim;

            cardInfo.gameObject.transform.SetAsLastSibling(); // Seq is not needed here, so execute beforehand.

            Sequence seq = DOTween.Sequence();

            seq = cardManager.cardSet.DoDisappearingAnimation(cardInfo, seq, this);

            seq.Play();
        }
    }

    public override void FinishAnimation(ACardInfo cardInfo)
    {
        CardManager cardManager = GameObject.Find("CanvasBack").GetComponent<CardManager>();       

        // Each finish clears only the first non-null slot from 01 to 04, so with a two-card set
        // the first finish clears slot 01 and the second clears 02; slots 03 and 04 are checked
        // only for larger sets.
        if (CardManager.openedCard_01 != null)
        {
            CardManager.openedCard_01 = null;           

            cardManager.DoPostDisappearProcess(cardInfo);
        }
        else if (CardManager.openedCard_02 != null)
        {
            CardManager.openedCard_02 = null;

            cardManager.DoPostDisappearProcess(cardInfo);          
        }
        else if ((CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards || CurrentSetting.aSetOfCard == ASetOfCard.FourCards) && CardManager.openedCard_03 != null)
        {
            CardManager.openedCard_03 = null;

            cardManager.DoPostDisappearProcess(cardInfo);            
        }
        else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards && CardManager.openedCard_04 != null)
        {
            CardManager.openedCard_04 = null;

            cardManager.DoPostDisappearProcess(cardInfo);
        }
    }
}

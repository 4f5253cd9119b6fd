/*
 * Turns a face-up card face down: a 0.1-second rotation to edge-on, a swap to the back image, a
 * rotation back, then FinishAnimation marks it face down, clears opened-card slots and erases the
 * detail display once no card of the set is still open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Animation_Facedown : ACardAnimation
{    
    public override void StartAnimation(ACardInfo cardInfo, int targetNumber)
    {
        this.targetNumber = targetNumber;

        // Only a face-up card starts; switching to facingdownAnim stops a second call from
        // starting another flip on the same card.
        if (cardInfo.Status == CardStatus.faceup)
        {
            cardInfo.Status = CardStatus.facingdownAnim;

            cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 90, cardInfo.transform.eulerAngles.z), 0.1f)
                .OnComplete(() => { CardFacingDownAnim(cardInfo); });
        }
    }

    private void CardFacingDownAnim(ACardInfo cardInfo)
    {
        // SetCardBack runs only outside debug and fully visible modes, while DoFacingDownAnimation
        // runs in every mode.
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            // Set a loaded image into cardInfo.gameObject.                                                         
            GameObject.Find("CanvasBack").GetComponent<CardManager>().SetCardBack(cardInfo);
        }        

        cardManager.cardSet.DoFacingDownAnimation(cardInfo);

        // 二つ目のanimationはこちらが先にactiveになりBackではなく、catなどの物像が表示されてしまう。
        cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 0, cardInfo.transform.eulerAngles.z), 0.1f)
            .OnComplete(() => { FinishAnimation(cardInfo); });
    }

    public override void FinishAnimation(ACardInfo cardInfo)
    {
        bool isRemovable = false;

        //Set status or null.
        cardInfo.Status = CardStatus.facedown;

        // Slots are cleared one per call: the first non-null of 01 and 02, plus, for three- or
        // four-card sets, the first non-null of 03 and 04; with two cards the first finish clears
        // 01 and the second clears 02.
        if (CardManager.openedCard_01 != null)
        {
            CardManager.openedCard_01 = null;
        }
        else if (CardManager.openedCard_02 != null)
        {
            CardManager.openedCard_02 = null;
        }

        if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards)
        {
            if (CardManager.openedCard_03 != null)
            {
                CardManager.openedCard_03 = null;
            }
        }
        else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards)
        {
            if (CardManager.openedCard_03 != null)
            {
                CardManager.openedCard_03 = null;
            }
            else if (CardManager.openedCard_04 != null)
            {
                CardManager.openedCard_04 = null;
            }
        }


        //Delete details of cardInfo.Addinfo
        switch (CurrentSetting.aSetOfCard)
        {
            // isRemovable becomes true only when every slot used by the current set size is null,
            // which happens once the last card of the set has finished turning down.
            case ASetOfCard.TwoCards:
                if (CardManager.openedCard_01 == null && CardManager.openedCard_02 == null)
                {
                    isRemovable = true;
                }
                break;

            case ASetOfCard.ThreeCards:
                if (CardManager.openedCard_01 == null && CardManager.openedCard_02 == null && CardManager.openedCard_03 == null)
                {
                    isRemovable = true;
                }
                break;

            case ASetOfCard.FourCards:
                if (CardManager.openedCard_01 == null && CardManager.openedCard_02 == null && CardManager.openedCard_03 == null && CardManager.openedCard_04 == null)
                {
                    isRemovable = true;
                }
                break;
        }

        if (isRemovable)
        {            
            cardManager.EraseDetailDisplay();
        }
    }
}

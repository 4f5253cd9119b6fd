/*
 * Turns a card face up in two 0.2-second rotations, with the card set swapping in the face image
 * at the edge-on midpoint, and counts finished flips so the game's click count rises once per full
 * set.
 */
using UnityEngine;
using DG.Tweening;

public class Animation_Faceup : ACardAnimation
{
    /// <summary>
    /// Static, so flips from every Animation_Faceup instance add to one shared count.
    /// </summary>
    static int clickCount;

    bool doPlusClickCount;   

    public override void StartAnimation(ACardInfo cardInfo, int targetNumber)
    {
        this.targetNumber = targetNumber;

        cardInfo.Status = CardStatus.facingupAnim;

        // Stops at 89 rather than 90 degrees on Y before the image swap.
        cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 89, cardInfo.transform.eulerAngles.z), 0.2f)
            .OnComplete(() => { CardFacingupAnim(cardInfo); });
    }

    private void CardFacingupAnim(ACardInfo cardInfo)
    {                      
        cardManager.cardSet.DoFacingupAnimation(cardInfo);

        cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 0, cardInfo.transform.eulerAngles.z), 0.2f)
            .OnComplete(() => { FinishAnimation(cardInfo); });
    }

    public override void FinishAnimation(ACardInfo cardInfo)
    {                
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        cardInfo.Status = CardStatus.facingup;

        clickCount++;

        // The set size is the target count: with three-card sets the third finished flip adds one
        // click and resets clickCount to 0.
        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.TwoCards:
                if (clickCount == 2)
                {
                    doPlusClickCount = true;
                }
                break;

            case ASetOfCard.ThreeCards:
                if (clickCount == 3)
                {
                    doPlusClickCount = true;
                }
                break;

            case ASetOfCard.FourCards:
                if (clickCount == 4)
                {
                    doPlusClickCount = true;
                }
                break;
        }

        if (doPlusClickCount)
        {            
            gm.PlusClickCount(1);
            clickCount = 0;
            doPlusClickCount = false;
        }
    }
}

/*
 * Makes a dummy card appear: it grows from zero scale with a fixed back image, turns edge-on, then
 * FinishAnimation shows its back, rotates it flat, clears CardManager's dummy flag and marks it
 * face down.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Animation_DummyAppear : ACardAnimation
{
    public override void StartAnimation(ACardInfo cardInfo, int targetNumber)
    {
        this.targetNumber = targetNumber;

        cardInfo.Status = CardStatus.appearingAnim;
        // Scale starts at zero and alpha at full, so the 0.3-second DOScale grows a fully opaque
        // card from nothing.
        cardInfo.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        cardInfo.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);

        cardInfo.CardData.FilePath = "Images/cards/x03";

        // Load a new back image.
        cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");

        cardInfo.GetComponent<RectTransform>().DOScale(1, 0.3f)
            .OnComplete(() => { DummyFacingDownAnim(cardInfo); });
    }

    private void DummyFacingDownAnim(ACardInfo cardInfo)
    {
        // The flip is skipped if the card's status changed while the scale tween ran.
        if (cardInfo.Status == CardStatus.appearingAnim)
        {
            cardInfo.Status = CardStatus.facingdownAnim;

            // Rotating to 90 degrees on Y turns the card edge-on, so the image swap in
            // FinishAnimation happens while the card shows no face.
            cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 90, cardInfo.transform.eulerAngles.z), 0.2f)
                .OnComplete(() => { FinishAnimation(cardInfo); });
        }
    }

    public override void FinishAnimation(ACardInfo cardInfo)
    {
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            GameObject.Find("CanvasBack").GetComponent<CardManager>().SetCardBack(cardInfo);
        }

        // Set a loaded image into cardInfo.gameObject.                                                         
        cardManager.cardSet.DoFacingDownAnimation(cardInfo);

        cardInfo.GetComponent<RectTransform>().DORotate(new Vector3(cardInfo.transform.eulerAngles.x, 0, cardInfo.transform.eulerAngles.z), 0.1f);

        // The flags and the facedown status are set as soon as the 0.1-second return rotation
        // starts, not when it ends.
        cardManager.isDummyAnim = false;

        // If the difficulty uses dummies and repositioning, 
        // set the reposition phase ready.
        if (CurrentSetting.difficulty == Difficulty.DumAndRepo)
        {
            cardManager.isReposiPhase = true;
        }

        cardInfo.Status = CardStatus.facedown;
    }
}

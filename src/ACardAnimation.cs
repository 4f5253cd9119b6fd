/*
 * Base for card animation components: subclasses override StartAnimation and FinishAnimation, and
 * Start caches the CardManager found on the CanvasBack object.
 */
using UnityEngine;
using DG.Tweening;

public abstract class ACardAnimation : MonoBehaviour
{
    protected int targetNumber;

    protected CardManager cardManager;   

    public virtual void StartAnimation(ACardInfo cardInfo, int targetNumber)
    {
    }

    public virtual void FinishAnimation(ACardInfo cardInfo)
    {
    }

    void Start()
    {
        cardManager = GameObject.Find("CanvasBack").GetComponent<CardManager>();
    }
}

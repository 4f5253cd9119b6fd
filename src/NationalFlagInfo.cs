/*
 * Holds a card's data and state: Initialize stores the data face down, takes InfoId from it as a
 * NationalFlagData for JudgeValue, sets Kind to -1 and tweens the scale to 1 over 1.3 seconds;
 * touches go to the nearest CardManager up the hierarchy.
 */
using UnityEngine;
using DG.Tweening;

#region カード画像用情報クラス
public class NationalFlagInfo : ACardInfo
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NationalFlagInfo() { }

    /// <summary>
    /// 当カードに持たせる情報を渡す
    /// オーバーライドした理由：さまざまな用途でデフォルトのコンストラクタを使いたいのと、手動でカード情報を作成する時にINSERT文を作っているから
    /// </summary>
    /// <param name="cardData">カード情報</param>
    public override void Initialize(ACardData cardData)
    {
        CardData = cardData;
        Status = CardStatus.facedown;
        CardData.JudgeValue = ((NationalFlagData)CardData).InfoId;   
        CardData.Kind = -1;
        gameObject.GetComponentInParent<RectTransform>().DOScale(1, 1.3f).OnComplete(() => { return; });
    }

    /// <summary>
    /// カードがめくれる時の処理
    /// </summary>
    public override void TouchCard()
    {
        gameObject.GetComponentInParent<CardManager>().TouchCard(this);
    }

}
#endregion

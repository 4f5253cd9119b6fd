/*
 * Binds a trump card's data to its on-screen card and forwards clicks. Initialize makes the card
 * face down: it stores the data, uses the card's Number as its judging value, sets Kind to -1 and
 * shows the shared back sprite. TouchCard hands the card to the CardManager found among its
 * parents.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// トランプのカードのデータと動きを扱います
/// </summary>
public class TrumpCardInfo : ACardInfo
{
    public TrumpCardInfo()
    {
    }

    #region property
    
    /// <summary>
    /// カードの背面ファイルを取得します。
    /// </summary>
    public static string CardBackFilename
    {
        get { return "Images/cards/z01"; }
    }

    #endregion

    #region public method

    /// <summary>
    /// カードの初期化を行います。
    /// 場へのセットやバックへの書き込みなど。
    /// </summary>
    /// <param name="cardData"></param>
    public override void Initialize(ACardData cardData)
    {
        // ステータスを裏向きにする
        CardData = cardData;
        Status = CardStatus.facedown;
        // Rank comparison uses the raw Number, so an ace judges as 1 and a king as 13.
        CardData.JudgeValue = ((TrumpCardData)CardData).Number;
        CardData.Kind = -1;
        // カードを裏向きにする
        this.gameObject.GetComponentInParent<Image>().sprite = Resources.Load<Sprite>(CardBackFilename);

        // scaleを少し変えることで、初期の描画処理を走らせる
        this.gameObject.GetComponentInParent<RectTransform>().DOScale(1f, 1.8f).OnComplete(()=> { });
    }
    
    /// <summary>
    /// カードをクリックしたときの処理
    /// </summary>
    public override void TouchCard()
    {
        // カードマネージャーへイベント発火
        gameObject.GetComponentInParent<CardManager>().TouchCard(this);
    }
    #endregion

}

using UnityEngine;

/// <summary>
/// トランプのデックです。プレイヤー毎に渡す場合はGetRangeなどで切り出します。
/// 
/// スート
/// 0:クラブ
/// 1:ダイヤ
/// 2:ハート
/// 3:スペード
/// 4:JOKER
/// 
/// 数値
/// 14:ジョーカー（48枚セットのみ、キングの後に並ぶ）
/// 1:エース
/// 2-10:数字
/// 11:ジャック
/// 12:クイーン
/// 13:キング
/// 
/// </summary>
public class TrumpCardData : ACardData
{
    public TrumpCardData()
    {
    }

    #region statusBar
    // スート（マーク）
    public int Suit { set; get; }
    // カード番号（1-13）
    public int Number { set; get; }
    #endregion
}

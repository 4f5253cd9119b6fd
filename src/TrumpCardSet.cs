/*
 * Loads trump card rows from the database and turns them into TrumpCardData objects. It then
 * shuffles them in place and assigns them to card GameObjects, choosing a different path for
 * ThreeCards mode with a 48-card set. It also supplies the face-up, face-down and disappearing
 * effects. Callers are expected to run LoadCardData before ShuffleCardData or SetCardData, because
 * both of those read cardDataSet. When the deck is trimmed, jokerCardNumber sets how many rows are
 * dropped from the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System.Data;

/// <summary>
/// カードのデータを扱います。
/// </summary>
public class TrumpCardSet : ACardSet 
{

    /// <summary>
    /// カードのデータセット
    /// </summary>
    TrumpCardData[] cardDataSet;

    /// <summary>
    /// ジョーカーの枚数
    /// </summary>
    int jokerCardNumber = 9;

    /// <summary>
    /// 初期化を行います。
    /// </summary>
    public TrumpCardSet()
    {
        // Rows are sorted by Number ascending, so the rows with the highest Number come last and
        // are the ones trimmed in LoadCardData.
        queryStatement = "SELECT * FROM trump order by Number asc";
        Initialize();
    }

    /// <summary>
    /// DBからカードデータを取得し、カードデータセットにセットします。
    /// </summary>
    public override ICardSet LoadCardData()
    {
        // データベースからカードデータを取得
        DataTable dataTable = sqlDB.ExecuteQuery(queryStatement);

        // セットする枚数に応じて、初期化するセットの枚数を変える
        if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && CurrentSetting.cardSetNumber == 48)
        {
            // The whole table is kept only for ThreeCards mode with a 48-card set; every other
            // mode drops jokerCardNumber rows.
            cardDataSet = new TrumpCardData[dataTable.Rows.Count];
        }
        else
        {
            // With the default of 9 and a 61-row table, the array holds 52 entries. The table must
            // have at least jokerCardNumber rows, or the array size goes negative and the
            // constructor throws.
            cardDataSet = new TrumpCardData[dataTable.Rows.Count - jokerCardNumber];
        }

        // イテレータの初期化
        int iterator = 0;

        // ジョーカーのみ、他モードで頭からカットしない。
        if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && CurrentSetting.cardSetNumber == 48)
        {
            foreach (DataRow dr in dataTable.Rows)
            {
                if (iterator < dataTable.Rows.Count)
                {
                    // Each column is unboxed straight to int or string, so a column stored as any
                    // other type throws InvalidCastException.
                    cardDataSet[iterator] = new TrumpCardData
                    {
                        InfoId = (int)dr["InfoId"],
                        Suit = (int)dr["Suit"],
                        Number = (int)dr["Number"],
                        FilePath = (string)dr["FilePath"]
                    };
                }
                else break;
                iterator++;
            }
        }
        else
        {
            //　Three Cardsモードのときは、ジョーカーカードのみ読み飛ばす
            foreach (DataRow dr in dataTable.Rows)
            {
                // Rows are kept in query order until the shortened array is full, and the
                // remaining rows at the end are skipped.
                if (iterator < dataTable.Rows.Count - jokerCardNumber)
                {
                    cardDataSet[iterator] = new TrumpCardData
                    {
                        InfoId = (int)dr["InfoId"],
                        Suit = (int)dr["Suit"],
                        Number = (int)dr["Number"],
                        FilePath = (string)dr["FilePath"]
                    };
                }
                else break;
                iterator++;
            }
        }
        // Returns itself so that loading and shuffling can be chained.
        return this;
    }

    /// <summary>
    /// 詳細表示を消去します。
    /// </summary>
    /// <param name="go"></param>
    public override void EraseDetailDisplay(GameObject go)
    {
    }

    /// <summary>
    /// カードデータをセットします
    /// </summary>
    /// <param name="Cards"></param>
    public override void SetCardData(GameObject[] Cards)
    {
        // 省く枚数を算出（長さのディスパリティを計算）
        int numberOfElementsToSkip;
        // This estimates how many Numbers to drop from each suit. For example, 52 data entries and
        // 40 card objects give (52 - 40) / 4 = 3.
        numberOfElementsToSkip = (cardDataSet.Length - Cards.Length) / 4;

        if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && CurrentSetting.cardSetNumber != 48)
        {
            // When ThreeCards mode is used without a 48-card set, Cards is assumed to hold three
            // suits. For example, 52 entries and 30 objects give 52 / 4 - 30 / 3 = 13 - 10 = 3
            // Numbers dropped.
            numberOfElementsToSkip = (cardDataSet.Length / 4) - (Cards.Length / 3);
        }

        // イテレータ初期化
        int n = 0;
        // n walks cardDataSet and m walks Cards. m moves forward only when a card is actually
        // assigned, so skipped entries leave no gaps in Cards.
        int m = 0;

        if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && CurrentSetting.cardSetNumber == 48)
        {
            // No Numbers are dropped on this path; only suit 3 is left out. Cards must therefore
            // have room for every entry that has another suit.
            while (n < cardDataSet.Length)
            {
                // ThreeCardsモードの時はスート3のカードを読み飛ばす
                if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && cardDataSet[n].Suit == 3)
                {
                    n++;
                    continue;
                }
                Cards[m].GetComponent<TrumpCardInfo>().Initialize(cardDataSet[n]);

                if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
                {
                    // In debug or fully visible mode, the face sprite is shown right away instead
                    // of the back.
                    Cards[m].GetComponent<TrumpCardInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(Cards[m].GetComponent<TrumpCardInfo>().CardData.FilePath);
                }
                else
                {
                    cardManager.SetCardBack(Cards[m].GetComponent<TrumpCardInfo>());
                }
                m++;
                n++;
            }
        }else
        {
            // 省くテーブルを生成する
            List<int> skipNumberList = GenerateSkipNumber(numberOfElementsToSkip, (cardDataSet.Length / 4));

            // The skip list holds Numbers, not positions, so a Number in it removes that rank from
            // every suit. GenerateSkipNumber receives the count to drop and the per-suit count,
            // cardDataSet.Length / 4.
            while (n < cardDataSet.Length)
            {
                // 省くテーブルに入っていなければカードをセットする
                if (skipNumberList.Contains(cardDataSet[n].Number) == false)
                {
                    // ThreeCardsモードの時は、スート3のカードを読み飛ばす
                    if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards && cardDataSet[n].Suit == 3)
                    {
                        n++;
                        continue;
                    }
                    Cards[m].GetComponent<TrumpCardInfo>().Initialize(cardDataSet[n]);

                    if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
                    {
                        Cards[m].GetComponent<TrumpCardInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(Cards[m].GetComponent<TrumpCardInfo>().CardData.FilePath);
                    }
                    else
                    {
                        cardManager.SetCardBack(Cards[m].GetComponent<TrumpCardInfo>());
                    }
                    m++;
                }
            // n moves forward for every entry, whether or not it was placed.
            n++;
            }
        }
    }

    /// <summary>
    /// カードデータをシャッフルします。
    /// </summary>
    /// <returns></returns>
    public override ICardSet ShuffleCardData()
    {
        // サーチ用の変数を作る
        TrumpCardData tempSaveRef = new TrumpCardData();

        // 1パス目のシャッフル
        System.Random rnd = new System.Random();
        // Each pass goes over every position and swaps it with a random position, which may be the
        // position itself.
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int randomPlace = rnd.Next(cardDataSet.Length);

            // The swap copies field values through the tempSaveRef scratch object instead of
            // swapping array references. Each array slot therefore keeps its own object while its
            // contents change.
            ExchangeData(tempSaveRef, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[randomPlace]);
            ExchangeData(cardDataSet[randomPlace], tempSaveRef);
        }

        // 2パス目のシャッフル
        System.Random rnd2 = new System.Random();
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int randomPlace = rnd2.Next(cardDataSet.Length);

            ExchangeData(tempSaveRef, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[randomPlace]);
            ExchangeData(cardDataSet[randomPlace], tempSaveRef);
        }

        // 3パス目のシャッフル
        System.Random rnd3 = new System.Random();
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int randomPlace = rnd3.Next(cardDataSet.Length);

            ExchangeData(tempSaveRef, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[randomPlace]);
            ExchangeData(cardDataSet[randomPlace], tempSaveRef);
        }
        return this;
    }

    /// <summary>
    /// カードデータを交換します
    /// </summary>
    /// <param name="data1"></param>
    /// <param name="data2"></param>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {
        ((TrumpCardData)data1).InfoId = ((TrumpCardData)data2).InfoId;
        ((TrumpCardData)data1).Suit = ((TrumpCardData)data2).Suit;
        ((TrumpCardData)data1).Number = ((TrumpCardData)data2).Number;
        ((TrumpCardData)data1).FilePath = ((TrumpCardData)data2).FilePath;
    }

    /// <summary>
    /// カードを表にします。
    /// デバック・全開くモードのときは、半透明表示にします
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {
        //カードを表にする
        cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(cardInfo.CardData.FilePath);

        //デバッグモード、もしくは全開モードが有効ならカードを半透明で表示する。（裏面は見えない。）
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            // Because the face is already visible in these modes, the half-transparent look is
            // what marks a card as turned up.
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>
    /// カードを裏にします。
    /// デバック・全開くモードのときは、不透明表示にします
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        //デバッグモード、もしくは全開モードが有効ならカードを裏から不透明に1.0fにセットしなおす
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            // Only the opacity changes here, back to full. Outside debug and fully visible mode
            // this method does nothing.
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// カードを消滅させます
    /// </summary>
    /// <param name="cardInfo"></param>
    /// <param name="sequence"></param>
    /// <param name="aCardAnimation"></param>
    /// <returns></returns>
    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    {
        //消すカードの、カードのImageコンポーネントをキャッシュして見やすくする
        Image image = cardInfo.gameObject.GetComponent<Image>();
        // Scales the card up to double size and fades its alpha to 0, both over 0.3 seconds.
        // FinishAnimation runs once the whole sequence completes.
        sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2f, 0.3f))
                .Join(DOTween.ToAlpha(() => image.color, Color => image.color = Color, 0f, 0.3f))
                .OnComplete(() =>
        {
            //アニメーション終了処理
            aCardAnimation.FinishAnimation(cardInfo);
        });
        // The same sequence is returned so the caller can append to it or play it.
        return sequence;
    }

    /// <summary>
    /// ジョーカーカードの枚数を返します
    /// ババ抜きに使用します
    /// </summary>
    /// <returns></returns>
    public int GetJokerCardNumber()
    {
        // This value is read by LoadCardData, so setting it affects only later loads.
        return jokerCardNumber;
    }

    /// <summary>
    /// ジョーカーカードの枚数をセットします
    /// ババ抜きに使用します
    /// </summary>
    /// <param name="value"></param>
    public void SetJokerCardNumber(int value)
    {
        jokerCardNumber = value;
    }
}

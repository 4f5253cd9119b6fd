/*
 * Supplies kanji cards for the matching game. The constructor picks a SQL query from the grade
 * setting, and LoadCardData turns the result rows into cardDataSet. SetCardData then builds the
 * deal: it copies the chosen entries into one object per card, repeats each entry for every card
 * of a matching group, shuffles the copies and writes text onto the card objects. Entries only
 * move by value through ExchangeData, so no two cards share a KanjiData instance. LoadCardData
 * must run before SetCardData or ShuffleCardData, because both read cardDataSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using DG.Tweening;

/// <summary>
/// Members used here but not declared in this class come from ACardSet. These include sqlDB,
/// queryStatement, maxCardNumber, cardManager, GenerateCardSet and the layout helpers.
/// </summary>
public class KanjiSet : ACardSet
{
    /// <summary>
    /// カードに表示する情報セット
    /// </summary>
    KanjiData[] cardDataSet;

    /// <summary>
    /// コンストラクタ（必ずオーバーライドする）
    /// </summary>
    public KanjiSet()
    {
        // Each grade setting from E1 to E6 maps to a Grade = n filter on the kanji table. EZ reads
        // the separate kanji_c table, and any other value falls back to grades 1 through 6
        // together.
        switch (CurrentSetting.cardContents)
        {
            case CardContents.E1:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 1;";
                    break;
                }
            case CardContents.E2:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 2;";
                    break;
                }
            case CardContents.E3:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 3;";
                    break;
                }
            case CardContents.E4:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 4;";
                    break;
                }
            case CardContents.E5:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 5;";
                    break;
                }
            case CardContents.E6:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade = 6;";
                    break;
                }
            case CardContents.EZ:
                {
                    queryStatement = "SELECT * FROM kanji_c;";
                    break;
                }
            default:
                {
                    queryStatement = "SELECT * FROM kanji WHERE Grade between 1 and 6;";
                    break;
                }
        }
        // Runs after queryStatement is assigned, so the query chosen above is already in place
        // when the base initialization executes.
        Initialize();
    }

    /// <summary>
    /// カードデータのロードを呼び出し側に関わらず同じやり方で行うための特殊メソッド
    /// </summary>
    /// <returns></returns>
    public override ICardSet LoadCardData()
    {
        // Runs the stored query and sizes the array to exactly the number of returned rows, so an
        // empty result gives an empty array. Each column is cast directly, so a NULL (DBNull)
        // value or a column of another type throws InvalidCastException and stops the load.
        DataTable table = sqlDB.ExecuteQuery(queryStatement);               
        cardDataSet = new KanjiData[table.Rows.Count];
        int counter = 0;
        foreach (DataRow row in table.Rows)
        {
            // The array has Rows.Count slots and counter rises by one per row, so this guard keeps
            // every write inside the array.
            if (counter < table.Rows.Count)
            {
                cardDataSet[counter] = new KanjiData()
                {
                    InfoId = (int)row["InfoId"],
                    Kanji = (string)row["Kanji"],
                    Hiragana = (string)row["Hiragana"],
                    StrokeCount = (int)row["StrokeCount"],
                    English = (string)row["English"],
                    Grade = (int)row["Grade"],
                };
            }
            else
            {
                break;
            }
            counter++;
        }
        // Returns this, so the call can be chained with the other methods that return ICardSet.
        return this;
    }

    /// <summary>
    /// 詳細表示画面での表示上のセットアップを行う　（Aw3表示等）
    /// </summary>
    /// <param name="go">詳細表示画面で作られた、漢字を表示するオブジェクト</param>
    public override void SetDetailDisplay(GameObject go)
    {
        // Prepares the five detail text children named _kanji, _hiragana, _strokecount, _english
        // and _grade. If a name is missing under go, Find returns null and the GetComponent calls
        // below throw.
        SetupCardFrameComponents(go.transform, "_kanji", new Color32(127, 255, 127, 255), Color.black, TextAnchor.UpperCenter, VerticalWrapMode.Overflow);
        SetupCardFrameComponents(go.transform, "_hiragana", null, Color.black, TextAnchor.MiddleLeft, null);
        SetupCardFrameComponents(go.transform, "_strokecount", new Color32(127, 191, 255, 255), Color.black, TextAnchor.MiddleCenter, null);
        SetupCardFrameComponents(go.transform, "_english", new Color32(230, 250, 105, 255), Color.black, TextAnchor.MiddleCenter, VerticalWrapMode.Overflow);
        SetupCardFrameComponents(go.transform, "_grade", new Color32(186, 255, 229, 255), Color.black, TextAnchor.MiddleCenter, null);
        SetTextComponentSize(go.transform.Find("_kanji").GetComponent<Text>(), 250, 300, 260, -194, 130);
        // Card set number 36 gets a narrower, shifted hiragana box, and every other set uses the
        // standard layout. The Debug.Log call only writes to the console.
        if (CurrentSetting.cardSetNumber != 36)
        {
            SetTextComponentSize(go.transform.Find("_hiragana").GetComponent<Text>(), 50, 884, 230, 98, -133);

        }
        else
        {
            Debug.Log("36");
            SetTextComponentSize(go.transform.Find("_hiragana").GetComponent<Text>(), 50, 850, 230, 53, -133);
        }
        SetTextComponentSize(go.transform.Find("_strokecount").GetComponent<Text>(), 60, 152, 92, -464, 46);
        SetTextComponentSize(go.transform.Find("_grade").GetComponent<Text>(), 60, 152, 92, -464, 214);
        SetTextComponentSize(go.transform.Find("_english").GetComponent<Text>(), 50, 525, 260, 270, 130); 
      

        // The fields are switched on here. DisplayDetailDisplay only fills their text and then
        // activates go.
        go.transform.Find("_kanji").GetComponent<Text>().enabled = true;
        go.transform.Find("_hiragana").GetComponent<Text>().enabled = true;
        go.transform.Find("_grade").GetComponent<Text>().enabled = true;
        go.transform.Find("_strokecount").GetComponent<Text>().enabled = true;
        go.transform.Find("_english").GetComponent<Text>().enabled = true;
    }

    /// <summary>
    /// 詳細表示画面でカード情報を表示する
    /// </summary>
    /// <param name="go">詳細表示画面で作られた、漢字を表示するオブジェクト</param>
    /// <param name="cardData"></param>
    public override void DisplayDetailDisplay(GameObject go, ACardData cardData)
    {
        // Casts to KanjiData, so any other card data type throws InvalidCastException. Stroke
        // count and grade are shown via ToString, and go is activated last, once every field holds
        // the new card's values.
        KanjiData info = (KanjiData)cardData;
        go.transform.Find("_kanji").GetComponent<Text>().text = info.Kanji;
        go.transform.Find("_hiragana").GetComponent<Text>().text = info.Hiragana;
        go.transform.Find("_grade").GetComponent<Text>().text = info.Grade.ToString();
        go.transform.Find("_strokecount").GetComponent<Text>().text = info.StrokeCount.ToString();
        go.transform.Find("_english").GetComponent<Text>().text = info.English;
        go.gameObject.SetActive(true);
    }

    /// <summary>
    /// カードオブジェクトにテキスト情報をセットするメソッド
    /// </summary>
    /// <param name="Cards">対象となるカードオブジェクト配列</param>
    public override void SetCardData(GameObject[] Cards)
    {
        List<int> cardSetList = new List<int>();
        int counter = 0;

        cardSetList = GenerateCardSet(cardDataSet);

        // カード情報をセットするデータセットを準備
        KanjiData[] tempCardData = new KanjiData[Cards.Length];
        // Must be set before the loop, because SetTextComponentsSize chooses its layout from
        // maxCardNumber.
        maxCardNumber = tempCardData.Length;
        // Fills tempCardData with one copy per card of each chosen entry. ShuffleData then
        // randomizes the positions, so copies of the same entry end up scattered over the board.
        GenerateCardData(cardSetList, tempCardData, Cards.Length);

        ShuffleData(tempCardData);

        // One list is shared by every card of this deal and passed to SetupBackImage for each
        // card.
        List<int> processedNumberList = new List<int>();

        foreach (var data in tempCardData)
        {
            // Each card first receives its data, then its three text children, then its back
            // image.
            Cards[counter].GetComponent<KanjiInfo>().Initialize(data);
            SetTextComponent(Cards[counter], processedNumberList, data, counter);
            SetupBackImage(processedNumberList, data, Cards[counter].GetComponent<KanjiInfo>().gameObject);
            // In debug or fully visible mode the card shows the blank face sprite from the start.
            // Otherwise cardManager draws the card back.
            if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            {
                Cards[counter].GetComponent<KanjiInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            }
            else
            {
                cardManager.SetCardBack(Cards[counter].GetComponent<KanjiInfo>());                
            }
            counter++;
        }
    }

    /// <summary>
    /// カード情報を準備するメソッド
    /// </summary>
    /// <param name="cardSetList">ランダム処理で生成された数値セット</param>
    /// <param name="tempCardData">セット先の変数</param>
    /// <param name="cardsLength">Image数</param>
    private void GenerateCardData(List<int> cardSetList, KanjiData[] tempCardData, int cardsLength)
    {
        // counter is the next free slot, and each chosen index fills a block of 2, 3 or 4
        // consecutive slots with separate copies of the same entry. For example, 24 cards with
        // TwoCards take 12 indices and write slots 0–1, 2–3, … 22–23. More indices than
        // Cards.Length divided by the group size would write past the array and throw. Fewer leave
        // the trailing slots null.
        int counter = 0;
        foreach (int i in cardSetList)
        {
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    {
                        // 以下に記述しているExchangeData()を参照
                        tempCardData[counter] = new KanjiData();
                        // Both copies are new objects filled by value, so later swaps move only
                        // field values and never touch the entry held in cardDataSet.
                        tempCardData[counter + 1] = new KanjiData();
                        ExchangeData(tempCardData[counter], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 1], cardDataSet[i]);
                        counter += 2;
                        break;
                    }
                case ASetOfCard.ThreeCards:
                    {
                        tempCardData[counter] = new KanjiData();
                        tempCardData[counter + 1] = new KanjiData();
                        tempCardData[counter + 2] = new KanjiData();
                        ExchangeData(tempCardData[counter], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 1], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 2], cardDataSet[i]);
                        counter += 3;
                        break;
                    }
                case ASetOfCard.FourCards:
                    {
                        tempCardData[counter] = new KanjiData();
                        tempCardData[counter + 1] = new KanjiData();
                        tempCardData[counter + 2] = new KanjiData();
                        tempCardData[counter + 3] = new KanjiData();
                        ExchangeData(tempCardData[counter], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 1], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 2], cardDataSet[i]);
                        ExchangeData(tempCardData[counter + 3], cardDataSet[i]);
                        counter += 4;
                        break;
                    }
                // Any other group setting fills no slots and leaves tempCardData all null.
                default:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// カード配置を決めるためのデータシャッフル処理
    /// </summary>
    /// <param name="tempCardData"></param>
    private void ShuffleData(KanjiData[] tempCardData)
    {
        // work is the temporary for swapping two entries through three ExchangeData copies. The
        // KanjiData objects stay in their slots and only their fields move.
        KanjiData work = new KanjiData();
        System.Random rnd = new System.Random();
        System.Random rnd2 = new System.Random(rnd.Next(500));
        System.Random rnd3 = new System.Random(rnd.Next(1000));

        // 基準シャッフル処理
        int index;
        // Runs four rounds, each reseeding rnd2 and rnd3 from rnd. Each round tries Length swaps
        // between two independently drawn positions and skips a draw that picks the same position
        // twice. With 24 cards that is 4 × 24 = 96 swap attempts.
        for (int i = 0; i < 4; i++)
        {
            rnd2 = new System.Random(rnd.Next(2000));
            rnd3 = new System.Random(rnd.Next(2000, 2500));
            for (int j = 0; j < tempCardData.Length; j++)
            {
                index = rnd2.Next(tempCardData.Length);
                int index2 = rnd3.Next(tempCardData.Length);
                if (index != index2)
                {
                    ExchangeData(work, tempCardData[index]);
                    ExchangeData(tempCardData[index], tempCardData[index2]);
                    ExchangeData(tempCardData[index2], work);
                }
            }
        }
        // A final pass walks every position i and offers it a swap with a random position from a
        // freshly seeded generator.
        rnd2 = new System.Random(rnd.Next(2500, 3000));

        // 基準カードシャッフル
        for (int i = 0; i < tempCardData.Length; i++)
        {
            index = rnd2.Next(tempCardData.Length);
            if (index != i)
            {
                ExchangeData(work, tempCardData[i]);
                ExchangeData(tempCardData[i], tempCardData[index]);
                ExchangeData(tempCardData[index], work);
            }
        }
    }

    /// <summary>
    /// 検索結果の並び順をシャッフルするメソッド
    /// </summary>
    /// <returns>シャッフル済みオブジェクト</returns>
    public override ICardSet ShuffleCardData()
    {
        // Reorders the loaded cardDataSet in place with three passes, each swapping position i
        // with a random index. Unlike ShuffleData, a draw of i itself is not skipped; it just
        // copies the entry onto itself.
        KanjiData work = new KanjiData();
        System.Random rnd = new System.Random();

        // 基準シャッフル処理
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int index = rnd.Next(cardDataSet.Length);
            ExchangeData(work, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[index]);
            ExchangeData(cardDataSet[index], work);
        }

        // カードシャッフル
        System.Random rnd2 = new System.Random(1000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int index = rnd2.Next(cardDataSet.Length);
            ExchangeData(work, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[index]);
            ExchangeData(cardDataSet[index], work);
        }


        System.Random rnd3 = new System.Random(2000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int index = rnd3.Next(cardDataSet.Length);
            ExchangeData(work, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[index]);
            ExchangeData(cardDataSet[index], work);
        }
        return this;
    }

    /// <summary>
    /// カード情報を交換する
    /// </summary>
    /// <param name="data1"></param>
    /// <param name="data2"></param>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {
        ((KanjiData)data1).InfoId = ((KanjiData)data2).InfoId;
        ((KanjiData)data1).Kanji = ((KanjiData)data2).Kanji;
        ((KanjiData)data1).Hiragana = ((KanjiData)data2).Hiragana;
        ((KanjiData)data1).Grade = ((KanjiData)data2).Grade;
        ((KanjiData)data1).StrokeCount = ((KanjiData)data2).StrokeCount;
        ((KanjiData)data1).English = ((KanjiData)data2).English;
    }


    /// <summary>
    /// テキストコンポーネントにテキストを流しこむメソッド
    /// </summary>
    /// <param name="targetCard">テキストコンポーネントを格納するオブジェクト</param>
    private void SetTextComponent(GameObject targetCard, List<int> processedNumberList, KanjiData kd, int i)
    {
        // Adds three text children named kanjiText, hiraganaText and englishText. The facing-up,
        // facing-down and disappearing animations find them by these names, so the names must stay
        // in step.
        Text kanjiText = AddAndSetTextComponent("kanjiText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black);
        Text hiraganaText = AddAndSetTextComponent("hiraganaText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black);
        Text englishText = AddAndSetTextComponent("englishText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black);

        SetTextComponentsSize(kanjiText, hiraganaText, englishText);

        BuildTextComponent(CurrentSetting.cardContents, kd, kanjiText, hiraganaText, englishText);

        SetComponentsEnabled(new Graphic[] { kanjiText, hiraganaText, englishText });  
    }

    /// <summary>
    /// テキストボックスのサイズを作成
    /// </summary>
    /// <param name="kanjiText"></param>
    /// <param name="hiraganaText"></param>
    /// <param name="englishText"></param>
    private void SetTextComponentsSize(Text kanjiText, Text hiraganaText, Text englishText)
    {
        // Only the 24, 36 and 48 card layouts have sizes. Any other card count leaves the texts as
        // AddAndSetTextComponent created them. Each layout has a separate variant for the
        // detail-display setting.
        switch (maxCardNumber)
        {
            case 24:
                {
                    if (CurrentSetting.isDetailDisplay)
                        {
                            SetTextComponentSize(kanjiText, 100, 150, 126, 0, 63);
                            SetTextComponentSize(hiraganaText, 30, 150, 116, 0, -58);
                            SetTextComponentSize(englishText, 30, 0, 0, 0, -85);
                        }
                        else
                        {
                            SetTextComponentSize(kanjiText, 80, 150, 92, 0, 80);
                            SetTextComponentSize(hiraganaText, 30, 150, 70, 0, 0);
                            SetTextComponentSize(englishText, 30, 150, 80, 0, -85);
                        }
                    break;
                }
            case 36:
                {
                    if (CurrentSetting.isDetailDisplay)
                    {
                        SetTextComponentSize(kanjiText, 90, 132, 106, 0, 53);
                        SetTextComponentSize(hiraganaText, 28, 140, 100, 0, -50);
                        SetTextComponentSize(englishText, 25, 0, 0, 0, -72);
                    }
                    else
                    {
                        SetTextComponentSize(kanjiText, 65, 132, 76, 0, 68);
                        SetTextComponentSize(hiraganaText, 25, 140, 60, 0, -3);
                        SetTextComponentSize(englishText, 25, 140, 60, 0, -72);
                    }
                    break;
                }
            case 48:
                {
                    if (CurrentSetting.isDetailDisplay)
                    {
                        SetTextComponentSize(kanjiText, 70, 120, 90, 0, 45);
                        SetTextComponentSize(hiraganaText, 25, 120, 87, 0, -43);
                        SetTextComponentSize(englishText, 22, 0, 0, 0, -63);
                    }
                    else
                    {
                        SetTextComponentSize(kanjiText, 65, 125, 78, 0, 65);
                        SetTextComponentSize(hiraganaText, 22, 125, 60, 0, 0);
                        SetTextComponentSize(englishText, 22, 125, 60, 0, -70);
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// テキストボックスに要素をセットする
    /// </summary>
    /// <param name="kd"></param>
    /// <param name="kanjiText"></param>
    /// <param name="hiraganaText"></param>
    /// <param name="englishText"></param>
    private void BuildTextComponent(CardContents cardContents, KanjiData kd, Text kanjiText, Text hiraganaText, Text englishText)
    {
        // The kanji is shown unchanged; only the reading and the English meaning are shortened
        // below.
        kanjiText.text = kd.Kanji;

        // A value containing " / " is split on the bare '/', and when that gives more than two
        // parts only the first two are kept. For example, "a / b / c" splits into "a ", " b ", "
        // c" and becomes "a / b ". "a / b" has two parts and stays whole.
        if (kd.Hiragana.Contains(" / "))
        {
            string[] tmpText = kd.Hiragana.Split('/');

            if (tmpText.Length > 2)
            {
                hiraganaText.text = tmpText[0] + '/' + tmpText[1];
            }
            else
            {
                hiraganaText.text = kd.Hiragana;
            }
        }
        else
        {
            hiraganaText.text = kd.Hiragana;
        }

        // Applies the same two-part shortening rule to the English meaning.
        if (kd.English.Contains(" / "))
        {
            string[] tmpText = kd.English.Split('/');

            if (tmpText.Length > 2)
            {
                englishText.text = tmpText[0] + '/' + tmpText[1];
            }
            else
            {
                englishText.text = kd.English;
            }
        }
        else
        {
            englishText.text = kd.English;
        }

    }

    /// <summary>
    /// カードがめくれた時のアニメーション
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {
        // Real cards switch to the blank face and enable their three texts. Dummy cards only get
        // the x03 sprite.
        if (!cardInfo.isDummy)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            cardInfo.gameObject.transform.Find("kanjiText").gameObject.GetComponent<Text>().enabled = true;
            cardInfo.gameObject.transform.Find("hiraganaText").gameObject.GetComponent<Text>().enabled = true;
            cardInfo.gameObject.transform.Find("englishText").gameObject.GetComponent<Text>().enabled = true;
        }
        else
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");
        }

        // In debug or fully visible mode, half transparency marks the card as face up.
        // DoFacingDownAnimation restores full opacity.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.5F);
        }
    }

    /// <summary>
    /// カードがひっくり返された時のアニメーション
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        // Texts are hidden only in normal play. In debug or fully visible mode they stay on, and
        // the card returns to alpha 1 instead.
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.transform.Find("kanjiText").gameObject.GetComponent<Text>().enabled = false;
            cardInfo.gameObject.transform.Find("hiraganaText").gameObject.GetComponent<Text>().enabled = false;
            cardInfo.gameObject.transform.Find("englishText").gameObject.GetComponent<Text>().enabled = false;
        }

        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// 処理が同じであっても呼び出し側でゲーム用変数を参照しているので、ゲーム側で処理が別れるUI処理は派生クラスで分けて記述する
    /// </summary>
    /// <param name="cardInfo"></param>
    /// <param name="sequence"></param>
    /// <param name="aCardAnimation"></param>
    /// <returns></returns>
    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    {
        // All three text children are looked up before the tweens are built, so a card missing any
        // of them throws here.
        Image image = cardInfo.gameObject.GetComponent<Image>();
        Text kanjiText = null;
        Text englishText = null;
        Text hiraganaText = null;
        kanjiText = cardInfo.gameObject.transform.Find("kanjiText").gameObject.GetComponent<Text>();
        hiraganaText = cardInfo.gameObject.transform.Find("hiraganaText").gameObject.GetComponent<Text>();
        englishText = cardInfo.gameObject.transform.Find("englishText").gameObject.GetComponent<Text>();

        // Append starts a 0.3 second scale to twice the size, and each Join runs alongside it, so
        // the card image and all three texts fade to alpha 0 over the same 0.3 seconds.
        // FinishAnimation runs on completion, and the passed sequence is extended and returned to
        // the caller.
        sequence
                .Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2f, 0.3f))
                .Join(DOTween.ToAlpha(() => image.color, Color => image.color = Color, 0, 0.3f))
                .Join(DOTween.ToAlpha(() => kanjiText.color, Color => kanjiText.color = Color, 0, 0.3f))
                .Join(DOTween.ToAlpha(() => hiraganaText.color, Color => hiraganaText.color = Color, 0, 0.3f))
                .Join(DOTween.ToAlpha(() => englishText.color, Color => englishText.color = Color, 0, 0.3f))
                .OnComplete(() => aCardAnimation.FinishAnimation(cardInfo));
        return sequence;
    }

}

/*
 * Builds and drives atomic-symbol flash cards from the "atomicsymbol" table. LoadCardData reads
 * each row into cardDataSet, and ShuffleCardData reorders that array in place. SetCardData copies
 * chosen rows into runs of two, three or four identical cards, shuffles the copies and gives each
 * card three text children: a name in the language that cardContents picks, the InfoId as a
 * number, and the symbol. The facing and disappearing methods find those children by name, so
 * SetCardData must run on a card first. SetDetailDisplay lays out a six-part enlarged view, which
 * DisplayDetailDisplay fills for one card.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class AtomicSymbolSet : ACardSet
{
    /// <summary>
    /// Holds one AtomicSymbolData per loaded row. It is null until LoadCardData runs, is reordered
    /// in place by ShuffleCardData, and is read by index in GenerateCardData.
    /// </summary>
    private AtomicSymbolData[] cardDataSet;

    public AtomicSymbolSet()
    {
        // Set before Initialize so the query text is in place for LoadCardData.
        queryStatement = "SELECT * FROM atomicsymbol";
        Initialize();
    }

    public override ICardSet LoadCardData()
    {
        // Every call rebuilds cardDataSet, replacing any order that ShuffleCardData left.
        DataTable dataTable = sqlDB.ExecuteQuery(queryStatement);

        int recordNumber = dataTable.Rows.Count;
        cardDataSet = new AtomicSymbolData[recordNumber];

        int i = 0;
        foreach (DataRow dataRow in dataTable.Rows)
        {
            if (i < recordNumber)
            {
                // The direct casts require InfoId to be a 32-bit integer column and the five text
                // columns to hold strings. AtomicWeight is kept as text rather than a number, and
                // a DBNull in any column throws InvalidCastException.
                cardDataSet[i] =
                    new AtomicSymbolData()
                    {
                        InfoId = (int)dataRow["InfoId"],
                        AtomicSymbol = (string)dataRow["AtomicSymbol"],
                        AtomicWeight = (string)dataRow["AtomicWeight"],
                        Japanese = (string)dataRow["Japanese"],
                        English = (string)dataRow["English"],
                        Hiragana = (string)dataRow["Hiragana"]
                    };
            }
            else
            {
                break;
            }
            i++;
        }

        // Returns the set so LoadCardData can be chained with ShuffleCardData.
        return this;
    }

    public override void SetDetailDisplay(GameObject go)
    {
        // All six children named here must exist under go. Otherwise Find returns null and the
        // next call throws.
        SetupCardFrameComponents(go.transform, "_main", new Color32(127, 255, 127, 255), new Color32(0, 0, 0, 255), TextAnchor.UpperCenter, VerticalWrapMode.Overflow);
        SetupCardFrameComponents(go.transform, "_leftdown", null, new Color32(0, 0, 0, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_rightdown", new Color32(127, 191, 255, 255), new Color32(0, 0, 0, 255), TextAnchor.MiddleCenter);

        // _number, _weight and _symbol do not depend on cardContents, and DisplayDetailDisplay
        // fills them for every card.
        SetupCardFrameComponents(go.transform, "_number", new Color32(255, 140, 0, 255), new Color32(0, 0, 0, 255), TextAnchor.MiddleCenter, VerticalWrapMode.Overflow);
        SetupCardFrameComponents(go.transform, "_weight", new Color32(127, 191, 255, 255), new Color32(0, 0, 0, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_symbol", new Color32(255, 140, 0, 255), new Color32(0, 0, 0, 255), TextAnchor.MiddleCenter, VerticalWrapMode.Overflow);

        //main
        SetTextComponentSize(go.transform.Find("_main").GetComponent<Text>(),
                                                80, 948, 92, 0, -78, new Color32(0, 104, 183, 255));
        //leftdown
        SetTextComponentSize(go.transform.Find("_leftdown").GetComponent<Text>(),
                                                40, 948, 50, 0, -149, new Color32(0, 0, 0, 255));
        //rightdown
        SetTextComponentSize(go.transform.Find("_rightdown").GetComponent<Text>(),
                                                40, 948, 50, 0, -199, new Color32(0, 0, 0, 255));
        //number
        SetTextComponentSize(go.transform.Find("_number").GetComponent<Text>(),
                                                70, 180, 80, -225, 40, new Color32(127, 191, 255, 255));
        //weight
        SetTextComponentSize(go.transform.Find("_weight").GetComponent<Text>(),
                                                70, 180, 80, 250, 40, new Color32(255, 255, 127, 255));
        //symbol
        SetTextComponentSize(go.transform.Find("_symbol").GetComponent<Text>(),
                                                200, 500, 258, 0, 129, new Color32(127, 255, 127, 255));

        //main
        go.transform.Find("_main").GetComponent<Text>().enabled = true;
        go.transform.Find("_leftdown").GetComponent<Text>().enabled = true;
        go.transform.Find("_rightdown").GetComponent<Text>().enabled = true;

        go.transform.Find("_number").GetComponent<Text>().enabled = true;
        go.transform.Find("_weight").GetComponent<Text>().enabled = true;
        go.transform.Find("_symbol").GetComponent<Text>().enabled = true;
    }

    public override void DisplayDetailDisplay(GameObject go, ACardData cardData)
    {
        // The cast throws InvalidCastException for data from another set.
        AtomicSymbolData data = (AtomicSymbolData)cardData;

        // Each mode puts its own language in _main and the other two in the lower slots. For
        // example, EE shows English large with Japanese and hiragana below. A value other than JJ,
        // EE or HH leaves those three texts as the previous card set them.
        switch (CurrentSetting.cardContents)
        {
            case CardContents.JJ:
                //main
                go.transform.Find("_main").GetComponent<Text>().text = data.Japanese;
                //leftdown
                go.transform.Find("_leftdown").GetComponent<Text>().text = data.Hiragana;
                //rightdown
                go.transform.Find("_rightdown").GetComponent<Text>().text = data.English;
                break;
            case CardContents.EE:
                //main
                go.transform.Find("_main").GetComponent<Text>().text = data.English;
                //leftdown
                go.transform.Find("_leftdown").GetComponent<Text>().text = data.Japanese;
                //rightdown
                go.transform.Find("_rightdown").GetComponent<Text>().text = data.Hiragana;
                break;
            case CardContents.HH:
                //main
                go.transform.Find("_main").GetComponent<Text>().text = data.Hiragana;
                //leftdown
                go.transform.Find("_leftdown").GetComponent<Text>().text = data.Japanese;
                //rightdown
                go.transform.Find("_rightdown").GetComponent<Text>().text = data.English;
                break;
        }

        //number
        go.transform.Find("_number").GetComponent<Text>().text = data.InfoId.ToString();
        //weight
        go.transform.Find("_weight").GetComponent<Text>().text = data.AtomicWeight;
        //symbol
        go.transform.Find("_symbol").GetComponent<Text>().text = data.AtomicSymbol;

        // Activation comes after every text is filled, so the view appears with this card's
        // values.
        go.gameObject.SetActive(true);
    }

    public override void SetCardData(GameObject[] Cards)
    {
        List<int> cardSetList = new List<int>();
        int i = 0;

        // GenerateCardSet receives the loaded table, so LoadCardData must have run. The list it
        // returns is used as indices into cardDataSet.
        cardSetList = GenerateCardSet(cardDataSet);

        // The list length times the cards per set is expected to equal Cards.Length, for example 8
        // indices in ThreeCards mode for 24 cards. Fewer indices leave null slots that ShuffleCard
        // cannot copy, and more overrun the array.
        AtomicSymbolData[] tempCardData = new AtomicSymbolData[Cards.Length];

        // maxCardNumber must be set before SetTextComponent runs, because SetTextComponentSize
        // picks its layout from it.
        maxCardNumber = tempCardData.Length;

        GenerateCardData(cardSetList, tempCardData, Cards.Length);

        // Only the copies are shuffled, so cardDataSet keeps its order. Shuffling happens before
        // the loop, so each card object is bound to the data for its final position.
        ShuffleCard(tempCardData);

        // The same list is passed for every card, so whatever SetupBackImage records in it
        // persists across the loop.
        List<int> processedNumberList = new List<int>();
        foreach (AtomicSymbolData ad in tempCardData)
        {
            // Cards[i] must carry an AtomicSymbolInfo component. The index i advances in step with
            // tempCardData, which has the same length as Cards.
            Cards[i].GetComponent<AtomicSymbolInfo>().Initialize(ad);
            SetTextComponent(Cards[i], processedNumberList, ad, i);
            SetupBackImage(processedNumberList, ad, Cards[i].GetComponent<AtomicSymbolInfo>().gameObject);

            // In debug or fully visible mode the card shows the blank face. Otherwise the card
            // manager sets its back.
            if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            {
                Cards[i].GetComponent<AtomicSymbolInfo>().gameObject.GetComponent<Image>().sprite
                    = Resources.Load<Sprite>("Images/cards/blank");
            }
            else
            {
                cardManager.SetCardBack(Cards[i].GetComponent<AtomicSymbolInfo>());
            }
            i++;
        }
    }

    /// <summary>
    /// インデックス数に整合した AtomicSymbol データ数の配列を作成する
    /// </summary>
    private void GenerateCardData(List<int> cardSetList, AtomicSymbolData[] tempCardData, int cardsLength)
    {
        // j is the next free slot, and each row index fills a run of separate copies. Example in
        // FourCards mode with cardSetList [7, 0]: slots 0 to 3 copy row 7, slots 4 to 7 copy row
        // 0, and j ends at 8.
        int j = 0;
        foreach (int i in cardSetList)
        {
            // A mode that is not listed here fills nothing and leaves the slots null.
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    // Fresh objects are filled by copying, so the shuffle's later field copies do
                    // not write through to cardDataSet.
                    tempCardData[j] = new AtomicSymbolData();
                    tempCardData[j + 1] = new AtomicSymbolData();
                    ExchangeData(tempCardData[j], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 1], cardDataSet[i]);

                    j += 2;
                    break;

                case ASetOfCard.ThreeCards:
                    tempCardData[j] = new AtomicSymbolData();
                    tempCardData[j + 1] = new AtomicSymbolData();
                    tempCardData[j + 2] = new AtomicSymbolData();
                    ExchangeData(tempCardData[j], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 1], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 2], cardDataSet[i]);

                    j += 3;
                    break;

                case ASetOfCard.FourCards:
                    tempCardData[j] = new AtomicSymbolData();
                    tempCardData[j + 1] = new AtomicSymbolData();
                    tempCardData[j + 2] = new AtomicSymbolData();
                    tempCardData[j + 3] = new AtomicSymbolData();
                    ExchangeData(tempCardData[j], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 1], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 2], cardDataSet[i]);
                    ExchangeData(tempCardData[j + 3], cardDataSet[i]);

                    j += 4;
                    break;
            }
        }
    }

    /// <summary>
    /// カード配列をシャッフル する
    /// </summary>
    private void ShuffleCard(AtomicSymbolData[] tempCardData)
    {
        // tempCard is scratch space for a swap made of three ExchangeData calls. ExchangeData
        // copies data2's fields into data1 and does not exchange them.
        AtomicSymbolData tempCard = new AtomicSymbolData();

        System.Random random = new System.Random();
        //　同じランダムな値が生成されないように少しずらす
        System.Random randomFirst = new System.Random(random.Next(500));
        System.Random randomSecond = new System.Random(random.Next(1000));

        int j;
        int k;
        // Runs four passes, each reseeding both generators from random, in 0..1999 and 2000..2499,
        // so the two seeds of a pass differ. Each pass makes Length random pairwise swaps and
        // skips pairs that land on the same slot.
        for (int i = 0; i < 4; i++)
        {
            randomFirst = new System.Random(random.Next(2000));
            randomSecond = new System.Random(random.Next(2000, 2500));

            for (int r = 0; r < tempCardData.Length; r++)
            {
                j = randomFirst.Next(tempCardData.Length);
                k = randomSecond.Next(tempCardData.Length);

                if (j != k)
                {
                    ExchangeData(tempCard, tempCardData[j]);
                    ExchangeData(tempCardData[j], tempCardData[k]);
                    ExchangeData(tempCardData[k], tempCard);
                }
            }
        }

        // A last pass visits the slots in order and swaps each with a random slot, using a seed
        // drawn from 2500..2999.
        randomFirst = new System.Random(random.Next(2500, 3000));
        for (int r = 0; r < tempCardData.Length; r++)
        {
            j = randomFirst.Next(tempCardData.Length);

            if (j != r)
            {
                ExchangeData(tempCard, tempCardData[r]);
                ExchangeData(tempCardData[r], tempCardData[j]);
                ExchangeData(tempCardData[j], tempCard);
            }
        }
    }

    /// <summary>
    /// カードデータをシャッフル する
    /// </summary>
    public override ICardSet ShuffleCardData()
    {

        // Reorders the loaded table itself rather than the per-game copies. This changes which row
        // GenerateCardData reads for a given index.
        AtomicSymbolData tempCard = new AtomicSymbolData();
        System.Random random = new System.Random();
        // A target equal to i is harmless, because the row is copied out and back unchanged.
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int j = random.Next(cardDataSet.Length);

            ExchangeData(tempCard, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[j]);
            ExchangeData(cardDataSet[j], tempCard);
        }

        // Seeds 1000 and 2000 are constants, so these passes repeat the same target sequence for a
        // given length on every call. Differences between calls come from the first, unseeded
        // pass.
        System.Random randomFirst = new System.Random(1000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int j = randomFirst.Next(cardDataSet.Length);

            ExchangeData(tempCard, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[j]);
            ExchangeData(cardDataSet[j], tempCard);
        }

        System.Random randomSecond = new System.Random(2000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int j = randomSecond.Next(cardDataSet.Length);

            ExchangeData(tempCard, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[j]);
            ExchangeData(cardDataSet[j], tempCard);
        }
        
        return this;
    }

    private void SetTextComponent(GameObject targetCard, List<int> processedNumberList, AtomicSymbolData ad, int i)
    {
        // The names nameText, numberText and symbolText must match those that the facing and
        // disappearing methods pass to transform.Find.
        Text nameText = AddAndSetTextComponent("nameText", targetCard
                                                                            , true, false
                                                                            , TextAnchor.MiddleCenter, Color.black);
        Text numberText = AddAndSetTextComponent("numberText", targetCard
                                                                             , true, false
                                                                             , TextAnchor.MiddleCenter, Color.black);
        Text symbolText = AddAndSetTextComponent("symbolText", targetCard
                                                                             , true, false
                                                                             , TextAnchor.MiddleCenter, Color.black);

        // The layout comes from maxCardNumber and isDetailDisplay, and the name text comes from
        // cardContents. SetCardData sets maxCardNumber before this runs.
        SetTextComponentSize(CurrentSetting.cardContents, nameText, numberText, symbolText);
        BuildTextComponent(CurrentSetting.cardContents, ad, nameText, numberText, symbolText);

        SetComponentsEnabled(new Graphic[] { nameText, numberText, symbolText });
    }



    private void SetTextComponentSize(CardContents cardContents, Text nameText, Text numberText, Text symbolText)
    {
        // Only 24, 36 and 48 cards have layouts, and other counts keep what AddAndSetTextComponent
        // set. The y positions place the name on top, the number in the middle and the symbol
        // below, for example 73, -2 and -77 for 24 cards in detail mode.
        switch (maxCardNumber)
        {
            case 24:
                // With isDetailDisplay the name is slightly smaller and narrower, 32 in a 167 wide
                // box instead of 35 in 185, while the number and symbol keep their settings.
                if (CurrentSetting.isDetailDisplay)
                {
                    nameText.fontSize = 32;
                    numberText.fontSize = 30;
                    symbolText.fontSize = 90;

                    nameText.rectTransform.localPosition = new Vector2(0, 73);
                    nameText.rectTransform.sizeDelta = new Vector2(167, 110);

                    numberText.rectTransform.localPosition = new Vector2(0, -2);
                    numberText.rectTransform.sizeDelta = new Vector2(170, 40);

                    symbolText.rectTransform.localPosition = new Vector2(0, -77);
                    symbolText.rectTransform.sizeDelta = new Vector2(170, 110);
                }
                else
                {
                    nameText.fontSize = 35;
                    numberText.fontSize = 30;
                    symbolText.fontSize = 90;

                    nameText.rectTransform.localPosition = new Vector2(0, 72);
                    nameText.rectTransform.sizeDelta = new Vector2(185, 110);

                    numberText.rectTransform.localPosition = new Vector2(0, -2);
                    numberText.rectTransform.sizeDelta = new Vector2(170, 40);

                    symbolText.rectTransform.localPosition = new Vector2(0, -77);
                    symbolText.rectTransform.sizeDelta = new Vector2(170, 110);
                }
                break;

            case 36:
                // For 36 cards the detail mode again changes only the name: font 28 at y 72
                // instead of 30 at y 82.
                if (CurrentSetting.isDetailDisplay)
                {
                    nameText.fontSize = 28;
                    numberText.fontSize = 25;
                    symbolText.fontSize = 80;

                    nameText.rectTransform.localPosition = new Vector2(0, 72);
                    nameText.rectTransform.sizeDelta = new Vector2(145, 80);

                    numberText.rectTransform.localPosition = new Vector2(0, 5);
                    numberText.rectTransform.sizeDelta = new Vector2(150, 32);

                    symbolText.rectTransform.localPosition = new Vector2(0, -60);
                    symbolText.rectTransform.sizeDelta = new Vector2(150, 100);
                }
                else
                {
                    nameText.fontSize = 30;
                    numberText.fontSize = 25;
                    symbolText.fontSize = 80;

                    nameText.rectTransform.localPosition = new Vector2(0, 82);
                    nameText.rectTransform.sizeDelta = new Vector2(155, 80);

                    numberText.rectTransform.localPosition = new Vector2(0, 5);
                    numberText.rectTransform.sizeDelta = new Vector2(150, 32);

                    symbolText.rectTransform.localPosition = new Vector2(0, -60);
                    symbolText.rectTransform.sizeDelta = new Vector2(150, 100);
                }
                break;

            // For 48 cards the two modes differ most. Detail mode shrinks all three fonts, for
            // example the symbol to 50 instead of 75, and narrows every box to 90 wide.
            case 48:
                if (CurrentSetting.isDetailDisplay)
                {
                    nameText.fontSize = 20;
                    numberText.fontSize = 18;
                    symbolText.fontSize = 50;

                    nameText.rectTransform.localPosition = new Vector2(0, 42);
                    nameText.rectTransform.sizeDelta = new Vector2(90, 62);

                    numberText.rectTransform.localPosition = new Vector2(0, 0);
                    numberText.rectTransform.sizeDelta = new Vector2(90, 20);

                    symbolText.rectTransform.localPosition = new Vector2(0, -45);
                    symbolText.rectTransform.sizeDelta = new Vector2(90, 60);
                }
                else
                {
                    nameText.fontSize = 30;
                    numberText.fontSize = 25;
                    symbolText.fontSize = 75;

                    nameText.rectTransform.localPosition = new Vector2(0, 60);
                    nameText.rectTransform.sizeDelta = new Vector2(125, 80);

                    numberText.rectTransform.localPosition = new Vector2(0, 6);
                    numberText.rectTransform.sizeDelta = new Vector2(90, 28);

                    symbolText.rectTransform.localPosition = new Vector2(0, -53);
                    symbolText.rectTransform.sizeDelta = new Vector2(125, 90);
                }
                break;
        }
    }

    private void BuildTextComponent(CardContents cardContents, AtomicSymbolData ad, Text nameText, Text numberText, Text symbolText)
    {
        // Only the name follows cardContents. An unlisted mode is logged and leaves nameText as
        // AddAndSetTextComponent created it.
        switch (cardContents)
        {
            case CardContents.JJ:
                nameText.text = ad.Japanese;
                break;

            case CardContents.EE:
                nameText.text = ad.English;
                break;

            case CardContents.HH:
                nameText.text = ad.Hiragana;
                break;

            default:
                Debug.Log("cardContent: " + cardContents);
                break;
        }

        // The number and symbol are set in every mode, and InfoId is the number shown.
        numberText.text = ad.InfoId.ToString();
        symbolText.text = ad.AtomicSymbol;
    }

    /// <summary>
    /// 表にするときのアニメーション
    /// </summary>
    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {
        // Real cards switch to the blank face and show all three texts, so those children must
        // exist. Dummy cards get the x03 sprite, and their texts are left alone.
        if (!cardInfo.isDummy)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite
                = Resources.Load<Sprite>("Images/cards/blank");

            cardInfo.gameObject.transform.Find("nameText").gameObject.GetComponent<Text>().enabled = true;
            cardInfo.gameObject.transform.Find("numberText").gameObject.GetComponent<Text>().enabled = true;
            cardInfo.gameObject.transform.Find("symbolText").gameObject.GetComponent<Text>().enabled = true;
        }
        else
        {
            cardInfo.gameObject.GetComponent<Image>().sprite
                = Resources.Load<Sprite>("Images/cards/x03");
        }

        // In debug or fully visible mode the face is drawn at half opacity, and
        // DoFacingDownAnimation undoes this in the same modes.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// 裏にするときのアニメーション
    /// </summary>
    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        // Outside debug and fully visible modes, all three texts are hidden. The sprite is left
        // unchanged here.
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.transform.Find("nameText").gameObject.GetComponent<Text>().enabled = false;
            cardInfo.gameObject.transform.Find("numberText").gameObject.GetComponent<Text>().enabled = false;
            cardInfo.gameObject.transform.Find("symbolText").gameObject.GetComponent<Text>().enabled = false;
        }

        // Restores the full opacity that DoFacingupAnimation lowered to 0.5 in the same modes.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    {
        // バック要素を消す
        Image image = cardInfo.gameObject.GetComponent<Image>();

        // フロント要素を消す
        Text nameText = null;
        Text numberText = null;
        Text symbolText = null;

        // All three children must exist. Otherwise Find returns null and GetComponent throws
        // before the sequence is built.
        nameText = cardInfo.gameObject.transform.Find("nameText").gameObject.GetComponent<Text>();
        numberText = cardInfo.gameObject.transform.Find("numberText").gameObject.GetComponent<Text>();
        symbolText = cardInfo.gameObject.transform.Find("symbolText").gameObject.GetComponent<Text>();

        // Append queues the scale to 2 after whatever is already in the sequence, and each Join
        // runs beside it, so the scale and the four alpha fades all last the same 0.3 seconds.
        // OnComplete belongs to the whole sequence, so FinishAnimation runs once everything in it
        // finishes.
        sequence
            .Append(
                cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2, 0.3f)
            )
            .Join(
                DOTween.ToAlpha(
                () => image.color,
                Color => image.color = Color,
                0f, 0.3f)
            )
            .Join(
                DOTween.ToAlpha(
                () => nameText.color,
                Color => nameText.color = Color,
                0f, 0.3f)
            )
            .Join(
                DOTween.ToAlpha(
                () => numberText.color,
                Color => numberText.color = Color,
                0f, 0.3f)
            )
            .Join(
                DOTween.ToAlpha(
                () => symbolText.color,
                Color => symbolText.color = Color,
                0f, 0.3f)
            ).OnComplete(() => aCardAnimation.FinishAnimation(cardInfo));

        // Returned so the caller can extend or play the sequence.
        return sequence;
    }

    /// <summary>
    /// Copies every field of data2 into data1 and leaves data2 unchanged. Both arguments must be
    /// AtomicSymbolData, or the cast throws. Strings are immutable, so a later copy into one object
    /// cannot change another.
    /// </summary>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {
        ((AtomicSymbolData)data1).InfoId = ((AtomicSymbolData)data2).InfoId;
        ((AtomicSymbolData)data1).AtomicSymbol = ((AtomicSymbolData)data2).AtomicSymbol;
        ((AtomicSymbolData)data1).AtomicWeight = ((AtomicSymbolData)data2).AtomicWeight;
        ((AtomicSymbolData)data1).Japanese = ((AtomicSymbolData)data2).Japanese;
        ((AtomicSymbolData)data1).English = ((AtomicSymbolData)data2).English;
        ((AtomicSymbolData)data1).Hiragana = ((AtomicSymbolData)data2).Hiragana;
    }
}

/*
 * Supplies a memory-card game with prefecture cards read from a database table, and handles their
 * layout, scoring and animations. LoadCardData fills cardDataSet, and SetCardData then builds copy
 * groups from it, shuffles them and binds one record to each card object. Values are moved between
 * records by copying fields with ExchangeData, so a swap always takes three copies through a spare
 * record. BuildTextComponent writes the chosen language into each record's cardContents, and
 * DisplayDetailDisplay later reads it to fill the detail panel that SetDetailDisplay laid out.
 * Scoring keeps regionCombo and previousRegion between matches, and the time bonus uses
 * preMatchupTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Data;
using UnityEngine.UI;

public class JPNPrefectureSet : ACardSet
{
    /// <summary>
    /// Source records, one per table row; ShuffleCardData reorders it in place and SetCardData
    /// reads it by index when building card groups.
    /// </summary>
    private JPNPrefectureData[] cardDataSet;
    /// <summary>
    /// Counts how many matches in a row shared the same English region name;
    /// GetPointsAndDoMessageAnimation resets it to 0 when the region changes.
    /// </summary>
    private int regionCombo = 0;
    /// <summary>
    /// English region of the last matched card, compared against the next match to extend or reset
    /// regionCombo.
    /// </summary>
    private string previousRegion = string.Empty;

    public JPNPrefectureSet()
    {
        // The query is set before Initialize runs; LoadCardData later executes it.
        queryStatement = "SELECT * FROM jprefecture";
        regionCombo = 0;
        Initialize();
    }

    // データベースの読み込み
    public override ICardSet LoadCardData()
    {
        // Each column below is cast directly, so a database null or a column of another type
        // throws InvalidCastException instead of being skipped.
        DataTable dt = sqlDB.ExecuteQuery(queryStatement);

        int maxLength = dt.Rows.Count;

        // The array is sized to the row count, so every row gets a slot and the indices line up
        // with row order.
        cardDataSet = new JPNPrefectureData[dt.Rows.Count];
        int loopCount = 0;

        // データを配列に格納
        foreach (DataRow row in dt.Rows)
        {
            if (loopCount < maxLength)
            {
                cardDataSet[loopCount] = new JPNPrefectureData
                {
                    InfoId = (int)row["InfoId"],
                    Japanese = (string)row["Japanese"],
                    English = (string)row["English"],
                    Hiragana = (string)row["Hiragana"],
                    PrefecturalDivisions_JPN = (string)row["PrefecturalDivisions_JPN"],
                    PrefecturalDivisions_ENG = (string)row["PrefecturalDivisions_ENG"],
                    PrefecturalDivisions_HGN = (string)row["PrefecturalDivisions_HGN"],
                    Capital_JPN = (string)row["Capital_JPN"],
                    Capital_ENG = (string)row["Capital_ENG"],
                    Capital_HGN = (string)row["Capital_HGN"],
                    LandArea = (double)row["LandArea"],
                    Population = (int)row["Population"],
                    FilePath = (string)row["FilePath"],
                    Region_JPN = (string)row["Region_JPN"],
                    Region_ENG = (string)row["Region_ENG"],
                    Region_HGN = (string)row["Region_HGN"],
                    NumberOfMunicipalities = (int)row["NumberOfMunicipalities"],
                };
            }
            else
            {
                break;
            }
            loopCount++;
        }
        // Returning the set itself lets callers chain this call with ShuffleCardData.
        return this;
    }

    // 情報表示オブジェクトのセット
    public override void SetDetailDisplay(GameObject go)
    {
        GameObject tempGameObject = null;
        GameObject tempMapGameObject = null;

        Image tempImage = null;
        Image tempMapImage = null;

        // Applies the shared frame styling to the seven named text children; the Find calls below
        // expect children with exactly these names to exist afterwards.
        SetupCardFrameComponents(go.transform, "_prefecturename", Color.black, new Color32(0, 80, 80, 255), TextAnchor.UpperCenter);
        SetupCardFrameComponents(go.transform, "_capitalname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_regionname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_landarea", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_population", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_municipalitieslabel", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_municipalities", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);

        // Arguments after the Text are font size, width, height, x, y and colour, placing each
        // field on the detail panel.
        SetTextComponentSize(go.transform.Find("_prefecturename").GetComponent<Text>(), 100, 638, 245, -220, 121, new Color32(127, 255, 127, 255));
        SetTextComponentSize(go.transform.Find("_capitalname").GetComponent<Text>(), 50, 638, 83, -220, -50, new Color32(65, 105, 225, 255));
        SetTextComponentSize(go.transform.Find("_regionname").GetComponent<Text>(), 40, 225, 72, 311, -121, new Color32(235, 216, 66, 255));
        SetTextComponentSize(go.transform.Find("_landarea").GetComponent<Text>(), 40, 280, 72, -220, -127, new Color32(127, 191, 255, 255));
        SetTextComponentSize(go.transform.Find("_population").GetComponent<Text>(), 40, 280, 72, -220, -199, new Color32(16, 195, 150, 255));
        SetTextComponentSize(go.transform.Find("_municipalitieslabel").GetComponent<Text>(), 40, 280, 50, 258, -193, new Color32(239, 217, 206, 255));
        SetTextComponentSize(go.transform.Find("_municipalities").GetComponent<Text>(), 40, 122, 50, 459, -193, new Color32(239, 217, 206, 255));

        go.transform.Find("_prefecturename").GetComponent<Text>().enabled = true;
        go.transform.Find("_capitalname").GetComponent<Text>().enabled = true;
        go.transform.Find("_regionname").GetComponent<Text>().enabled = true;
        go.transform.Find("_landarea").GetComponent<Text>().enabled = true;
        go.transform.Find("_population").GetComponent<Text>().enabled = true;
        go.transform.Find("_municipalitieslabel").GetComponent<Text>().enabled = true;
        go.transform.Find("_municipalities").GetComponent<Text>().enabled = true;

        // The label text comes from the LocalizedLanguageManager on the object named GameManager,
        // so that object must exist in the scene.
        go.transform.Find("_municipalitieslabel").GetComponent<Text>().text = 
            GameObject.Find("GameManager")
                .GetComponent<LocalizedLanguageManager>()
                .GetLocalizedString("municipalities");

        // The map image is created on first use and reused after that, so calling this more than
        // once does not add duplicate children.
        if (go.transform.Find("_prefecturemap") == null) 
        {
            tempGameObject = new GameObject("_prefecturemap");

            tempGameObject.transform.SetParent(go.transform, false);
            tempGameObject.transform.localScale = new Vector3(1, 1, 1);
            tempImage = tempGameObject.AddComponent<Image>();
        }
        else 
        {
            tempGameObject = go.transform.Find("_prefecturemap").gameObject;
            tempImage = tempGameObject.GetComponent<Image>();
        }

        // The sprite is cleared here and only filled in by DisplayDetailDisplay, which loads it
        // from the record's FilePath.
        tempImage.GetComponent<Image>().sprite = null;
        tempImage.raycastTarget = false;
        tempImage.preserveAspect = true;
        tempImage.enabled = true;
        tempImage.rectTransform.sizeDelta = new Vector2(400, 300);
        tempImage.rectTransform.localPosition = new Vector2(311, 78);
    }

    // データベースの取得順に詳細表示オブジェクトに情報を配置する
    public override void DisplayDetailDisplay(GameObject go, ACardData cardData)
    {
        // The branch follows the language that BuildTextComponent wrote into the record, so
        // records that never passed through SetCardData keep whatever cardContents they had and
        // may fill none of these three fields.
        switch(((JPNPrefectureData)cardData).cardContents)
        {
            case CardContents.JJ:
                // The Japanese name is joined to its division suffix with no space, while the
                // English and Hiragana names below get a space between them.
                go.transform.Find("_prefecturename").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Japanese + ((JPNPrefectureData)cardData).PrefecturalDivisions_JPN;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Region_JPN;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Capital_JPN;
                break;
            case CardContents.EE:
                go.transform.Find("_prefecturename").GetComponent<Text>().text = ((JPNPrefectureData)cardData).English + " " + ((JPNPrefectureData)cardData).PrefecturalDivisions_ENG;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Region_ENG;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Capital_ENG;
                break;
            case CardContents.HH:
                go.transform.Find("_prefecturename").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Hiragana + " " + ((JPNPrefectureData)cardData).PrefecturalDivisions_HGN;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Region_HGN;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Capital_HGN;
                break;
        }

        // Land area is shown with the square-kilometre sign appended; population and municipality
        // count use plain ToString.
        go.transform.Find("_landarea").GetComponent<Text>().text = ((JPNPrefectureData)cardData).LandArea.ToString() + "㎢"; 
        go.transform.Find("_population").GetComponent<Text>().text = ((JPNPrefectureData)cardData).Population.ToString();
        go.transform.Find("_municipalities").GetComponent<Text>().text = ((JPNPrefectureData)cardData).NumberOfMunicipalities.ToString();

        // Expects the _prefecturemap child that SetDetailDisplay creates; without that call first,
        // Find returns null and this line throws.
        go.transform.Find("_prefecturemap").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/JPN_prefecture/" + ((JPNPrefectureData)cardData).FilePath);
        go.gameObject.SetActive(true);
    }

    public override ICardSet ShuffleCardData()
    {
        // Spare record that holds one side of each three-step swap, because ExchangeData copies
        // fields and does not swap them.
        JPNPrefectureData tempSwapCardData = new JPNPrefectureData();
        System.Random random = new System.Random();

        for (int i = 0; i < cardDataSet.Length; i++)
        {
            // Random.Next(n) returns 0 to n-1, so target is always a valid index, and it can equal
            // i, which leaves the order as it was.
            int target = random.Next(cardDataSet.Length);

            // Swap in three copies: i into the spare record, target into i, then the spare record
            // into target.
            ExchangeData(tempSwapCardData, cardDataSet[i]);

            ExchangeData(cardDataSet[i], cardDataSet[target]);

            ExchangeData(cardDataSet[target], tempSwapCardData);
        }

        // This pass and the next use fixed seeds, so for a given array length they apply the same
        // index sequence on every call; the final order still differs because the first pass uses
        // a time-based seed.
        System.Random seedRandom = new System.Random(1000);

        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int target = seedRandom.Next(cardDataSet.Length);

            ExchangeData(tempSwapCardData, cardDataSet[i]);

            ExchangeData(cardDataSet[i], cardDataSet[target]);

            ExchangeData(cardDataSet[target], tempSwapCardData);
        }

        seedRandom = new System.Random(2000);

        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int target = seedRandom.Next(cardDataSet.Length);

            ExchangeData(tempSwapCardData, cardDataSet[i]);

            ExchangeData(cardDataSet[i], cardDataSet[target]);

            ExchangeData(cardDataSet[target], tempSwapCardData);
        }

        return this;
    }

    /// <summary>
    /// Copies the listed fields of data2 into data1 and leaves data2 unchanged; both arguments must
    /// be JPNPrefectureData or the casts throw.
    /// </summary>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {
        ((JPNPrefectureData)data1).InfoId = ((JPNPrefectureData)data2).InfoId;
        ((JPNPrefectureData)data1).Japanese = ((JPNPrefectureData)data2).Japanese;
        ((JPNPrefectureData)data1).English = ((JPNPrefectureData)data2).English;
        ((JPNPrefectureData)data1).Hiragana = ((JPNPrefectureData)data2).Hiragana;

        ((JPNPrefectureData)data1).PrefecturalDivisions_JPN = ((JPNPrefectureData)data2).PrefecturalDivisions_JPN;
        ((JPNPrefectureData)data1).PrefecturalDivisions_ENG = ((JPNPrefectureData)data2).PrefecturalDivisions_ENG;
        ((JPNPrefectureData)data1).PrefecturalDivisions_HGN = ((JPNPrefectureData)data2).PrefecturalDivisions_HGN;

        ((JPNPrefectureData)data1).Capital_JPN = ((JPNPrefectureData)data2).Capital_JPN;
        ((JPNPrefectureData)data1).Capital_ENG = ((JPNPrefectureData)data2).Capital_ENG;
        ((JPNPrefectureData)data1).Capital_HGN = ((JPNPrefectureData)data2).Capital_HGN;

        ((JPNPrefectureData)data1).LandArea = ((JPNPrefectureData)data2).LandArea;
        ((JPNPrefectureData)data1).Population = ((JPNPrefectureData)data2).Population;
        ((JPNPrefectureData)data1).FilePath = ((JPNPrefectureData)data2).FilePath;

        ((JPNPrefectureData)data1).Region_JPN = ((JPNPrefectureData)data2).Region_JPN;
        ((JPNPrefectureData)data1).Region_ENG = ((JPNPrefectureData)data2).Region_ENG;
        ((JPNPrefectureData)data1).Region_HGN = ((JPNPrefectureData)data2).Region_HGN;

        ((JPNPrefectureData)data1).NumberOfMunicipalities = ((JPNPrefectureData)data2).NumberOfMunicipalities;
        ((JPNPrefectureData)data1).cardContents = ((JPNPrefectureData)data2).cardContents;
    }

    /// <summary>
    /// For each index in cardSetList, writes 2, 3 or 4 fresh copies of that record into consecutive
    /// slots, one after another. Example: with ThreeCards and a list of [5, 9], slots 0 to 2 copy
    /// record 5 and slots 3 to 5 copy record 9. The list count times the group size has to fit the
    /// array; otherwise the dataIndex + n writes run past its end.
    /// </summary>
    private void GenerateCardData(List<int> cardSetList, JPNPrefectureData[] tempCardData, int cardsLength)
    {
        int dataIndex = 0;

        foreach (int loopNum in cardSetList)
        {
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    // New objects are made per slot so that copies in one group are separate
                    // records and can hold their own cardContents.
                    tempCardData[dataIndex] = new JPNPrefectureData();
                    tempCardData[dataIndex + 1] = new JPNPrefectureData();

                    ExchangeData(tempCardData[dataIndex], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 1], cardDataSet[loopNum]);

                    dataIndex += 2;
                    break;

                case ASetOfCard.ThreeCards:
                    tempCardData[dataIndex] = new JPNPrefectureData();
                    tempCardData[dataIndex + 1] = new JPNPrefectureData();
                    tempCardData[dataIndex + 2] = new JPNPrefectureData();

                    ExchangeData(tempCardData[dataIndex], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 1], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 2], cardDataSet[loopNum]);

                    dataIndex += 3;
                    break;

                case ASetOfCard.FourCards:
                    tempCardData[dataIndex] = new JPNPrefectureData();
                    tempCardData[dataIndex + 1] = new JPNPrefectureData();
                    tempCardData[dataIndex + 2] = new JPNPrefectureData();
                    tempCardData[dataIndex + 3] = new JPNPrefectureData();

                    ExchangeData(tempCardData[dataIndex], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 1], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 2], cardDataSet[loopNum]);
                    ExchangeData(tempCardData[dataIndex + 3], cardDataSet[loopNum]);

                    dataIndex += 4;
                    break;
            }
        }
    }

    /// <summary>
    /// Mixes the card array in two stages. Four rounds swap random index pairs drawn from two
    /// generators, and a final pass swaps each position with a random one. Each generator's seed is
    /// drawn from a time-seeded randomizer, so the order differs between calls.
    /// </summary>
    private void ShuffleCard(JPNPrefectureData[] tempCardData)
    {
        JPNPrefectureData tempSwapCardData = new JPNPrefectureData();
        System.Random randomizer = new System.Random();
        System.Random seedRandom = new System.Random(randomizer.Next(500));
        System.Random seedRandom2 = new System.Random(randomizer.Next(1000));

        int target, target2;

        for (int loopHalf = 0; loopHalf < 4; loopHalf++)
        {
            // Both seeds are redrawn every round, from 0 to 1999 and from 2000 to 2499, so the two
            // generators never start from the same seed.
            seedRandom = new System.Random(randomizer.Next(2000));
            seedRandom2 = new System.Random(randomizer.Next(2000, 2500));

            for (int i = 0; i < tempCardData.Length; i++)
            {
                target = seedRandom.Next(tempCardData.Length);
                target2 = seedRandom2.Next(tempCardData.Length);

                // Equal indices skip the swap, since copying a slot onto itself changes nothing.
                if (target != target2)
                {
                    ExchangeData(tempSwapCardData, tempCardData[target]);
                    ExchangeData(tempCardData[target], tempCardData[target2]);
                    ExchangeData(tempCardData[target2], tempSwapCardData);
                }
            }
        }

        // The last pass visits every position once, so each card is moved at least potentially
        // after the paired rounds.
        seedRandom = new System.Random(randomizer.Next(2500, 3000));

        for (int i = 0; i < tempCardData.Length; i++)
        {
            target = seedRandom.Next(tempCardData.Length);

            if (target != i)
            {
                ExchangeData(tempSwapCardData, tempCardData[i]);
                ExchangeData(tempCardData[i], tempCardData[target]);
                ExchangeData(tempCardData[target], tempSwapCardData);
            }
        }
    }

    // カードデータセット配置
    public override void SetCardData(GameObject[] Cards)
    {
        List<int> cardSetList = new List<int>();
        int dataIndex = 0;

        // GenerateCardSet returns indices into cardDataSet, one for each group of matching cards
        // to place.
        cardSetList = GenerateCardSet(cardDataSet);

        JPNPrefectureData[] tempCardData = new JPNPrefectureData[Cards.Length];
        // maxCardNumber has to be set before the loop below, because SetTextComponentSize picks
        // the font and box size from it.
        maxCardNumber = tempCardData.Length;

        // A list whose count times the group size is smaller than Cards.Length leaves the trailing
        // slots null, and Initialize then receives null for those cards.
        GenerateCardData(cardSetList, tempCardData, Cards.Length);

        ShuffleCard(tempCardData);

        List<int> processedNumberList = new List<int>();

        foreach (JPNPrefectureData data in tempCardData)
        {
            // Cards must each carry a JPNPrefectureInfo component; the card and its record are
            // paired by the shared dataIndex.
            Cards[dataIndex].GetComponent<JPNPrefectureInfo>().Initialize(data);

            SetTextComponent(Cards[dataIndex], processedNumberList, data, dataIndex);
            SetupBackImage(processedNumberList, data, Cards[dataIndex].GetComponent<JPNPrefectureInfo>().gameObject);

            // In debug or fully visible mode the card shows the blank face at once; otherwise the
            // card manager puts the back on it.
            if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            {
                Cards[dataIndex].GetComponent<JPNPrefectureInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            }
            else 
            {
                cardManager.SetCardBack(Cards[dataIndex].GetComponent<JPNPrefectureInfo>());
            }

            dataIndex++;
        }
    }

    // テキスト描画成分
    private void SetTextComponent(GameObject targetCard, List<int> processedNumberList, JPNPrefectureData jpfd, int i)
    {
        // Each card gets a child named cardText, which the facing and disappearing animations
        // later look up by that name.
        Text tempText = AddAndSetTextComponent("cardText", targetCard,
             isSupportRichText: true, 
             isRaycastTarget: false, 
             textAnchor: TextAnchor.MiddleCenter, 
             color: Color.black);

        SetTextComponentSize(CurrentSetting.cardContents, tempText);

        // This also stamps the chosen language onto the record, which DisplayDetailDisplay later
        // depends on.
        BuildTextComponent(CurrentSetting.cardContents, processedNumberList, jpfd, i, targetCard, tempText);

        // Text starts visible only in debug or fully visible mode, and even then not when
        // image-only cards are chosen; in normal play it is hidden until the card is turned face
        // up.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            if (CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
            {
                tempText.enabled = false;
            }
            else
            {
                tempText.enabled = true;
            }
        }
        else
        {
            tempText.enabled = false;

        }
    }

    /// <summary>
    /// Only layouts of 24, 36 and 48 cards are sized; any other count leaves the text component's
    /// font and box unchanged. Detail-display mode uses smaller boxes than plain mode, for example
    /// 145 by 125 against 190 by 155 at 24 cards.
    /// </summary>
    private void SetTextComponentSize(CardContents cardContents, Text text)
    {
        if (CurrentSetting.isDetailDisplay)
        {
            switch (maxCardNumber)
            {
                case 24:
                    text.fontSize = 45;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(145, 125);
                    break;
                case 36:
                    text.fontSize = 42;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(130, 115);
                    break;
                case 48:
                    text.fontSize = 40;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(120, 100);
                    break;
            }
        }
        else
        {
            switch (maxCardNumber)
            {
                case 24:
                    text.fontSize = 50;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(190, 155);
                    break;
                case 36:
                    text.fontSize = 45;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(160, 125);
                    break;
                case 48:
                    text.fontSize = 35;
                    text.rectTransform.localPosition = new Vector2(0, 0);
                    text.rectTransform.sizeDelta = new Vector2(120, 120);
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the card face to the name in the chosen language and records that language on the
    /// record; a value outside JJ, EE and HH leaves both unchanged.
    /// </summary>
    private void BuildTextComponent(CardContents cardContents, List<int> processedNumberList, JPNPrefectureData jpfd, int i, GameObject targetCard, Text text)
    {
        switch(cardContents)
        {
            case CardContents.JJ:
                jpfd.cardContents = CardContents.JJ;
                text.text = jpfd.Japanese;
                break;
            case CardContents.EE:
                jpfd.cardContents = CardContents.EE;
                text.text = jpfd.English;
                break;
            case CardContents.HH:
                jpfd.cardContents = CardContents.HH;
                text.text = jpfd.Hiragana;
                break;
        }
    }

    /// <summary>
    /// 一致時に加算されるポイントの算出
    /// </summary>
    /// <returns>加算されるポイント</returns>
    public override int GetPointsAndDoMessageAnimation(int comboCount)
    {
        int points;
        int passedSeconds;
        int timeBonus = 50;
        int regionBonus = 50;

        // The opened cards passed depend on the group size, and any size other than three or four
        // falls back to the pair case.
        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.ThreeCards:
                points = CalculatePoints(
                    CardManager.openedCard_01.GetComponent<ACardInfo>(),
                    CardManager.openedCard_02.GetComponent<ACardInfo>(),
                    CardManager.openedCard_03.GetComponent<ACardInfo>());
                break;
            case ASetOfCard.FourCards:
                points = CalculatePoints(
                    CardManager.openedCard_01.GetComponent<ACardInfo>(),
                    CardManager.openedCard_02.GetComponent<ACardInfo>(),
                    CardManager.openedCard_03.GetComponent<ACardInfo>(),
                    CardManager.openedCard_04.GetComponent<ACardInfo>());
                break;
            default:
                points = CalculatePoints(
                    CardManager.openedCard_01.GetComponent<ACardInfo>(),
                    CardManager.openedCard_02.GetComponent<ACardInfo>());
                break;
        }

        Color white = Color.white;

        // Whole seconds since the previous match, truncated by the int cast, measured against
        // preMatchupTime.
        passedSeconds = (int)(ts.elapsedTime - preMatchupTime);

        // The first message carries no text; the second shows the base points multiplied by
        // comboCount.
        MakeMessagePrefab(comboCount, string.Empty, white, 0, 400, 200, 0, 300, 2, new Color32(0, 0, 0, 255), 2, 3.5f, 1f, 0f, 0f, DoTweenMode.DoMoveY);
        MakeMessagePrefab(comboCount, "+ <size=65>" + points * comboCount + "</size> pts", white, 0, 400, 200, 0, 200, 2, new Color32(0, 0, 0, 255), 2, 2.5f, 1f, 0f, 0f, DoTweenMode.DoMoveY);

        // Fully visible mode cuts both bonus rates from 50 to 10 points.
        if (CurrentSetting.isCompletelyVisible)
        {
            regionBonus = 10;
            timeBonus = 10;
        }

        // A time bonus applies only after a previous match and when 1 to 4 seconds have passed.
        // Example: 2 seconds at rate 50 gives (5 - 2) * 50 = 150. In every other case
        // passedSeconds is forced to 5, so the bonus term in the return becomes 0.
        if (preMatchupTime != 0 && passedSeconds < 5 && passedSeconds >= 1)
        {
            MakeMessagePrefab(comboCount, 
                              "Time Bonus + <size=45>" + (5 - passedSeconds) * timeBonus + "</size> pts", 
                              white, 30, 400, 200, 0, 100, 2, new Color32(0, 0, 0, 255), 2, 1.5f, 1f, 0f, 0f, DoTweenMode.DoMoveY);
        }
        else 
        {
            passedSeconds = 5;
        }

        // Only the first opened card's region is compared, because every card in a matched group
        // is a copy of the same record.
        if (((JPNPrefectureData)CardManager.openedCard_01.GetComponent<ACardInfo>().CardData).Region_ENG == previousRegion)
        {
            // Example: three matches in a row from one region give regionCombo 0, then 1, then 2,
            // so the region bonus grows from 0 to 50 to 100 at rate 50.
            regionCombo++;
        }
        else 
        {
            regionCombo = 0;
        }

        if (regionCombo > 0)
        {
            MakeMessagePrefab(comboCount, 
                              "Region <size=45>" + regionCombo + "</size>Combo <size=45>" + regionBonus * regionCombo + "</size> pts", 
                              white, 30, 400, 200, 0, 0, 2, new Color32(0, 0, 0, 255), 2, 0.5f, 1f, 0f, 0f, DoTweenMode.DoMoveY);
        }

        // Stored after the comparison so that the next match is compared with this one.
        previousRegion = ((JPNPrefectureData)CardManager.openedCard_01.GetComponent<ACardInfo>().CardData).Region_ENG;

        // Stored last so that the next call measures its time bonus from this match.
        preMatchupTime = ts.elapsedTime;

        // Example: base points 10, comboCount 2, 2 seconds passed and regionCombo 1 at full rates
        // give 20 + 150 + 50 = 220.
        return (points * comboCount) + 
               ((5 - passedSeconds) * timeBonus) + 
               (regionBonus * regionCombo);
    }

    public override GameObject InitializeAdditionalInformationObject(GameObject targetGameObject)
    {
        targetGameObject.GetComponent<Image>().color = new Color32(0, 104, 83, 200);
        RectTransform parentRect = targetGameObject.GetComponent<RectTransform>();
        parentRect.sizeDelta = new Vector2(1080, 1200);
        parentRect.localPosition = new Vector2(0, -203);
        // A zero scale hides the panel until other code scales it up; the children below also
        // start disabled.
        parentRect.transform.localScale = new Vector3(0, 0, 0);

        GameObject childImageGameObject = new GameObject("background");
        childImageGameObject.transform.SetParent(parentRect, false);
        RectTransform childImageRect = childImageGameObject.AddComponent<RectTransform>();
        childImageRect.sizeDelta = new Vector2(1030, 1150);
        childImageRect.localPosition = new Vector2(0, 0);

        Image childImage = childImageGameObject.AddComponent<Image>();
        childImage.color = new Color32(150, 150, 150, 180);
        childImage.raycastTarget = false;
        childImage.enabled = false;

        GameObject childTextGameObject = new GameObject("addInfoText");
        // The text is parented to the panel itself and not to the background, and it is the only
        // Text child here, so GetComponentInChildren<Text> finds it in the methods below.
        childTextGameObject.transform.SetParent(targetGameObject.transform, false);

        Text childText = childTextGameObject.AddComponent<Text>();
        childText.alignment = TextAnchor.UpperLeft;
        childText.supportRichText = true;
        childText.fontSize = 20;

        // Uses the first font found among loaded resources, so the text needs at least one Font to
        // be loaded.
        childText.font = Resources.FindObjectsOfTypeAll<Font>()[0];

        childText.color = Color.white;
        childText.raycastTarget = false;
        childText.enabled = false;

        Outline labelOutLine = childTextGameObject.AddComponent<Outline>();
        labelOutLine.effectColor = new Color32(0, 0, 0, 255);
        labelOutLine.effectDistance = new Vector2(0.3f, -0.3f);
        RectTransform childTextRect = childText.GetComponent<RectTransform>();
        childTextRect.sizeDelta = new Vector2(1010, 1130);
        childTextRect.localPosition = new Vector2(0, 0);

        return targetGameObject;
    }

    public override GameObject GetAdditionalInformationObject(GameObject targetGameObject, ACardData targetData)
    { 
        targetGameObject.transform.Find("background").GetComponent<Image>().enabled = true;
        // Shows the record's additional text; the panel must have been prepared by
        // InitializeAdditionalInformationObject so that the background child exists.
        targetGameObject.GetComponentInChildren<Text>().text = ((JPNPrefectureData)targetData).AddInfoText;
        targetGameObject.GetComponentInChildren<Text>().enabled = true; 

        return targetGameObject;
    }

    /// <summary>
    /// Undoes GetAdditionalInformationObject, and also disables the panel's own Image and sets its
    /// scale back to zero.
    /// </summary>
    public override void CloseAdditionalInformationObject(GameObject targetGameObject)
    {
        targetGameObject.transform.Find("background").GetComponent<Image>().enabled = false;
        targetGameObject.GetComponentInChildren<Text>().enabled = false;
        targetGameObject.GetComponent<Image>().enabled = false;
        targetGameObject.GetComponent<RectTransform>().transform.localScale = new Vector3(0, 0, 0);
    }

    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {
        // Dummy cards get a separate sprite and skip the text handling, since only real cards are
        // assumed to carry a cardText child.
        if (!cardInfo.isDummy)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            // In normal play the text appears when the card turns over, unless image-only mode is
            // on; in visible modes it stays as SetTextComponent set it, except that it is forced
            // off in fully visible image-only mode.
            if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
            {
                if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
                {
                    cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = true;
                }
            }
            else
            {
                if (CurrentSetting.isCompletelyVisible && CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
                {
                    cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
                }
            }
        }
        else
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");
        }

        // In debug or fully visible mode an opened card is marked by half transparency instead of
        // by revealing its face; DoFacingDownAnimation sets it back to opaque.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        // Mirrors DoFacingupAnimation so that text shown on turning over is hidden again when the
        // card turns back.
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
            {
                cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
            }
        }
        else
        {
            if (CurrentSetting.isCompletelyVisible && CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
            {
                cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
            }
        }

        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    {
        Image image = cardInfo.gameObject.GetComponent<Image>();
        Text text = null;
        // text stays null in image-only mode, and that is the only branch below that does not fade
        // the text.
        if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
        {
            text = cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>();
        }

        // Each branch scales the card to twice its size while fading it out over 0.3 seconds, then
        // calls FinishAnimation on the card when the sequence completes.
        if (CurrentSetting.isWithImages && !CurrentSetting.isImageOnly)
        {
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(2f, 2f, 2f), 0.3f))
            .Join(DOTween.ToAlpha(
                () => image.color,
                color => image.color = color,
                0,
                0.3f
             ))
            .Join(DOTween.ToAlpha(
                () => text.color,
                color => text.color = color,
                0,
                0.3f
            ))
            .OnComplete(() => { aCardAnimation.FinishAnimation(cardInfo); });
        }
        else if (!CurrentSetting.isWithImages)
        {
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(2f, 2f, 2f), 0.3f))
            .Join(DOTween.ToAlpha(
                () => image.color,
                color => image.color = color,
                0,
                0.3f
             ))
            .Join(DOTween.ToAlpha(
                () => text.color,
                color => text.color = color,
                0,
                0.3f
            ))
            .OnComplete(() => { aCardAnimation.FinishAnimation(cardInfo); });
        }
        else if(CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
        {
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(2f, 2f, 2f), 0.3f))
            .Join(DOTween.ToAlpha(
                () => image.color,
                color => image.color = color,
                0,
                0.3f
             ))
            .OnComplete(() => { aCardAnimation.FinishAnimation(cardInfo); });
        }
        // The same sequence is returned after the tweens are appended, so the caller can keep
        // building on it or play it.
        return sequence;
    }
}

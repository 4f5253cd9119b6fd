/*
 * Supplies national-flag cards for the matching game. The constructor fixes the query on the flag
 * table, and LoadCardData maps each row into cardDataSet. SetCardData builds the deal by copying
 * the chosen entries into one object per card, shuffling them, and attaching a text child and
 * optionally a flag image child. In mixed-language modes a shared list of processed InfoIds
 * assigns each copy its language and Kind. Scoring keeps regionCombo, previousRegion and
 * preMatchupTime between matches, and the remaining overrides drive the detail view, the
 * additional-information panel and the card animations.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 国旗ゲームモードのクラスです。
/// ACardSetを継承しています。
/// </summary>
public class NationalFlagSet : ACardSet
{
    /// <summary>
    /// 国旗ゲームモードのカードデータを格納する配列です。
    /// </summary>
    NationalFlagData[] cardDataSet = null;

    ///ゲームモードごとにデータベースからカードデータを取ってくるためのSQL文が異なるためSQL文を分けました!
    ///国旗ゲーム
    /// データベースから取得するデータ量に変化はないので、どのゲームモードでも成績欄、正規の問題シーン、フリーシーンで同じデータベースからアクセスし、SQL文を使用することとします。

    //abbreviationFlag国名略称
    bool abbreviationFlag = false;

    /// <summary>
    /// 国旗ゲームの問題作成用フラグです。
    /// 0 : 問題作成なし
    /// 1 : 今の「地域」と１つ前の「地域」が同じ
    /// 2 : 今の「地域」と１つ前の「地域」が異なる
    /// </summary>
    int regionCombo = 0;

    /// <summary>
    /// 前の問題カードの、国のある地域を格納します。
    /// </summary>
    string previousRegion = string.Empty;

    /// <summary>
    /// 国旗ゲームモードのゲームを始めるディレクターを作成するコンストラクタです。
    /// </summary>
    public NationalFlagSet()
    {
        // Set to true for this mode. The additional-information overrides further down build, fill
        // and close that panel.
        hasAdditionalInformation = true;

        //SQL文を記入していきます。
        queryStatement = "SELECT * FROM flag";

        // Starts the region streak at zero for each new instance.
        regionCombo = 0;

        // Called last, after queryStatement has been assigned.
        Initialize();

    }

    public override ICardSet LoadCardData()
    {

        // Loads every row of the flag table. The array matches the row count, so an empty table
        // yields an empty array.
        DataTable dt = sqlDB.ExecuteQuery(queryStatement);

        cardDataSet = new NationalFlagData[dt.Rows.Count];

        int i = 0;
        foreach (DataRow row in dt.Rows)
        {
            // The guard keeps writes inside the array sized to the row count. Every column is cast
            // straight to int or string, so a NULL value or a column of another type throws
            // InvalidCastException. cardContents is not read from the database; BuildTextComponent
            // sets it per card later.
            if (i < dt.Rows.Count)
            {
                cardDataSet[i] = new NationalFlagData
                {
                    InfoId = (int)row["InfoId"],
                    Japanese = (string)row["JapaneseName"],
                    English = (string)row["EnglishName"],
                    Hiragana = (string)row["Hiragana"],
                    Romaji = (string)row["Romaji"],
                    JapaneseAbbreviation = (string)row["JapaneseAbbreviation"],
                    EnglishAbbreviation = (string)row["EnglishAbbreviation"],
                    HiraganaAbbreviation = (string)row["HiraganaAbbreviation"],
                    RomajiAbbreviation = (string)row["RomajiAbbreviation"],
                    Kanji = (string)row["Kanji"],
                    JapaneseRegion = (string)row["JapaneseRegion"],
                    EnglishRegion = (string)row["EnglishRegion"],
                    HiraganaRegion = (string)row["HiraganaRegion"],
                    RomajiRegion = (string)row["RomajiRegion"],
                    JapaneseCapital = (string)row["JapaneseCapital"],
                    EnglishCapital = (string)row["EnglishCapital"],
                    HiraganaCapital = (string)row["HiraganaCapital"],
                    RomajiCapital = (string)row["RomajiCapital"],
                    Cordinates = (string)row["Cordinates"],
                    LandArea = (string)row["LandArea"],
                    Population = (string)row["Population"],
                    SurveyYear = (string)row["SurveyYear"],
                    FilePath = (string)row["FilePath"],
                    J_addInfo = (string)row["J_addInfo"],
                    E_addInfo = (string)row["E_addInfo"],
                    H_addInfo = (string)row["H_addInfo"],
                };
            }
            else {
                break;
            }
            i++;
        }

        return this;

    }

    /// <summary>
    /// 詳細解説をセットするためのコンポーネントを用意し、それぞれをセットするメソッドです。
    /// </summary>
    /// <param name="go">詳細解説をセットしたいゲームオブジェクトです。詳細解説枠を格納しているオブジェクトになります。</param>
    public override void SetDetailDisplay(GameObject go)
    {
        // Text fields are prepared first. The flag and map images follow; they are created on the
        // first call and reused afterwards.
        GameObject targetObject = null;
        Image targetImage = null;

        GameObject targetObject2 = null;
        Image targetImage2 = null;

        // Prepares seven detail text fields, each found by name under go. If one of these children
        // is missing, the Find and GetComponent chains below throw.
        SetupCardFrameComponents(go.transform, "_countryname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.UpperCenter);
        SetupCardFrameComponents(go.transform, "_regionname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_capitalname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_kanjiname", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_landarea", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_population", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_surveyyear", Color.black, new Color32(0, 80, 80, 255), TextAnchor.MiddleCenter);

        // Each text gets its own font size, box and color here. DisplayDetailDisplay later
        // overrides the font size of _countryname and _capitalname per card, depending on name
        // length.
        SetTextComponentSize(go.transform.Find("_countryname").GetComponent<Text>(), 50, 650, 505, -204, -20, new Color32(127, 255, 127, 255));
        SetTextComponentSize(go.transform.Find("_regionname").GetComponent<Text>(), 40, 330, 50, -48, -122, new Color32(65, 105, 225, 255));
        SetTextComponentSize(go.transform.Find("_capitalname").GetComponent<Text>(), 40, 650, 90, -208, -31, new Color32(235, 216, 66, 255));
        SetTextComponentSize(go.transform.Find("_kanjiname").GetComponent<Text>(), 40, 330, 50, -48, -180, new Color32(127, 191, 255, 255));
        SetTextComponentSize(go.transform.Find("_landarea").GetComponent<Text>(), 40, 300, 50, -390, -122, new Color32(16, 195, 150, 255));
        SetTextComponentSize(go.transform.Find("_population").GetComponent<Text>(), 40, 300, 50, -390, -180, new Color32(239, 217, 206, 255));
        SetTextComponentSize(go.transform.Find("_surveyyear").GetComponent<Text>(), 35, 100, 50, -390, -235, new Color32(255, 189, 86, 255));



        go.transform.Find("_countryname").GetComponent<Text>().enabled = true;
        go.transform.Find("_regionname").GetComponent<Text>().enabled = true;
        go.transform.Find("_capitalname").GetComponent<Text>().enabled = true;
        go.transform.Find("_kanjiname").GetComponent<Text>().enabled = true;
        go.transform.Find("_landarea").GetComponent<Text>().enabled = true;
        go.transform.Find("_population").GetComponent<Text>().enabled = true;
        go.transform.Find("_surveyyear").GetComponent<Text>().enabled = true;

        // _flag is created only when it is absent, so repeated opens of the detail view do not
        // stack extra image children. SetParent with false keeps the new object's local layout
        // values relative to go.
        if (go.transform.Find("_flag") == null)
        {
            targetObject = new GameObject("_flag");
            targetObject.transform.SetParent(go.transform, false);
            targetObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            targetImage = targetObject.AddComponent<Image>();
        }
        else {
            targetObject = go.transform.Find("_flag").gameObject;
            targetImage = targetObject.GetComponent<Image>();
        }
        // The sprite is cleared so no previous flag shows until DisplayDetailDisplay loads the new
        // one. raycastTarget is off, so the image does not take pointer hits.
        targetImage.GetComponent<Image>().sprite = null;
        targetImage.raycastTarget = false;
        targetImage.preserveAspect = true;
        targetImage.enabled = true;


        // Applies the same create-or-reuse step to the _map image.
        if (go.transform.Find("_map") == null) {
            targetObject2 = new GameObject("_map");
            targetObject2.transform.SetParent(go.transform, false);
            targetObject2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            targetImage2 = targetObject2.AddComponent<Image>();
        }
        else {
            targetObject2 = go.transform.Find("_map").gameObject;
            targetImage2 = targetObject2.GetComponent<Image>();
        }
        targetImage2.GetComponent<Image>().sprite = null;
        targetImage2.raycastTarget = false;
        targetImage2.preserveAspect = true;
        targetImage2.enabled = true;

        // Fixed boxes place the flag at the upper right and the map below it. preserveAspect keeps
        // both pictures unstretched inside these boxes.
        targetImage.rectTransform.sizeDelta = new Vector2(300, 200);
        targetImage.rectTransform.localPosition = new Vector2(338, 132);

        targetImage2.rectTransform.sizeDelta = new Vector2(400, 260);
        targetImage2.rectTransform.localPosition = new Vector2(327, -115);

    }

    /// <summary>
    /// 詳細解説が表示された時に、各枠にデータをセットするメソッドです。
    /// </summary>
    /// <param name="go">詳細解説に関する情報をセットしたいゲームオブジェクトです。詳細解説枠を格納しているオブジェクトになります。</param>
    /// <param name="cardData">解説情報をセットしたいカードデータです。</param>
    public override void DisplayDetailDisplay(GameObject go, ACardData cardData)
    {
        //ここから国名のテキストセット
        switch (((NationalFlagData)cardData).cardContents) {
            // The language comes from the card's own cardContents, which BuildTextComponent set to
            // JJ, EE, HH or RR. In mixed modes each card therefore shows its detail in the
            // language it was dealt in. Any other value skips the switch and leaves the name,
            // region and capital fields unchanged.
            case CardContents.JJ:
                // Longer names get smaller type. A Japanese name of 20 characters or fewer uses
                // size 70, and longer ones use 50. A capital of 15 or fewer uses 50, otherwise 40.
                if (((NationalFlagData)cardData).Japanese.Length <= 20)
                {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 70;
                }
                else {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 50;
                }

                if (((NationalFlagData)cardData).JapaneseCapital.Length <= 15)
                {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 50;
                }
                else {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 40;
                }

                go.transform.Find("_countryname").GetComponent<Text>().text = ((NationalFlagData)cardData).Japanese;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((NationalFlagData)cardData).JapaneseRegion;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((NationalFlagData)cardData).JapaneseCapital;


                break;
            case CardContents.EE:

                // English names allow more characters before shrinking: 35 for the country and 25
                // for the capital.
                if (((NationalFlagData)cardData).English.Length <= 35)
                {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 70;
                }
                else {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 50;
                }

                if (((NationalFlagData)cardData).EnglishCapital.Length <= 25)
                {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 50;
                }
                else {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 40;
                }

                go.transform.Find("_countryname").GetComponent<Text>().text = ((NationalFlagData)cardData).English;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((NationalFlagData)cardData).EnglishRegion;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((NationalFlagData)cardData).EnglishCapital;

                break;
            case CardContents.HH:

                // Hiragana uses the same 20 and 15 character limits as Japanese.
                if (((NationalFlagData)cardData).Hiragana.Length <= 20)
                {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 70;
                }
                else {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 50;
                }

                if (((NationalFlagData)cardData).HiraganaCapital.Length <= 15)
                {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 50;
                }
                else {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 40;
                }
                
                go.transform.Find("_countryname").GetComponent<Text>().text = ((NationalFlagData)cardData).Hiragana;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((NationalFlagData)cardData).HiraganaRegion;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((NationalFlagData)cardData).HiraganaCapital;

                break;
            case CardContents.RR:

                // Romaji uses the same 35 and 25 character limits as English.
                if (((NationalFlagData)cardData).Romaji.Length <= 35)
                {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 70;
                }
                else {
                    go.transform.Find("_countryname").GetComponent<Text>().fontSize = 50;
                }

                if (((NationalFlagData)cardData).RomajiCapital.Length <= 25)
                {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 50;
                }
                else {
                    go.transform.Find("_capitalname").GetComponent<Text>().fontSize = 40;
                }

                go.transform.Find("_countryname").GetComponent<Text>().text = ((NationalFlagData)cardData).Romaji;
                go.transform.Find("_regionname").GetComponent<Text>().text = ((NationalFlagData)cardData).RomajiRegion;
                go.transform.Find("_capitalname").GetComponent<Text>().text = ((NationalFlagData)cardData).RomajiCapital;


                break;

        }

        // These fields are the same in every language. The area gets the ㎢ suffix, and a
        // SurveyYear value X is shown as (X).
        go.transform.Find("_kanjiname").GetComponent<Text>().text = ((NationalFlagData)cardData).Kanji;
        go.transform.Find("_landarea").GetComponent<Text>().text = ((NationalFlagData)cardData).LandArea + "㎢";
        go.transform.Find("_population").GetComponent<Text>().text = ((NationalFlagData)cardData).Population;
        go.transform.Find("_surveyyear").GetComponent<Text>().text = "(" + ((NationalFlagData)cardData).SurveyYear + ")";

        // FilePath is used as a Resources path. If no sprite matches, Resources.Load returns null
        // and the image shows no flag.
        go.transform.Find("_flag").GetComponent<Image>().sprite = Resources.Load<Sprite>(((NationalFlagData)cardData).FilePath);

        // The map name is the third '/'-separated part of FilePath, so a path A/B/C loads
        // Images/worldmap/C_map. A FilePath with fewer than three parts throws
        // IndexOutOfRangeException at cn[2].
        string[] cn = ((NationalFlagData)cardData).FilePath.Split('/');

        go.transform.Find("_map").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/worldmap/" + cn[2] + "_map");


        // Activated only after every field and both images hold this card's data.
        go.gameObject.SetActive(true);
    }

    /// <summary>
    /// データベースから引っ張ってきた順に並んでいるカードデータの配列の中身をシャッフルするメソッドです。
    /// 毎回ゲームが始まるごとに、問題出題用のカードデータが作成されます。
    /// </summary>
    /// <returns></returns>
    public override ICardSet ShuffleCardData()
    {

        // Reorders cardDataSet in place by value: each swap copies fields through tempCardData, so
        // the array keeps its objects and only their contents move. A draw equal to i just copies
        // the entry onto itself.
        NationalFlagData tempCardData = new NationalFlagData();

        System.Random r1 = new System.Random();
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int target = r1.Next(cardDataSet.Length);
            ExchangeData(tempCardData, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[target]);
            ExchangeData(cardDataSet[target], tempCardData);
        }


        // r2 and r3 use the fixed seeds 1000 and 2000, so for a given array length these passes
        // repeat the same index sequence on every call. Only the first, unseeded pass differs
        // between calls.
        System.Random r2 = new System.Random(1000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int target = r2.Next(cardDataSet.Length);
            ExchangeData(tempCardData, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[target]);
            ExchangeData(cardDataSet[target], tempCardData);
        }


        System.Random r3 = new System.Random(2000);
        for (int i = 0; i < cardDataSet.Length; i++)
        {
            int target = r3.Next(cardDataSet.Length);
            ExchangeData(tempCardData, cardDataSet[i]);
            ExchangeData(cardDataSet[i], cardDataSet[target]);
            ExchangeData(cardDataSet[target], tempCardData);
        }

        return this;
    }

    /// <summary>
    /// 国旗ゲームのカードデータを2つ受け取り、それぞれのメンバの内容を入れ替えるメソッドです。
    /// </summary>
    /// <param name="data1">入れ替えられる側のカードデータです。</param>
    /// <param name="data2">入れ替える側のカードデータです。</param>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {

        ((NationalFlagData)data1).InfoId = ((NationalFlagData)data2).InfoId;
        ((NationalFlagData)data1).Japanese = ((NationalFlagData)data2).Japanese;
        ((NationalFlagData)data1).English = ((NationalFlagData)data2).English;
        ((NationalFlagData)data1).Hiragana = ((NationalFlagData)data2).Hiragana;
        ((NationalFlagData)data1).Romaji = ((NationalFlagData)data2).Romaji;

        ((NationalFlagData)data1).JapaneseAbbreviation = ((NationalFlagData)data2).JapaneseAbbreviation;
        ((NationalFlagData)data1).EnglishAbbreviation = ((NationalFlagData)data2).EnglishAbbreviation;
        ((NationalFlagData)data1).HiraganaAbbreviation = ((NationalFlagData)data2).HiraganaAbbreviation;
        ((NationalFlagData)data1).RomajiAbbreviation = ((NationalFlagData)data2).RomajiAbbreviation;

        ((NationalFlagData)data1).Kanji = ((NationalFlagData)data2).Kanji;

        ((NationalFlagData)data1).JapaneseRegion = ((NationalFlagData)data2).JapaneseRegion;
        ((NationalFlagData)data1).EnglishRegion = ((NationalFlagData)data2).EnglishRegion;
        ((NationalFlagData)data1).HiraganaRegion = ((NationalFlagData)data2).HiraganaRegion;
        ((NationalFlagData)data1).RomajiRegion = ((NationalFlagData)data2).RomajiRegion;

        ((NationalFlagData)data1).JapaneseCapital = ((NationalFlagData)data2).JapaneseCapital;
        ((NationalFlagData)data1).EnglishCapital = ((NationalFlagData)data2).EnglishCapital;
        ((NationalFlagData)data1).HiraganaCapital = ((NationalFlagData)data2).HiraganaCapital;
        ((NationalFlagData)data1).RomajiCapital = ((NationalFlagData)data2).RomajiCapital;

        ((NationalFlagData)data1).Cordinates = ((NationalFlagData)data2).Cordinates;

        ((NationalFlagData)data1).LandArea = ((NationalFlagData)data2).LandArea;

        ((NationalFlagData)data1).Population = ((NationalFlagData)data2).Population;

        ((NationalFlagData)data1).SurveyYear = ((NationalFlagData)data2).SurveyYear;

        ((NationalFlagData)data1).FilePath = ((NationalFlagData)data2).FilePath;

        ((NationalFlagData)data1).J_addInfo = ((NationalFlagData)data2).J_addInfo;
        ((NationalFlagData)data1).E_addInfo = ((NationalFlagData)data2).E_addInfo;
        ((NationalFlagData)data1).H_addInfo = ((NationalFlagData)data2).H_addInfo;

        ((NationalFlagData)data1).cardContents = ((NationalFlagData)data2).cardContents;

    }


    //カードデータセットに詰める。
    private void GenerateCardData(List<int> cardSetList, NationalFlagData[] tempCardData, int cardsLength) {

        // i is the next free slot, and each chosen index fills 2, 3 or 4 consecutive slots with
        // separate copies of the same entry. For example, 36 cards with ThreeCards take 12 indices
        // and write slots 0–2, 3–5, … 33–35. More indices than fit throw IndexOutOfRangeException,
        // and fewer leave trailing slots null. Any other group setting writes nothing.
        int i = 0;
        foreach (int setNumber in cardSetList)
        {
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    tempCardData[i] = new NationalFlagData();
                    tempCardData[i + 1] = new NationalFlagData();
                    // The copies are filled by value. Each card later gets its own object, whose
                    // cardContents and text can change without touching cardDataSet or the other
                    // copies.
                    ExchangeData(tempCardData[i], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 1], cardDataSet[setNumber]);

                    i = i + 2;

                    break;
                case ASetOfCard.ThreeCards:
                    tempCardData[i] = new NationalFlagData();
                    tempCardData[i + 1] = new NationalFlagData();
                    tempCardData[i + 2] = new NationalFlagData();
                    ExchangeData(tempCardData[i], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 1], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 2], cardDataSet[setNumber]);

                    i = i + 3;

                    break;
                case ASetOfCard.FourCards:
                    tempCardData[i] = new NationalFlagData();
                    tempCardData[i + 1] = new NationalFlagData();
                    tempCardData[i + 2] = new NationalFlagData();
                    tempCardData[i + 3] = new NationalFlagData();
                    ExchangeData(tempCardData[i], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 1], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 2], cardDataSet[setNumber]);
                    ExchangeData(tempCardData[i + 3], cardDataSet[setNumber]);
                    i = i + 4;
                    break;
            }
        }

    }


    /// <summary>
    /// カードデータセットに格納されているカードデータをシャッフルするメソッドです。
    /// 引数のカードデータセットの各通番の添え字を、カードデータの中身に合わせて入れ替えます。
    /// </summary>
    private void ShuffleCard(NationalFlagData[] tempCardData)
    {
        // tempCardData2 is the swap temporary. As in the other shuffles, field values move between
        // the existing objects.
        NationalFlagData tempCardData2 = new NationalFlagData();

        System.Random r = new System.Random();


        System.Random r2 = new System.Random(r.Next(500));
        System.Random r3 = new System.Random(r.Next(1000));

        int target = 0;
        int target2 = 0;


        // Runs four rounds, each with generators reseeded from r. Each round tries Length swaps
        // between two randomly drawn positions and skips a draw that picks the same position
        // twice. With 48 cards that is 4 × 48 = 192 attempts.
        for (int c = 0; c < 4; c++)
        {
            r2 = new System.Random(r.Next(2000));
            r3 = new System.Random(r.Next(2000, 2500));
            for (int i = 0; i < tempCardData.Length; i++)
            {
                target = r2.Next(tempCardData.Length);
                target2 = r3.Next(tempCardData.Length);


                if (target != target2)
                {
                    ExchangeData(tempCardData2, tempCardData[target]);
                    ExchangeData(tempCardData[target], tempCardData[target2]);
                    ExchangeData(tempCardData[target2], tempCardData2);
                }


            }

        }

        // A last pass offers every position i a swap with a random position from a freshly seeded
        // generator.
        r2 = new System.Random(r.Next(2500, 3000));



        for (int i = 0; i < tempCardData.Length; i++)
        {
            target = r2.Next(tempCardData.Length);

            if (target != i)
            {
                ExchangeData(tempCardData2, tempCardData[i]);
                ExchangeData(tempCardData[i], tempCardData[target]);
                ExchangeData(tempCardData[target], tempCardData2);
            }
        }
    }

    /// <summary>
    /// ゲームが始まるごとに、ゲームに必要なカードを引数に受け取り、引数のカードに情報を角田ためのメソッドです。
    /// </summary>
    /// <param name="Cards">情報をセットしたいカードを格納している配列です。</param>
    public override void SetCardData(GameObject[] Cards)
    {
        List<int> cardSetList = new List<int>();
        int i = 0;
        // GenerateCardSet chooses which cardDataSet indices go into this deal.
        cardSetList = GenerateCardSet(cardDataSet);
        NationalFlagData[] tempCardData = new NationalFlagData[Cards.Length];

        // maxCardNumber must hold the card count before the loop, because SetTextComponentSize,
        // SetImageComponent and BuildTextComponent all read it.
        maxCardNumber = tempCardData.Length;

        GenerateCardData(cardSetList, tempCardData, Cards.Length);

        // The shuffle happens before the loop and decides which physical card gets which copy. In
        // mixed-language modes it therefore also decides which copy of a group is met first and
        // gets the first language.
        ShuffleCard(tempCardData);
        // One list covers the whole deal, so BuildTextComponent can tell whether an InfoId already
        // has its first language, or which offset slots are used.
        List<int> processedNumberList = new List<int>();

        //foreach文で、一つ一つカードにカードデータを持たせます。
        foreach (NationalFlagData nfd in tempCardData)
        {

            // Initialize(nfd) comes first, because the text and image steps read the card's
            // CardData through its NationalFlagInfo or ACardInfo component.
            Cards[i].GetComponent<NationalFlagInfo>().Initialize(nfd);
            SetTextComponent(Cards[i],processedNumberList,nfd,i);

            // The cardImage child is added only when images are enabled. The animations check the
            // same setting before looking it up.
            if (CurrentSetting.isWithImages) {
                SetImageComponent(Cards[i], nfd, i);
            }

            // In debug or fully visible mode the card shows the blank face sprite from the start.
            // Otherwise cardManager draws the card back.
            if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            {
                Cards[i].GetComponent<NationalFlagInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            }
            else
            {
                cardManager.SetCardBack(Cards[i].GetComponent<NationalFlagInfo>());
            }

            i++;

        }
    }

    /// <summary>
    /// Adds a cardImage child showing the flag sprite from the card's stored FilePath, sized for
    /// the current card count and display mode. Each call creates a new child.
    /// </summary>
    private void SetImageComponent(GameObject targetCard,NationalFlagData nfd,int i) {

        //画像：支える側のオブジェクトを制作
        GameObject targetObject = new GameObject("cardImage");
        // Assigning transform.parent keeps world values, so localScale is reset to 1 here and
        // localPosition is set below.
        targetObject.transform.parent = targetCard.transform;
        targetObject.transform.localScale = new Vector3(1, 1, 1);
        Image image = targetObject.AddComponent<Image>();
        image.sprite = Resources.Load<Sprite>(targetCard.GetComponent<ACardInfo>().CardData.FilePath);
        image.preserveAspect = true;
        image.raycastTarget = false;

        // Detail-display mode uses smaller boxes placed slightly higher. Only 24, 36 and 48 cards
        // have entries; any other count keeps the default rect.
        if (CurrentSetting.isDetailDisplay)
        {
            switch (maxCardNumber)
            {
                case 24:
                    image.rectTransform.sizeDelta = new Vector2(160, 132);
                    image.rectTransform.localPosition = new Vector2(0, -66);
                    break;
                case 36:
                    image.rectTransform.sizeDelta = new Vector2(125, 125);
                    image.rectTransform.localPosition = new Vector2(0, -55);
                    break;
                case 48:
                    image.rectTransform.sizeDelta = new Vector2(118, 80);
                    image.rectTransform.localPosition = new Vector2(0, -50);
                    break;
            }
        }
        else {
            switch (maxCardNumber)
            {
                case 24:
                    image.rectTransform.sizeDelta = new Vector2(175, 140);
                    image.rectTransform.localPosition = new Vector2(0, -75);
                    break;
                case 36:
                    image.rectTransform.sizeDelta = new Vector2(150, 125);
                    image.rectTransform.localPosition = new Vector2(0, -65);
                    break;
                case 48:
                    image.rectTransform.sizeDelta = new Vector2(125, 80);
                    image.rectTransform.localPosition = new Vector2(0, -60);
                    break;
            }
        }

        // The image starts hidden in normal play, and DoFacingupAnimation enables it when the card
        // is turned.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            image.GetComponent<Image>().enabled = true;
        }
        else
        {
            image.GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Adds the cardText child, sizes it, fills it through BuildTextComponent and sets its initial
    /// visibility.
    /// </summary>
    private void SetTextComponent(GameObject targetCard, List<int> processedNumberList, NationalFlagData nfd, int i) {

        // The animations look the child up by the name cardText.
        Text text = AddAndSetTextComponent("cardText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black);

        SetTextComponentSize(CurrentSetting.cardContents, text);

        BuildTextComponent(CurrentSetting.cardContents, processedNumberList, nfd, i,targetCard,text);


        // In debug or fully visible mode the text shows from the start, except when images are on
        // and image-only is set. In normal play it stays hidden until the card is turned face up.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            if (CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
            {
                text.GetComponent<Text>().enabled = false;
            }
            else
            {
                text.GetComponent<Text>().enabled = true;
            }
        }
        else
        {
            text.GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// Sets font size, position and box of the card text from maxCardNumber and the detail-display
    /// setting. For example, 36 cards in normal mode give font 28, centre (0, 60) and box 150 ×
    /// 125. Other counts keep what AddAndSetTextComponent gave.
    /// </summary>
    private void SetTextComponentSize(CardContents cardContents, Text text) {


        if (CurrentSetting.isDetailDisplay)
        {
            switch (maxCardNumber)
            {
                case 24:
                    text.fontSize = 28;
                    text.rectTransform.localPosition = new Vector2(0, 62);
                    text.rectTransform.sizeDelta = new Vector2(145, 125);
                    break;
                case 36:
                    text.fontSize = 27;
                    text.rectTransform.localPosition = new Vector2(0, 56);
                    text.rectTransform.sizeDelta = new Vector2(130, 113);
                    break;
                case 48:
                    text.fontSize = 26;
                    text.rectTransform.localPosition = new Vector2(0, 42);
                    text.rectTransform.sizeDelta = new Vector2(112, 103);
                    break;
            }
        }
        else
        {
            switch (maxCardNumber)
            {
                case 24:
                    text.fontSize = 30;
                    text.rectTransform.localPosition = new Vector2(0, 72);
                    text.rectTransform.sizeDelta = new Vector2(180, 155);
                    break;
                case 36:
                    text.fontSize = 28;
                    text.rectTransform.localPosition = new Vector2(0, 60);
                    text.rectTransform.sizeDelta = new Vector2(150, 125);
                    break;
                case 48:
                    text.fontSize = 26;
                    text.rectTransform.localPosition = new Vector2(0, 40);
                    text.rectTransform.sizeDelta = new Vector2(120, 120);
                    break;
            }
        }
    }

    /// <summary>
    /// Chooses which language a card shows and records that choice in its data. Single-language
    /// modes (JJ, EE, HH, RR) give every copy the same abbreviation and also set up the back image.
    /// Mixed modes use processedNumberList: the first copy of an InfoId met in dealing order gets
    /// the first language and Kind 0, and later copies get the next language and the next Kind.
    /// </summary>
    private void BuildTextComponent(CardContents cardContents, List<int> processedNumberList, NationalFlagData nfd, int i, GameObject targetCard,Text text) {

        switch (cardContents)
        {
            case CardContents.JJ:
                // SetBasicTextData receives the card count and the language, and then cardContents
                // is stored on the copy.
                nfd.SetBasicTextData(maxCardNumber, cardContents);
                
                nfd.cardContents = CardContents.JJ;
                text.text = nfd.JapaneseAbbreviation;
                // Only the single-language cases call SetupBackImage.
                SetupBackImage(processedNumberList, nfd, targetCard);
                break;
            case CardContents.EE:
                nfd.SetBasicTextData(maxCardNumber, cardContents);

                nfd.cardContents = CardContents.EE;
                text.text = nfd.EnglishAbbreviation;
                SetupBackImage(processedNumberList, nfd, targetCard);
                break;
            case CardContents.HH:
                nfd.SetBasicTextData(maxCardNumber, cardContents);

                nfd.cardContents = CardContents.HH;
                text.text = nfd.HiraganaAbbreviation;
                SetupBackImage(processedNumberList, nfd, targetCard);
                break;
            case CardContents.RR:
                nfd.SetBasicTextData(maxCardNumber, cardContents);

                nfd.cardContents = CardContents.RR;
                text.text = nfd.RomajiAbbreviation;
                SetupBackImage(processedNumberList, nfd, targetCard);
                break;
            case CardContents.JE:
                // Two-language modes key the list on the plain InfoId. For JE with TwoCards and
                // InfoId 7, the first card dealt finds no 7, shows Japanese with Kind 0 and adds
                // 7. The second finds 7 and shows English with Kind 1. With larger groups, every
                // copy after the first also takes the second language.
                if (!processedNumberList.Contains(nfd.InfoId))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.JJ);

                    nfd.cardContents = CardContents.JJ;
                    processedNumberList.Add(nfd.InfoId);
                    // Kind is set on the CardData reached through the card's NationalFlagInfo
                    // component, not on the nfd argument directly.
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.JapaneseAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.EE);

                    nfd.cardContents = CardContents.EE;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.EnglishAbbreviation;
                }
                break;
            case CardContents.JH:
                if (!processedNumberList.Contains(nfd.InfoId))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.JJ);

                    nfd.cardContents = CardContents.JJ;
                    processedNumberList.Add(nfd.InfoId);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.JapaneseAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.HiraganaAbbreviation;
                }
                break;
            case CardContents.EH:
                if (!processedNumberList.Contains(nfd.InfoId))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.EE);

                    nfd.cardContents = CardContents.EE;
                    processedNumberList.Add(nfd.InfoId);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.EnglishAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.HiraganaAbbreviation;
                }
                break;
            case CardContents.JR:
                if (!processedNumberList.Contains(nfd.InfoId))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.JJ);
                    nfd.cardContents = CardContents.JJ;
                    processedNumberList.Add(nfd.InfoId);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;

                    text.text = nfd.JapaneseAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.RR);
                    nfd.cardContents = CardContents.RR;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.RomajiAbbreviation;
                }
                break;
            case CardContents.HR:
                if (!processedNumberList.Contains(nfd.InfoId))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    processedNumberList.Add(nfd.InfoId);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.HiraganaAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.RR);
                    nfd.cardContents = CardContents.RR;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.RomajiAbbreviation;
                }
                break;
            case CardContents.JEH:
                // Three-language modes track each language slot as its own key, InfoId plus 10000
                // or 20000, so one list holds all slots. The keys stay distinct only while InfoIds
                // are below 10000. For InfoId 7 with ThreeCards, the first copy adds 10007 and
                // gets Japanese (Kind 0). The second adds 20007 and gets English (Kind 1), and the
                // third finds both and gets Hiragana (Kind 2).
                if (!processedNumberList.Contains(nfd.InfoId + 10000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.JJ);
                    nfd.cardContents = CardContents.JJ;
                    processedNumberList.Add(nfd.InfoId + 10000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.JapaneseAbbreviation;
                }
                else if (!processedNumberList.Contains(nfd.InfoId + 20000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.EE);

                    nfd.cardContents = CardContents.EE;
                    processedNumberList.Add(nfd.InfoId + 20000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.EnglishAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 2;
                    text.text = nfd.HiraganaAbbreviation;
                }
                break;
            case CardContents.EHR:
                // Uses the same three-slot scheme, with English, Hiragana and Romaji as Kind 0, 1
                // and 2.
                if (!processedNumberList.Contains(nfd.InfoId + 10000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.EE);
                    nfd.cardContents = CardContents.EE;
                    processedNumberList.Add(nfd.InfoId + 10000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.EnglishAbbreviation;
                }
                else if (!processedNumberList.Contains(nfd.InfoId + 20000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    processedNumberList.Add(nfd.InfoId + 20000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.HiraganaAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.RR);

                    nfd.cardContents = CardContents.RR;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 2;
                    text.text = nfd.RomajiAbbreviation;
                }
                break;
            case CardContents.JEHR:
                // Four languages use the offsets 10000, 20000 and 30000, and the fourth copy of an
                // InfoId finds all three keys and gets Romaji with Kind 3. With TwoCards only
                // Japanese and English are ever dealt.
                if (!processedNumberList.Contains(nfd.InfoId + 10000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.JJ);

                    nfd.cardContents = CardContents.JJ;
                    processedNumberList.Add(nfd.InfoId + 10000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 0;
                    text.text = nfd.JapaneseAbbreviation;
                }
                else if (!processedNumberList.Contains(nfd.InfoId + 20000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.EE);

                    nfd.cardContents = CardContents.EE;
                    processedNumberList.Add(nfd.InfoId + 20000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 1;
                    text.text = nfd.EnglishAbbreviation;
                }
                else if (!processedNumberList.Contains(nfd.InfoId + 30000))
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.HH);

                    nfd.cardContents = CardContents.HH;
                    processedNumberList.Add(nfd.InfoId + 30000);
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 2;
                    text.text = nfd.HiraganaAbbreviation;
                }
                else
                {
                    nfd.SetBasicTextData(maxCardNumber, CardContents.RR);

                    nfd.cardContents = CardContents.RR;
                    targetCard.GetComponent<NationalFlagInfo>().CardData.Kind = 3;
                    text.text = nfd.RomajiAbbreviation;
                }
                break;
        }


    }

    /// <summary>
    /// ゲームの正誤判定が始まった時に呼び出される、ポイントを計算するメソッドです。
    /// ポイント計算の途中で、画面にポイント計算の様子を表示させます。
    /// </summary>
    /// <param name="comboCount">何回連続で正解しているかのカウントです。</param>
    /// <returns>そのゲームモードの、ポイント計算の結果を返却します。</returns>
    public override int GetPointsAndDoMessageAnimation(int comboCount)
    {

        int pts;
        int passedSeconds;
        // Both bonuses pay 50 points per unit and drop to 10 in fully visible mode.
        int timeBonus = 50;
        int regionBonus = 50;

        // CalculatePoints receives as many opened cards as the group size. Any group setting other
        // than three or four is scored as a pair.
        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.ThreeCards:
                pts = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>(), CardManager.openedCard_03.GetComponent<ACardInfo>());
                break;
            case ASetOfCard.FourCards:
                pts = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>(), CardManager.openedCard_03.GetComponent<ACardInfo>(), CardManager.openedCard_04.GetComponent<ACardInfo>());
                break;
            case ASetOfCard.TwoCards:
            default:
                pts = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>());
                break;
        }


        Color32 color = Color.white;

        // Whole seconds since the previous match, truncated toward zero. preMatchupTime is updated
        // at the end of this method.
        passedSeconds = (int)(ts.elapsedTime - preMatchupTime);



        MakeMessagePrefab(comboCount, string.Empty, color, 0, 400, 200, 0, 300, 2, new Color32(0, 0, 0, 255), 2, 3.5f, 1.0f, 0.0f, 0.0f, DoTweenMode.DoMoveY);

        // Shows the base points multiplied by comboCount, the same product that opens the return
        // value.
        MakeMessagePrefab(comboCount, "+ <size=65>" + (pts * comboCount) + "</size> pts", Color.white, 0, 400, 200, 0, 200, 2, new Color32(0, 0, 0, 255), 2, 2.5f, 1.0f, 0.0f, 0.0f, DoTweenMode.DoMoveY);

        //カードスタートシーンで全部見えるようにしているときは、あげるポイントを少なくします
        if (CurrentSetting.isCompletelyVisible)
        {
            timeBonus = 10;
            regionBonus = 10;
        }

        // A time bonus applies only after a previous match (preMatchupTime not 0) and when 1 to 4
        // whole seconds have passed; it pays (5 − seconds) × timeBonus. For example, 2 seconds
        // with timeBonus 50 gives 150. Otherwise passedSeconds is forced to 5, which zeroes the
        // same term in the return value. That covers a match under one second and keeps waits of 5
        // seconds or more from giving a negative term.
        if (preMatchupTime != 0 && passedSeconds < 5 && passedSeconds >= 1) {
            MakeMessagePrefab(comboCount, "Time Bonus + <size=45>" + ((5-passedSeconds) * (timeBonus)) + "</size> pts", color, 30, 400, 200, 0, 100, 2, new Color32(0, 0, 0, 255), 2, 1.5f, 1.0f, 0.0f, 0.0f, DoTweenMode.DoMoveY);
        }
        else 
        { 
            passedSeconds = 5;
        }


        // regionCombo grows by one for each consecutive match whose first opened card has the same
        // EnglishRegion as the previous match. It falls back to 0 when the region changes, and the
        // first match compares against previousRegion's initial value.
        if (((NationalFlagData)CardManager.openedCard_01.GetComponent<ACardInfo>().CardData).EnglishRegion == previousRegion)
        {
            regionCombo++;
        }
        else {
            regionCombo = 0;
        }

        // A streak of n pays regionBonus × n. For example, three same-region matches in a row
        // reach regionCombo 2 and earn 100 at the default bonus.
        if (regionCombo > 0)
        {
            MakeMessagePrefab(comboCount, "Region <size=45>" + regionCombo + "</size>Combo <size=45>" + regionBonus * regionCombo + "</size> pts", Color.white, 30, 400, 200, 0, 0, 2, new Color32(0, 0, 0, 255), 2, 0.5f, 1.0f, 0.0f, 0.0f, DoTweenMode.DoMoveY);
        }

        // Stored after the comparison, so the next call compares against this match.
        previousRegion = ((NationalFlagData)CardManager.openedCard_01.GetComponent<ACardInfo>().CardData).EnglishRegion;

        // Resets the reference time, so the next time bonus measures from this match.
        preMatchupTime = ts.elapsedTime;

        // For example, pts 100, comboCount 2, 3 seconds passed and regionCombo 1 at default
        // bonuses give 200 + (5 − 3) × 50 + 50 × 1 = 350.
        return (pts * comboCount) + ((5 - passedSeconds) * (timeBonus)) + regionBonus * regionCombo;
    }

    /// <summary>
    /// 各ゲームモードにおいての、追加情報を表示する場所を用意するメソッドです。
    /// </summary>
    /// <param name="targetGameObject">追加情報を表示する背景として用意したパネルの、GameObjectです。</param>
    /// <returns>各ゲームモードに必要な、追加情報の背景と文の表示を返却します。</returns>
    public override GameObject InitializeAdditionalInformationObject(GameObject targetGameObject)
    {

        //背景用意
        targetGameObject.GetComponent<Image>().color = new Color32(0, 104, 83, 200);

        // The panel is sized and placed, then scaled to zero so nothing of it is visible yet.
        // CloseAdditionalInformationObject sets it back to zero scale as well.
        RectTransform rt = targetGameObject.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(1080, 1200);
        rt.localPosition = new Vector2(0, -203);
        rt.transform.localScale = new Vector3(0, 0, 0);


        // The background frame is a slightly smaller child of the panel and starts disabled.
        // GetAdditionalInformationObject finds it by the name background and enables it.
        GameObject frame = new GameObject("background");
        frame.transform.SetParent(rt, false);
        RectTransform rt2 = frame.AddComponent<RectTransform>();
        rt2.sizeDelta = new Vector2(1030, 1150);
        rt2.localPosition = new Vector2(0, 0);
        Image image = frame.AddComponent<Image>();
        image.color = new Color32(150, 150, 150, 180);
        image.raycastTarget = false;
        image.enabled = false;


        // The Get and Close methods reach this text through GetComponentInChildren<Text>. They
        // rely on it being the first Text found under the panel.
        GameObject motherObject = new GameObject("addInfoText");
        motherObject.transform.SetParent(targetGameObject.transform, false);


        Text text = motherObject.AddComponent<Text>();
        text.alignment = TextAnchor.UpperLeft;
        text.supportRichText = true;
        text.fontSize = 20;
        // Uses the first Font returned by Resources.FindObjectsOfTypeAll. If no font is loaded,
        // the index throws IndexOutOfRangeException.
        text.font = (Font)Resources.FindObjectsOfTypeAll(typeof(Font))[0];
        text.color = Color.white;
        text.raycastTarget = false;
        text.enabled = false;

        // Gives the white text a thin black outline, offset by 0.3 units.
        Outline outline = motherObject.AddComponent<Outline>();
        outline.effectColor = new Color32(0, 0, 0, 255);
        outline.effectDistance = new Vector2(0.3f, -0.3f);

        RectTransform rt3 = text.GetComponent<RectTransform>();
        rt3.sizeDelta = new Vector2(1010, 1130);
        rt3.localPosition = new Vector2(0, 0);

        return targetGameObject;
    }

    /// <summary>
    /// 用意したゲームオブジェクトへ、追加情報を表示するテキスト枠の用意、表示内容のテキストデータをセットするためのメソッドです。
    /// </summary>
    /// <param name="targetGameObject">追加情報解説を表示するためのゲームオブジェクトです。</param>
    /// <param name="targetData">追加情報を取得したいカードデータです。</param>
    /// <returns>追加情報の表示内容を返却します。</returns>
    public override GameObject GetAdditionalInformationObject(GameObject targetGameObject, ACardData targetData)
    {
        // Casts targetData to NationalFlagData, so any other card data type throws
        // InvalidCastException. The background and the text are enabled, and the text is filled
        // from AddInfoText.
        targetGameObject.transform.Find("background").GetComponent<Image>().enabled = true;

        targetGameObject.GetComponentInChildren<Text>().text = ((NationalFlagData)targetData).AddInfoText;
        targetGameObject.GetComponentInChildren<Text>().enabled = true;

        string[] strings = targetData.FilePath.Split('/');

        return targetGameObject;
    }

    /// <summary>
    /// 用意した追加情報を格納するパネルを閉じて、情報をリセットするメソッド。
    /// </summary>
    /// <param name="targetGameObject">追加情報を表示するパネルです。</param>
    public override void CloseAdditionalInformationObject(GameObject targetGameObject)
    {

        // Hides the background, the text and the panel's Image, and sets the scale back to zero as
        // after initialization.
        targetGameObject.transform.Find("background").GetComponent<Image>().enabled = false;
        targetGameObject.GetComponentInChildren<Text>().enabled = false;

        targetGameObject.GetComponent<Image>().enabled = false;
        targetGameObject.GetComponent<RectTransform>().transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// カードをめくる時のアニメーションメソッドです。
    /// </summary>
    /// <param name="cardInfo">めくれるカードのスクリプトです。</param>
    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {

        // Dummy cards only switch to the x03 sprite. Real cards switch to the blank face, and what
        // else appears depends on the mode.
        if (!cardInfo.isDummy)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");

            // In normal play the text is shown unless images are on with image-only set. The flag
            // image is shown whenever images are on.
            if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
            {
                if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
                {
                    cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = true;
                }
                if (CurrentSetting.isWithImages)
                {
                    cardInfo.gameObject.transform.Find("cardImage").gameObject.GetComponent<Image>().enabled = true;
                }
            }
            else if (CurrentSetting.isCompletelyVisible){
                // In fully visible mode the text and image were enabled at setup, so only the
                // image-only case needs the text switched off. Debug mode alone changes nothing
                // here apart from the transparency below.
                if (CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
                {
                    cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
                }
            }
                
        }
        else {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");
        }

        // Half transparency marks a face-up card in debug or fully visible mode.
        // DoFacingDownAnimation restores alpha 1.
        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        }
    }

    /// <summary>
    /// カードを裏返す時のアニメーションメソッドです。 裏面に見えるように表示をコンポーネント単位で切り替えます
    /// </summary>
    /// <param name="cardInfo">裏返るカードのスクリプトです。</param>
    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        // Mirrors DoFacingupAnimation: in normal play the same children are hidden again. It uses
        // the same settings checks, so cardText and cardImage are only looked up when they were
        // created.
        if (!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
            {
                cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
            }
            if (CurrentSetting.isWithImages)
            {
                cardInfo.gameObject.transform.Find("cardImage").gameObject.GetComponent<Image>().enabled = false;
            }
        }
        else if (CurrentSetting.isCompletelyVisible)
        {
            // In fully visible mode with image-only set, the text stays off.
            if (CurrentSetting.isWithImages && CurrentSetting.isImageOnly)
            {
                cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
            }
        }

        if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

    }

    /// <summary>
    /// カードを消すアニメーションです。
    /// </summary>
    /// <param name="cardInfo">消えるカードのスクリプトです。</param>
    /// <returns>消えていく最中のカードを返却します。</returns>
    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    {

        Image cardImage = cardInfo.gameObject.GetComponent<Image>();
        Image flagImage = null;
        Text flagText = null;
        // flagImage exists only when images are on, and flagText only when images are off or
        // image-only is not set. Otherwise each stays null.
        if (CurrentSetting.isWithImages)
        {
            flagImage = cardInfo.gameObject.transform.Find("cardImage").gameObject.GetComponent<Image>();
        }
        if (!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly) {
            flagText = cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>();
        }

        // The three branches cover every combination of the two settings and tween only the parts
        // that exist: image plus text, text only, or image only. In each, the card grows to twice
        // its size while everything fades to alpha 0 over 0.3 seconds, and FinishAnimation runs on
        // completion.
        if (CurrentSetting.isWithImages && !CurrentSetting.isImageOnly)
        {
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2.0f, 0.3f))
            .Join(DOTween.ToAlpha(() => cardImage.color, Color => cardImage.color = Color, 0, 0.3f))
            .Join(DOTween.ToAlpha(() => flagImage.color, Color => flagImage.color = Color, 0, 0.3f))
            .Join(DOTween.ToAlpha(() => flagText.color, Color => flagText.color = Color, 0, 0.3f))
            .OnComplete(() => 
            {
                aCardAnimation.FinishAnimation(cardInfo);
            });
        }
        else if(!CurrentSetting.isWithImages){
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2.0f, 0.3f))
            .Join(DOTween.ToAlpha(() => cardImage.color, Color => cardImage.color = Color, 0, 0.3f))
            .Join(DOTween.ToAlpha(() => flagText.color, Color => flagText.color = Color, 0, 0.3f))
            .OnComplete(() =>
            {
                aCardAnimation.FinishAnimation(cardInfo);
            });
        }
        else if (CurrentSetting.isWithImages && CurrentSetting.isImageOnly) {
            sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2.0f, 0.3f))
            .Join(DOTween.ToAlpha(() => cardImage.color, Color => cardImage.color = Color, 0, 0.3f))
            .Join(DOTween.ToAlpha(() => flagImage.color, Color => flagImage.color = Color, 0, 0.3f))
            .OnComplete(() =>
            {
                aCardAnimation.FinishAnimation(cardInfo);
            });
        }

        // The passed sequence is extended in place and returned.
        return sequence;
    }

}

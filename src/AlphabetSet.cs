/*
 * Builds and drives alphabet flash cards from the "alphabet" database table. LoadCardData reads
 * each row into cardDataSet, and ShuffleCardData can reorder that array in place. SetCardData then
 * copies chosen rows into runs of two, three or four identical cards, shuffles the copies and adds
 * a text child to each card object. The facing-up, facing-down and disappearing methods later look
 * up the "cardText" child that SetCardData adds, so SetCardData must run on a card before those
 * animations touch it. SetDetailDisplay prepares an enlarged view, and DisplayDetailDisplay fills
 * it for one card.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class AlphabetSet:ACardSet
{
    /// <summary>
    /// Holds one AlphabetData per table row, in row order after LoadCardData and in random order
    /// after ShuffleCardData. It stays null until LoadCardData runs, and GenerateCardData reads it
    /// through the indices that GenerateCardSet returns.
    /// </summary>
    private AlphabetData[] cardDataSet;

    public AlphabetSet()
    {
        // The query is assigned before Initialize so the text is already in place for
        // LoadCardData.
        this.queryStatement = "SELECT * FROM alphabet";

        Initialize();
    }

    public override ICardSet LoadCardData()
    {
        // Every call rebuilds cardDataSet from scratch, so any order that an earlier
        // ShuffleCardData left is replaced.
        DataTable table = this.sqlDB.ExecuteQuery(this.queryStatement);
        this.cardDataSet = new AlphabetData[table.Rows.Count];
  
        int tIndex = 0;
 
        foreach (DataRow row in table.Rows)
        {
            if (tIndex >= table.Rows.Count)
            {
                break;
            }
            // The casts unbox and convert directly, so InfoId must come back as a 32-bit integer
            // and the four text columns must hold strings. A long column or a DBNull value throws
            // InvalidCastException.
            this.cardDataSet[tIndex] = new AlphabetData{InfoId=(int)row["InfoId"],UpperCase = (string)row["UpperCase"],LowerCase = (string)row["LowerCase"], Hiragana=(string)row["Hiragana"], Pronunciation=(string)row["Pronunciation"]};

            tIndex++;
        }
        // Returning the set itself lets a caller chain LoadCardData with ShuffleCardData.
        return this;
    }

    public override void SetDetailDisplay(GameObject go)
    {

        // Each of the four named children must already exist under go. Transform.Find returns null
        // for a missing name, and the GetComponent call that follows then throws.
        this.SetupCardFrameComponents(go.transform, "_main", new Color32(127,255,127,255), Color.black, TextAnchor.UpperCenter, VerticalWrapMode.Overflow);
        this.SetupCardFrameComponents(go.transform, "_rightup", new Color32(127,100,100,255), Color.black, TextAnchor.MiddleCenter);
        this.SetupCardFrameComponents(go.transform, "_leftdown", null, Color.black, TextAnchor.MiddleCenter);
        this.SetupCardFrameComponents(go.transform, "_rightdown", new Color32(127,191,255,255), Color.black, TextAnchor.MiddleCenter);

        this.SetTextComponentSize(go.transform.Find("_main").GetComponent<Text>(), 250, 500, 260, -250, 130, new Color32(127,255,127,255));
        this.SetTextComponentSize(go.transform.Find("_rightup").GetComponent<Text>(), 80, 500, 260, 250 , 130, new Color32(65,105,225,255));
        this.SetTextComponentSize(go.transform.Find("_leftdown").GetComponent<Text>(), 80, 500, 260, -250 , -130, Color.black);
        this.SetTextComponentSize(go.transform.Find("_rightdown").GetComponent<Text>(), 80, 500, 260, 250 , -130, new Color32(127,191,255,255));

        //Display on
        go.transform.Find("_main").GetComponent<Text>().enabled = true;
        go.transform.Find("_rightup").GetComponent<Text>().enabled = true;
        go.transform.Find("_leftdown").GetComponent<Text>().enabled = true;
        go.transform.Find("_rightdown").GetComponent<Text>().enabled = true;
    }

    public override void DisplayDetailDisplay(GameObject go, ACardData cardData)
    {
        // The cast throws InvalidCastException if the caller passes card data that belongs to a
        // different set.
        AlphabetData cardInfo = (AlphabetData)cardData;
        
        //navigation/list data
        if(CurrentSetting.cardContents == CardContents.AU)
        {
            // With AU the uppercase letter is the large main text and the lowercase letter goes to
            // the lower-left slot. Every other cardContents value swaps them, so AL and any
            // unlisted value both show lowercase large.
            go.transform.Find("_main").GetComponent<Text>().text = cardInfo.UpperCase;
            go.transform.Find("_leftdown").GetComponent<Text>().text = cardInfo.LowerCase;
        }
        else
        {
            go.transform.Find("_main").GetComponent<Text>().text = cardInfo.LowerCase;
            go.transform.Find("_leftdown").GetComponent<Text>().text = cardInfo.UpperCase;
        }

        go.transform.Find("_rightup").GetComponent<Text>().text = cardInfo.Pronunciation;
        go.transform.Find("_rightdown").GetComponent<Text>().text = cardInfo.Hiragana;


        // Activation comes last, so the view is shown only after all four texts hold this card's
        // values.
        go.gameObject.SetActive(true);
    }

    /// <summary>
    /// Set each card data and component based on card data.
    /// </summary>
    /// <param name="Cards"></param>
    /// <returns></returns>
    public override void SetCardData(GameObject[] Cards)
    {
        // The order below matters. maxCardNumber is set before the loop because
        // SetTextComponentSize picks its layout from it. The copies are shuffled before any card
        // object is initialized, so each object receives the data for its final position.
        List<int> cardSetList = new List<int>();
        int i=0;
        //First, a set of cards that are same set will be genelated. 
        cardSetList = GenerateCardSet(cardDataSet);

        // The array is sized to the card objects, not to the table. The length of
        // GenerateCardSet's list times the cards per set is expected to equal Cards.Length, for
        // example 12 indices in TwoCards mode for 24 cards. Fewer indices leave null slots that
        // ShuffleData cannot copy, and more overrun the array.
        AlphabetData[] tempCardData = new AlphabetData[Cards.Length];

        maxCardNumber = tempCardData.Length;

        //Generate all card data with same data.
        GenerateCardData(cardSetList, tempCardData, Cards.Length);

        //In tempCardData, each set of card is same. With shifts, the card data will be shuffled for 4 times.
        ShuffleData(tempCardData);

        // One list serves every card of this call, so whatever SetupBackImage records in it for
        // earlier cards is still there for later ones.
        List<int> processedNumberList = new List<int>();
        foreach (AlphabetData cardInfo in tempCardData)
        {
            // Cards[i] must carry an AlphabetInfo component. The index i walks Cards in step with
            // tempCardData, which has the same length.
            Cards[i].GetComponent<AlphabetInfo>().Initialize(cardInfo);
            //Add Text component to target card(part-object) and set data.
            SetTextComponent(Cards[i], processedNumberList, cardInfo, i);

            SetupBackImage(processedNumberList, cardInfo, Cards[i].GetComponent<AlphabetInfo>().gameObject);

            //facedown
            if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            {
                // In debug or fully visible mode the card gets the blank face sprite instead of a
                // back. Otherwise the card manager sets the back.
                Cards[i].GetComponent<AlphabetInfo>().gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            }
            else
            {
                cardManager.SetCardBack(Cards[i].GetComponent<AlphabetInfo>());
            }

            i++;
        }
    }

    private void GenerateCardData(List<int> cardSetList, AlphabetData[] tempCardData, int cardsLength)
    {
        // increment is the next free slot, and each index in cardSetList fills a run of
        // consecutive slots with separate copies of one row. Example in TwoCards mode with
        // cardSetList [5, 2]: slots 0 and 1 copy row 5, slots 2 and 3 copy row 2, and increment
        // ends at 4.
        int increment = 0;
        foreach (int targetTableIndexNumber in cardSetList)
        {
            // An aSetOfCard value that is not listed here fills nothing and leaves its slots null.
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    // New objects are created because ExchangeData writes into an existing
                    // instance. Copying instead of sharing references stops the later shuffle's
                    // field copies from changing cardDataSet.
                    tempCardData[increment] = new AlphabetData();
                    tempCardData[increment + 1] = new AlphabetData();
                    ExchangeData(tempCardData[increment], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 1], this.cardDataSet[targetTableIndexNumber]);
                    increment += 2;
                    break;
                case ASetOfCard.ThreeCards:
                    tempCardData[increment] = new AlphabetData();
                    tempCardData[increment + 1] = new AlphabetData();
                    tempCardData[increment + 2] = new AlphabetData();
                    ExchangeData(tempCardData[increment], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 1], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 2], this.cardDataSet[targetTableIndexNumber]);
                    increment += 3;
                    break;
                case ASetOfCard.FourCards:
                    tempCardData[increment] = new AlphabetData();
                    tempCardData[increment + 1] = new AlphabetData();
                    tempCardData[increment + 2] = new AlphabetData();
                    tempCardData[increment + 3] = new AlphabetData();
                    ExchangeData(tempCardData[increment], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 1], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 2], this.cardDataSet[targetTableIndexNumber]);
                    ExchangeData(tempCardData[increment + 3], this.cardDataSet[targetTableIndexNumber]);
                    increment += 4;
                    break;
            }

        }
    }

    private void ShuffleData(AlphabetData[] tempCardData)
    { 
        // swap is a scratch object. Each swap below is three field copies through it, because
        // ExchangeData copies data2's fields into data1 and does not exchange them.
        AlphabetData swap = new AlphabetData();
        System.Random rnd1 = new System.Random();
        System.Random rnd2 = new System.Random(rnd1.Next(500));
        System.Random rnd3 = new System.Random(rnd1.Next(1000));
        int target;
        int destination;
        // Runs four passes, each with two freshly seeded generators. The seeds come from rnd1 in
        // 0..1999 and 2000..2499, so the two streams in a pass never share a seed. Each pass makes
        // Length random pairwise swaps and skips pairs that land on the same slot.
        for (int i = 0; i < 4; i++)
        {
            rnd2 = new System.Random(rnd1.Next(2000));
            rnd3 = new System.Random(rnd1.Next(2000,2500));
            for (int j = 0; j < tempCardData.Length; j++)
            {
                target = rnd2.Next(tempCardData.Length);
                destination = rnd3.Next(tempCardData.Length);
                if (target != destination)
                {
                    ExchangeData(swap, tempCardData[target]);
                    ExchangeData(tempCardData[target], tempCardData[destination]);
                    ExchangeData(tempCardData[destination], swap);
                }
            }
        }
        // A final pass visits every slot j in order and swaps it with a random slot, using a seed
        // drawn from 2500..2999.
        rnd2 = new System.Random(rnd1.Next(2500,3000));
        for (int j = 0; j < tempCardData.Length; j++)
        {
            target = rnd2.Next(tempCardData.Length);
            if (target != j)
            {
                ExchangeData(swap, tempCardData[j]);
                ExchangeData(tempCardData[j], tempCardData[target]);
                ExchangeData(tempCardData[target], swap);
            }
        }
    }

    /// <summary>
    /// Generate a shuffled question card table.
    /// </summary>
    /// <returns></returns>
    public override ICardSet ShuffleCardData()
    {
        // Shuffles the loaded table itself, unlike ShuffleData, which works on the per-game
        // copies. The indices that GenerateCardData uses then read rows in this new order.
        AlphabetData swap = new AlphabetData();
        System.Random rnd1 = new System.Random();
        // Each pass swaps every slot i with a random target, and the target can be i itself. That
        // self-swap copies the row out and back, which changes nothing.
        for (int i = 0; i < this.cardDataSet.Length; i++)
        {
            int target = rnd1.Next(this.cardDataSet.Length);
            ExchangeData(swap, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[target]);
            ExchangeData(this.cardDataSet[target], swap);
        }
        // Seeds 1000 and 2000 are constants, so these two passes apply the same target sequence on
        // every call for a given length. Differences between calls come from the first, unseeded
        // pass.
        System.Random rnd2 = new System.Random(1000);
        for (int i = 0; i < this.cardDataSet.Length; i++)
        {
            int target = rnd2.Next(this.cardDataSet.Length);
            ExchangeData(swap, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[target]);
            ExchangeData(this.cardDataSet[target], swap);
        }
        System.Random rnd3 = new System.Random(2000);
        for (int i = 0; i < this.cardDataSet.Length; i++)
        {
            int target = rnd3.Next(this.cardDataSet.Length);
            ExchangeData(swap, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[target]);
            ExchangeData(this.cardDataSet[target], swap);
        }
        return this;
    }

    private void SetTextComponent(GameObject targetCard , List<int> processedNumberList, AlphabetData ad, int i)
    {
        // The child name "cardText" must match the name that DoFacingupAnimation,
        // DoFacingDownAnimation and DoDisappearingAnimation pass to transform.Find.
        var text = AddAndSetTextComponent("cardText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black); 

        // The layout depends on maxCardNumber, which SetCardData sets before any card reaches this
        // call.
        SetTextComponentSize(CurrentSetting.cardContents, text);
        BuildTextComponent(ad, text);

        SetComponentsEnabled(new Graphic[] { text });
    }

    /// <summary>
    /// set size of the card.
    /// </summary>
    /// <param name="cardContents"></param>
    /// <param name="text"></param>
    private void SetTextComponentSize(CardContents cardContents, Text text)
    {
        ///Size of image without Text        W:180, H:280
        switch (this.maxCardNumber) 
        {
            // Only 24, 36 and 48 cards have a layout. Any other count leaves the font size,
            // position and size as AddAndSetTextComponent set them. More cards shrink both font
            // and box, from 150 in 180 by 280 down to 80 in 80 by 130.
            case 24:
                text.fontSize = 150;
                text.rectTransform.localPosition = new Vector2(0, 0f);
                text.rectTransform.sizeDelta = new Vector2(180, 280);
                break;
            case 36:
                text.fontSize = 120;
                text.rectTransform.localPosition = new Vector2(0, 0f);
                text.rectTransform.sizeDelta = new Vector2(130, 205);
                break;
            case 48:
                text.fontSize = 80;
                text.rectTransform.localPosition = new Vector2(0, 0f);
                text.rectTransform.sizeDelta = new Vector2(80, 130);
                break;

        }
    }

    /// <summary>
    /// set lower/upper case
    /// </summary>
    /// <param name="ad"></param>
    /// <param name="text"></param>
    private void BuildTextComponent(AlphabetData ad, Text text)
    {
         // AL shows the lowercase letter. AU and, through the default label, every other value
         // show the uppercase letter.
         switch (CurrentSetting.cardContents)
         {
                case CardContents.AL:
                    text.text = ad.LowerCase;
                    break;
                default:
                case CardContents.AU:
                    text.text = ad.UpperCase;
                    break;
         }
    }

    /// <summary>
    /// Do Animations for facing up the cards.
    /// The images of cards will be tuned to blank, and disply on the texts.
    /// In case of debug, the images will be tuned more transparency.
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingupAnimation(ACardInfo cardInfo)
    {
        // Real cards switch to the blank face and enable the cardText child, so that child must
        // exist. Dummy cards get the x03 sprite and leave their text untouched.
        if (!cardInfo.isDummy)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = true;
        }
        else 
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");
        }
        // In debug or fully visible mode the face is drawn at half opacity. DoFacingDownAnimation
        // restores full opacity in the same modes.
        if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1,1,1,.5f);
        }
    }

    /// <summary>
    /// Do animation for facing down the cards.
    /// In case of non-debug, the texts will be disabled.
    /// In case of debug, the images will be back to normal. the texts do not matter at all.
    /// </summary>
    /// <param name="cardInfo"></param>
    public override void DoFacingDownAnimation(ACardInfo cardInfo)
    {
        if(!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible)
        {
            // Because of the ||, the text is hidden unless isWithImages and isImageOnly are both
            // true. For example, isWithImages true with isImageOnly false still hides it.
            if(!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly)
            {
                cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>().enabled = false;
            }
        }

        // The sprite is not changed here. In debug or visible mode, only the half opacity set when
        // facing up is undone.
        if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
        {
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1,1,1,1);
        }
    }

    /// <summary>
    /// Do Animaiton of completion.
    /// In this DiAnimation, the cards will be scaled up and turn to alpha 0. 
    /// The image and text on the cards will be turned to alpha 0.
    /// </summary>
    /// <param name="cardInfo"></param>
    /// <param name="sequence"></param>
    /// <param name="aCardAnimation"></param>
    /// <returns></returns>
    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation)
    { 
        Image image = cardInfo.gameObject.GetComponent<Image>();
        Text mainText = null;
        // Find requires the cardText child added by SetTextComponent. Without that child, the
        // GetComponent call throws before the sequence is built.
        mainText = cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>();

        // Append starts the scale after anything already in the sequence, and each Join runs
        // alongside it. The scale to 2 and both fades to alpha 0 therefore share the same 0.3
        // seconds.
        sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>().DOScale(2f, .3f))
            .Join(DOTween.ToAlpha(
                    () => image.color, Color => image.color = Color, 0f, .3f
                )
            )
            .Join(DOTween.ToAlpha(
                    () => mainText.color, Color => mainText.color = Color, 0f, .3f
                )
            )
            .OnComplete(() => { aCardAnimation.FinishAnimation(cardInfo); });
        // The same sequence is returned so the caller can extend or play it. The completion
        // callback belongs to the whole sequence, so FinishAnimation runs only once everything in
        // it has finished.
        return sequence;
    }

    /// <summary>
    /// To exchange data
    /// </summary>
    /// <param name="data1"></param>
    /// <param name="data2"></param>
    public override void ExchangeData(ICardData data1, ICardData data2)
    {
        ((AlphabetData)data1).InfoId = ((AlphabetData)data2).InfoId;
        ((AlphabetData)data1).UpperCase = ((AlphabetData)data2).UpperCase;
        ((AlphabetData)data1).LowerCase = ((AlphabetData)data2).LowerCase;
        ((AlphabetData)data1).Hiragana = ((AlphabetData)data2).Hiragana;
        ((AlphabetData)data1).Pronunciation = ((AlphabetData)data2).Pronunciation;
    }
}

/*
 * Builds and runs a kana card deck from the kana database table. LoadCardData fills cardDataSet
 * using the query set in the constructor, and ShuffleCardData reorders that array in place.
 * SetCardData reads cardDataSet, so LoadCardData has to run first. SetCardData turns row indexes
 * into groups of two to four identical KanaData copies, shuffles them, and binds each one to a
 * card's KanaInfo along with a child label named "cardText". The face-up, face-down and
 * disappearing animations later find that label by name, while CurrentSetting picks hiragana or
 * katakana text and the debug visibility.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KanaSet : ACardSet
{

    /// <summary>
    /// Master array of every kana row, null until LoadCardData runs; dealt cards are copies taken
    /// from it by index.
    /// </summary>
    private KanaData[] cardDataSet;
    
    public KanaSet()
	{
		queryStatement = "SELECT * FROM kana";
		// The kana query is already assigned when the base Initialize call runs.
		Initialize();
	}
	
	//++++++++++++++++++++++++++++++++++++++++++++++++

	public override ICardSet LoadCardData()
	{

		// Each row becomes one KanaData, and a DBNull or a column of another type makes the casts
		// below throw InvalidCastException.
		DataTable dt = this.sqlDB.ExecuteQuery(queryStatement);

        // Sized to the row count, so an empty table gives an empty array rather than null.
        this.cardDataSet = new KanaData[dt.Rows.Count];
		int count = 0;
		foreach (DataRow dr in dt.Rows) {//for all data from kana table
			if(count < dt.Rows.Count){
				this.cardDataSet[count] = new KanaData(){
						InfoId = (int)dr["InfoId"],
						Katakana = (string)dr["Katakana"],
						Hiragana = (string)dr["Hiragana"],
						Romaji = (string)dr["Romaji"],
						Pronunciation = (string)dr["Pronunciation"]
				};
			}				
			else
				break;
			count++;
		}
		// Returns the same set so a call such as ShuffleCardData can follow directly.
		return this;
	}
    
    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override void SetDetailDisplay(GameObject go){
        SetupCardFrameComponents(go.transform, "_main", new Color32(127, 255, 127, 255), Color.black, TextAnchor.UpperCenter, VerticalWrapMode.Overflow);
        SetupCardFrameComponents(go.transform, "_rightup", new Color32(127, 100, 100, 255), Color.black, TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_leftdown", null, Color.black, TextAnchor.MiddleCenter);
        SetupCardFrameComponents(go.transform, "_rightdown", new Color32(127, 191, 255, 255), Color.black, TextAnchor.MiddleCenter);

        // The fourth and fifth numbers match the frame names' quadrants, for example _rightup at
        // 250, 130 and _leftdown at -250, -130, which leaves _main in the upper-left slot.
        SetTextComponentSize(go.transform.Find("_main").GetComponent<Text>(), 250, 500f, 260, -250f, 130f, new Color32(127, 255, 127, 255));
		SetTextComponentSize(go.transform.Find("_rightup").GetComponent<Text>(), 80, 500f, 260f, 250f, 130f, new Color32(65, 105, 225, 255));
		SetTextComponentSize(go.transform.Find("_leftdown").GetComponent<Text>(), 80, 500f, 260f, -250f, -130f, Color.black);
		SetTextComponentSize(go.transform.Find("_rightdown").GetComponent<Text>(), 80, 500f, 260f, 250f, -130f, new Color32(127, 191, 255, 255));
		go.transform.Find("_main").GetComponent<Text>().enabled = true;
		go.transform.Find("_rightup").GetComponent<Text>().enabled = true;
		go.transform.Find("_leftdown").GetComponent<Text>().enabled = true;
		go.transform.Find("_rightdown").GetComponent<Text>().enabled = true;
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override void DisplayDetailDisplay(GameObject go, ACardData cardData){
        KanaData tempData = (KanaData)cardData;
        // HH puts hiragana in the main frame and katakana below it, and KK swaps them; any other
        // setting leaves both frames with their previous text.
        switch(CurrentSetting.cardContents){
            case CardContents.HH:
                go.transform.Find("_main").GetComponent<Text>().text = tempData.Hiragana;
                go.transform.Find("_leftdown").GetComponent<Text>().text = tempData.Katakana;
                break;
            
            case CardContents.KK:
                go.transform.Find("_main").GetComponent<Text>().text = tempData.Katakana;
                go.transform.Find("_leftdown").GetComponent<Text>().text = tempData.Hiragana;
                break;
            
            default:
                break;
        }
        // Pronunciation and romaji are written for every setting before the panel is shown.
        go.transform.Find("_rightup").GetComponent<Text>().text = tempData.Pronunciation;
        go.transform.Find("_rightdown").GetComponent<Text>().text = tempData.Romaji;
        go.gameObject.SetActive(true);
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++
    public override void SetCardData(GameObject[] Cards){
        List<int> temp = new List<int>();
        int count = 0;
        // Indexes into cardDataSet, one per group of identical cards to deal.
        temp = GenerateCardSet(this.cardDataSet);

        KanaData[] tempCardData = new KanaData[Cards.Length];
        // maxCardNumber has to be set before the loop below, because SetTextComponentSize(Text)
        // picks the label size from it.
        this.maxCardNumber = tempCardData.Length;
        // The index count times the group size must equal Cards.Length. Fewer leaves null slots
        // that make ShuffleCard throw, and more runs past the end of tempCardData.
        GenerateCardData(temp, tempCardData, Cards.Length);
        ShuffleCard(tempCardData);
        
        List<int> processedNumberList = new List<int>();
        foreach(KanaData kd in tempCardData){
            // Every card needs a KanaInfo component, and Initialize runs before its label is
            // added.
            Cards[count].GetComponent<KanaInfo>().Initialize(kd);
            SetTextComponent(Cards[count], processedNumberList, kd, count);
            SetupBackImage(processedNumberList, kd, Cards[count].GetComponent<KanaInfo>().gameObject);

            //for debug
            if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible){
                // In debug or fully visible mode the blank face sprite replaces the card back, so
                // faces stay readable.
                Cards[count].GetComponent<KanaInfo>().gameObject.GetComponent<Image>().sprite 
                        = Resources.Load<Sprite>("Images/cards/blank");
            }
            else
                this.cardManager.SetCardBack(Cards[count].GetComponent<KanaInfo>());
            count++;
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    private void GenerateCardData(List<int> cardSetList, KanaData[] tempCardData, int cardsLength){
        // kc is the next free slot. With TwoCards and indexes [5, 9], slots 0 and 1 copy row 5,
        // slots 2 and 3 copy row 9, and kc ends at 4.
        int kc = 0;
        foreach(int n in cardSetList){
            // A setting outside the three cases fills no slots.
            switch(CurrentSetting.aSetOfCard){
                case ASetOfCard.TwoCards:
                    // Each slot needs its own object because ShuffleCard moves contents by copying
                    // fields, and a shared object would be overwritten during a swap.
                    tempCardData[kc] = new KanaData();
                    tempCardData[kc+1] = new KanaData();
                    ExchangeData(tempCardData[kc], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+1], this.cardDataSet[n]);
                    kc = kc+2;
                break;

                case ASetOfCard.ThreeCards:
                    tempCardData[kc] = new KanaData();
                    tempCardData[kc+1] = new KanaData();
                    tempCardData[kc+2] = new KanaData();
                    ExchangeData(tempCardData[kc], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+1], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+2], this.cardDataSet[n]);
                    kc = kc+3;
                break;

                case ASetOfCard.FourCards:
                    tempCardData[kc] = new KanaData();
                    tempCardData[kc+1] = new KanaData();
                    tempCardData[kc+2] = new KanaData();
                    tempCardData[kc+3] = new KanaData();
                    ExchangeData(tempCardData[kc], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+1], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+2], this.cardDataSet[n]);
                    ExchangeData(tempCardData[kc+3], this.cardDataSet[n]);
                    kc = kc+4;
                break;
            }            
        }
    }

    // ++++++++++++++++++++++++++++++++++++++++++++++++

    private void ShuffleCard(KanaData[] tempCardData){
        // ExchangeData copies the fields of its second argument into its first, so swapping two
        // slots takes three copies through this scratch object.
        KanaData kdTemp = new KanaData();
        System.Random random = new System.Random();
        System.Random randomFirst = new System.Random(random.Next(500));
        System.Random randomSecond = new System.Random(random.Next(1000));
        int indexFirst;
        int indexSecond;
        for(int j = 0; j < 4; j++){
            // The two seed ranges, 0 to 1999 and 2000 to 2499, never overlap. Equal seeds would
            // give equal index sequences, and the inequality check would then skip every swap in
            // the round.
            randomFirst = new System.Random(random.Next(2000));
            randomSecond =  new System.Random(random.Next(2000, 2500));
            for(int i =0; i < tempCardData.Length; i++){
                indexFirst = randomFirst.Next(tempCardData.Length);
                indexSecond = randomSecond.Next(tempCardData.Length);
                // Identical indexes would swap a slot with itself, so they are skipped.
                if(indexFirst != indexSecond){
                    ExchangeData(kdTemp, tempCardData[indexFirst]);
                    ExchangeData(tempCardData[indexFirst], tempCardData[indexSecond]);
                    ExchangeData(tempCardData[indexSecond], kdTemp);
                }
            }
        }
        // Final pass: each position i is swapped with one random position, so every slot is
        // visited at least once.
        randomFirst = new System.Random(random.Next(2500, 3000));
        for(int i =0; i < tempCardData.Length; i++){
            indexFirst = randomFirst.Next(tempCardData.Length);
            if( indexFirst != i){
                ExchangeData(kdTemp, tempCardData[i]);
                ExchangeData(tempCardData[i], tempCardData[indexFirst]);
                ExchangeData(tempCardData[indexFirst], kdTemp);
            }
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override ICardSet ShuffleCardData(){
        // Needs LoadCardData first; a null cardDataSet throws here.
        KanaData kdTemp = new KanaData();
        System.Random random = new System.Random();
        for(int i = 0; i < this.cardDataSet.Length; i++){
            int j = random.Next(this.cardDataSet.Length);
            ExchangeData(kdTemp, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[j]);
            ExchangeData(this.cardDataSet[j], kdTemp);
        }
        // The seeds 1000 and 2000 give the same index sequence on every call, so the result only
        // varies because of the time-seeded pass before them.
        System.Random randomFirst = new System.Random(1000);
        for(int i = 0; i < this.cardDataSet.Length; i++){
            int j = randomFirst.Next(this.cardDataSet.Length);
            ExchangeData(kdTemp, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[j]);
            ExchangeData(this.cardDataSet[j], kdTemp);
        }
        System.Random randomSecond = new System.Random(2000);
        for(int i = 0; i < this.cardDataSet.Length; i++){
            int j = randomSecond.Next(this.cardDataSet.Length);
            ExchangeData(kdTemp, this.cardDataSet[i]);
            ExchangeData(this.cardDataSet[i], this.cardDataSet[j]);
            ExchangeData(this.cardDataSet[j], kdTemp);
        }
        return this;
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++
    //カードにテキストをセットする

    private void SetTextComponent(GameObject targetCard, List<int> processedNumberList, KanaData kd, int i){
        // The name "cardText" must match the Find calls in the animation methods.
        Text tempText = AddAndSetTextComponent("cardText", targetCard, true, false, TextAnchor.MiddleCenter, Color.black);
        SetTextComponentSize(tempText);
        BuildTextComponent(kd, tempText);
        SetComponentsEnabled(tempText);
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++
    //テキスト部品のサイズを変える

    private void SetTextComponentSize(Text text){
        // More cards give a smaller label: 24 gives 150, 180, 280 and 48 gives 80, 80, 130. Any
        // other count leaves the label at its default size.
        switch(this.maxCardNumber){
            case 24:
                SetTextComponentSize(text ,150, 180f, 280f);
            break;
            
            case 36:
                SetTextComponentSize(text ,120, 130f, 205f);
            break;

            case 48:
                SetTextComponentSize(text ,80, 80f, 130f);
            break;
        }
    }
    //++++++++++++++++++++++++++++++++++++++++++++++++
    //テキスト部品にテキストをセットする

    private void BuildTextComponent(KanaData kd, Text text){
        // Any setting other than KK shows hiragana.
        switch(CurrentSetting.cardContents){
            case CardContents.KK:
                text.text = kd.Katakana;
            break;
            
            case CardContents.HH:
            default:
                text.text = kd.Hiragana;
            break;
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override void DoFacingupAnimation(ACardInfo cardInfo){
        // A dummy card gets the x03 sprite and its label stays hidden.
        if(!cardInfo.isDummy){
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/blank");
            GameObject cardText = cardInfo.gameObject.transform.Find("cardText").gameObject;
            cardText.GetComponent<Text>().enabled = true;
        }
        else
            cardInfo.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/cards/x03");

        //for Debug
        if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible){
            // Half alpha marks face-up cards while every face is visible anyway.
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }        
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override void DoFacingDownAnimation(ACardInfo cardInfo){
        // In normal mode the label is hidden unless both isWithImages and isImageOnly are set.
        if(!CurrentSetting.isDebug && !CurrentSetting.isCompletelyVisible){
            if(!CurrentSetting.isWithImages || !CurrentSetting.isImageOnly){
                GameObject cardText = cardInfo.gameObject.transform.Find("cardText").gameObject;
                cardText.GetComponent<Text>().enabled = false;
            }
        }

        // Restores the full alpha that face-up set to 0.5 in debug mode.
        if(CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible)
            cardInfo.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++
    //ゲーム中にカードが消える時のアニメーション    

    public override Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation){
        var image = cardInfo.gameObject.GetComponent<Image>();
        Text mainText = null;
        mainText = cardInfo.gameObject.transform.Find("cardText").gameObject.GetComponent<Text>();
        // Scaling to 2 and fading the image and label to alpha 0 run together over 0.3 seconds.
        sequence.Append(cardInfo.gameObject.GetComponent<RectTransform>()
                            .DOScale(2f, 0.3f))
                            .Join(DOTween.ToAlpha(()=> image.color, Color => image.color = Color, 0f, 0.3f))
                            .Join(DOTween.ToAlpha(()=> mainText.color, Color => mainText.color = Color, 0f, 0.3f))
                            .OnComplete(() =>
                            {
                                // OnComplete is attached to the whole passed-in sequence, so
                                // FinishAnimation runs only after everything already in that
                                // sequence has finished.
                                aCardAnimation.FinishAnimation(cardInfo);
                            });
        return sequence;
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++

    public override void ExchangeData(ICardData data1, ICardData data2){
        ((KanaData)data1).InfoId = ((KanaData)data2).InfoId;
        ((KanaData)data1).Hiragana = ((KanaData)data2).Hiragana;
        ((KanaData)data1).Katakana = ((KanaData)data2).Katakana;
        ((KanaData)data1).Romaji = ((KanaData)data2).Romaji;
        ((KanaData)data1).Pronunciation = ((KanaData)data2).Pronunciation;
    }
}

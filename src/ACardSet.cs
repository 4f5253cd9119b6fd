/*
 * Base class for card sets in a card-matching game. Its setup calls (SetTargetDB, SetSQLStatement,
 * LoadCardData, ShuffleCardData) return the same instance, so they can be chained, and subclasses
 * override the empty hooks for data, animation and detail display. Judge and scoring both read the
 * static opened-card slots of CardManager, and CurrentSetting.aSetOfCard decides how many slots
 * they use. Initialize must run before scoring, because GetPointsAndDoMessageAnimation reads the
 * timer that Initialize finds. The random helpers pick distinct numbers for the cards to deal or
 * skip, and the text helpers build or restyle UI Text children under a card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class ACardSet : ICardSet {

	protected int maxCardNumber;
	protected SqliteDatabase sqlDB;
	protected string queryStatement;
    /// <summary>
    /// Set by Initialize; its elapsedTime is what the time bonus in GetPointsAndDoMessageAnimation
    /// is measured against.
    /// </summary>
    protected TimerScript ts;
	/// <summary>
	/// Elapsed time at the previous scored match; while it is still 0 no time bonus is given.
	/// </summary>
	protected float preMatchupTime;
    public bool hasAdditionalInformation;
    protected CardManager cardManager;
    
    /// <summary>
    /// Resources path that MakeMessagePrefab loads and instantiates once per message.
    /// </summary>
    private string pointDisplayPrefabFilePath = "Prefabs/PointDisplayPrefab";

    /// <summary>
    /// The default returns the instance unchanged, so a chain of setup calls still works when a
    /// subclass has nothing to load.
    /// </summary>
    public virtual ICardSet LoadCardData () {
        return this;
    }
    
    public virtual ICardSet ShuffleCardData () {
        return this;
    }

    //Resorcesで配置しているデータベースファイルを指定する
    public virtual ICardSet SetTargetDB (String DBFileName) {
        // Replaces any earlier database object; the name is passed to SqliteDatabase as given.
        this.sqlDB = new SqliteDatabase(DBFileName);
        return this;
    }

    //取得するテーブルを指定する
    //* WHERE句は必ず入れておくこと
    public virtual ICardSet SetSQLStatement (String SQLStatement) {
        this.queryStatement = SQLStatement;
        return this;
    }

    public virtual void SetCardData (GameObject[] Cards) {
    }

    public virtual void ExchangeData (ICardData data1, ICardData data2) {
    }

    /// <summary>
    /// Scores the opened cards, spawns the floating score messages and records this match time for
    /// the next call. The result is base points times comboCount plus the time bonus, e.g. 120
    /// points, combo 2 and 2 seconds since the previous match give 240 + (5 - 2) * 50 = 390.
    /// </summary>
    public virtual int GetPointsAndDoMessageAnimation (int comboCount) {
        
        int points;
        int passedSeconds;
        int remainingBonusSeconds;
		int bonus = 50;
        // The set size decides which CalculatePoints overload runs and how many opened-card slots
        // are read; any value not listed falls back to two cards.
        switch (CurrentSetting.aSetOfCard) {
            case ASetOfCard.ThreeCards:
                points = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>(), CardManager.openedCard_03.GetComponent<ACardInfo>());
                break;
            case ASetOfCard.FourCards:
                points = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>(), CardManager.openedCard_03.GetComponent<ACardInfo>(), CardManager.openedCard_04.GetComponent<ACardInfo>());
                break;
            case ASetOfCard.TwoCards:
            default:
                points = CalculatePoints(CardManager.openedCard_01.GetComponent<ACardInfo>(), CardManager.openedCard_02.GetComponent<ACardInfo>());                        
                break;
        }

        Color rColor = Color.white;
        
        // The cast truncates toward zero, so 1.9 seconds counts as 1.
        passedSeconds = (int)(ts.elapsedTime - this.preMatchupTime);
        // Spawned with empty text at y 400, above the points line at y 200 and the bonus line at y
        // 0; the numeric arguments go unchanged to PointMessageDisplay.Initialize.
        MakeMessagePrefab(comboCount, string.Empty, rColor, 0, 400, 200, 0, 400, 2, new Color32(0, 0, 0, 255), 3, 3.5f, 1f, 0, 0, DoTweenMode.DoMoveY);
        MakeMessagePrefab(comboCount, "+ <size=65>" + points * comboCount + "</size> pts", Color.white, 0, 400, 200, 0, 200, 2, new Color32(0, 0, 0, 255), 3, 2.5f, 1f, 0, 0, DoTweenMode.DoMoveY);
        // With CurrentSetting.isCompletelyVisible each remaining bonus second is worth 10 points
        // instead of 50.
        if (CurrentSetting.isCompletelyVisible) {
            bonus = 10;
        }

        // A bonus needs an earlier match and 1 to 4 whole seconds since it; the first match, or
        // one under a second later, falls to the else branch.
        if ((this.preMatchupTime != 0) && passedSeconds < 5 && passedSeconds >= 1) {
            //Time Bonusは50pts
            //残り時間は5秒
            remainingBonusSeconds = 5 - passedSeconds;
            // The shown bonus matches the term added to the result, e.g. 2 seconds passed gives 3
            // * 50 = 150.
            MakeMessagePrefab(comboCount, "Time Bonus" + " + <size=45>" + remainingBonusSeconds * bonus + "</size> pts", rColor, 30, 400, 200, 0, 0, 2, new Color32(0, 0, 0, 255), 3, 1.5f, 1f, 0, 0, DoTweenMode.DoMoveY);
        } else {
            //残り時間が0秒の場合
            passedSeconds = 5;
        }
        // Recorded after the bonus check, so the next call measures from this match.
        preMatchupTime = ts.elapsedTime;
        // Because passedSeconds was forced to 5 when no bonus applies, the bonus term is zero in
        // that case.
        return points * comboCount + (5 - passedSeconds) * bonus;

    }

    /// <summary>
    /// Assigns Kind 0, 1 and 2 in turn to cards sharing an InfoId and 3 to any more, using InfoId
    /// plus 10000, 20000 or 30000 as keys in the caller's list. For example, three cards with
    /// InfoId 7 add 10007, 20007 and 30007 and get 0, 1 and 2. The list must be shared across one
    /// deal, and the keys stay distinct only while InfoId is below 10000.
    /// </summary>
    protected void SetupBackImage (List<int> processedNumberList, ACardData acd, GameObject targetCard) {
        if (!processedNumberList.Contains(acd.InfoId + 10000)) {
            processedNumberList.Add(acd.InfoId + 10000);
            // Kind is written to the target card's own data, not to acd.
            targetCard.GetComponent<ACardInfo>().CardData.Kind = 0;
        } else if (!processedNumberList.Contains(acd.InfoId + 20000)) {
            processedNumberList.Add(acd.InfoId + 20000);
            targetCard.GetComponent<ACardInfo>().CardData.Kind = 1;
        } else if (!processedNumberList.Contains(acd.InfoId + 30000)) {
            processedNumberList.Add(acd.InfoId + 30000);
            targetCard.GetComponent<ACardInfo>().CardData.Kind = 2;
        } else {
            targetCard.GetComponent<ACardInfo>().CardData.Kind = 3;
        }
    }

	/// <summary>
	/// Base 10 plus a bonus for cards turned few times. Both turned at most once gives 120, exactly
	/// one of them gives 40, both at most twice gives 20, and otherwise 10.
	/// </summary>
	public virtual int CalculatePoints (ACardInfo cardInfo1, ACardInfo cardInfo2) {
		int points = 10;
		if(cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1){
			points += 110;
		} else if(cardInfo1.CardData.TurnedTimes <= 1 || cardInfo2.CardData.TurnedTimes <= 1){
			points += 30;
		} else if(cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2){
			points += 10;
		}
        // Integer division leaves 1 for 120 and 0 for every lower score.
        if (CurrentSetting.isCompletelyVisible) points /= 100;
		return points;
	}

	/// <summary>
	/// Base 30. All three at most once gives 360, two gives 160, one gives 60, all at most twice
	/// gives 60, two at most twice gives 40, and otherwise 30; the division by 100 below leaves 3,
	/// 1 or 0.
	/// </summary>
	public virtual int CalculatePoints (ACardInfo cardInfo1, ACardInfo cardInfo2, ACardInfo cardInfo3) {
		int points = 30;
		if(cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1){
			points += 330;
		} else if((cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1) || (cardInfo1.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1) ||(cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1)){
			points += 130;
		} else if(cardInfo1.CardData.TurnedTimes <= 1 || cardInfo2.CardData.TurnedTimes <= 1 || cardInfo3.CardData.TurnedTimes <= 1){
			points += 30;
		} else if(cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2){
			points += 30;
		} else if((cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2) || (cardInfo1.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2) ||(cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2)){
			points += 10;
		}
        if (CurrentSetting.isCompletelyVisible) points /= 100;
		return points;
	}

	/// <summary>
	/// Base 50, with tiers checked from best down. All four at most once gives 600, three gives
	/// 380, two gives 180, one gives 80, all at most twice gives 80, three at most twice gives 70,
	/// two gives 60, and otherwise 50. Dividing by 100 leaves 6, 3, 1 or 0.
	/// </summary>
	public virtual int CalculatePoints (ACardInfo cardInfo1, ACardInfo cardInfo2, ACardInfo cardInfo3, ACardInfo cardInfo4) {
		int points = 50;
		if(cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1){
			points += 550;
		} else if((cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1) || (cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1) || (cardInfo1.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1) || (cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1)){
			points += 330;
		} else if((cardInfo1.CardData.TurnedTimes <= 1 && cardInfo2.CardData.TurnedTimes <= 1) || (cardInfo1.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1) || (cardInfo1.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1) || (cardInfo2.CardData.TurnedTimes <= 1 && cardInfo3.CardData.TurnedTimes <= 1) || (cardInfo2.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1) || (cardInfo3.CardData.TurnedTimes <= 1 && cardInfo4.CardData.TurnedTimes <= 1)){
			points += 130;
		} else if(cardInfo1.CardData.TurnedTimes <= 1 || cardInfo2.CardData.TurnedTimes <= 1 || cardInfo3.CardData.TurnedTimes <= 1 || cardInfo4.CardData.TurnedTimes <= 1){
			points += 30;
		} else if(cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2){
			points += 30;
		} else if((cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2) || (cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2) || (cardInfo1.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2) || (cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2)){
			points += 20;
		} else if((cardInfo1.CardData.TurnedTimes <= 2 && cardInfo2.CardData.TurnedTimes <= 2) || (cardInfo1.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2) || (cardInfo1.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2) || (cardInfo2.CardData.TurnedTimes <= 2 && cardInfo3.CardData.TurnedTimes <= 2) ||(cardInfo2.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2) || (cardInfo3.CardData.TurnedTimes <= 2 && cardInfo4.CardData.TurnedTimes <= 2)){
			points += 10;
		}
        if (CurrentSetting.isCompletelyVisible) points /= 100;
        return points;
	}

	/// <summary>
	/// Graphics are shown only in debug or isCompletelyVisible mode and hidden otherwise; an empty
	/// argument list changes nothing.
	/// </summary>
	public void SetComponentsEnabled (params Graphic[] graphics) {
		foreach (Graphic g in graphics) {
			if (CurrentSetting.isDebug || CurrentSetting.isCompletelyVisible) {
				g.enabled = true;
			} else {
				g.enabled = false;
			}
		}
	}

	/// <summary>
	/// Creates a new child with a Text on every call, even when one with that name already exists;
	/// a null anchor or color leaves the Text default.
	/// </summary>
	public Text AddAndSetTextComponent (string objectName, GameObject targetCard, bool isSupportRichText, bool isRaycastTarget, TextAnchor? textAnchor, Color32? color) {
		GameObject textComponentObject = new GameObject(objectName);
		// Assigning parent keeps the world transform, so local scale is reset to 1 right after.
		textComponentObject.transform.parent = targetCard.transform;
		textComponentObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Text textComponent = textComponentObject.AddComponent<Text>();
		textComponent.supportRichText = isSupportRichText;
		textComponent.raycastTarget = isRaycastTarget;
		if (textAnchor != null) textComponent.alignment = textAnchor.Value;
		// Uses the first Font that FindObjectsOfTypeAll returns; if none is loaded, the index
		// throws.
		textComponent.font = Resources.FindObjectsOfTypeAll<Font>()[0];
		if (color != null) textComponent.color = (Color)color;
		return textComponent;
	}

    /// <summary>
    /// The default has no extra information object and returns null.
    /// </summary>
    public virtual GameObject GetAdditionalInformationObject (GameObject gameObject, ACardData aCardData) {
        return null;
    }

    public virtual GameObject InitializeAdditionalInformationObject (GameObject gameObject) {
        return null;
    }

	public virtual void CloseAdditionalInformationObject (GameObject gameObject) {
	}

    /// カードが表に向くアニメーション
    public virtual void DoFacingupAnimation (ACardInfo cardInfo) {
    }

    /// カードが裏に向くアニメーション
    public virtual void DoFacingDownAnimation (ACardInfo cardInfo) {
    }

    /// <summary>
    /// The default adds nothing and returns the caller's sequence, so the caller can keep appending
    /// to it.
    /// </summary>
    public virtual Sequence DoDisappearingAnimation (ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation) {
        return sequence;
    }

    //詳細情報を表示するためのCubeを設定する
    public virtual void SetDetailDisplay (GameObject go) {
        return;
    }

    //詳細情報を表示するためのCubeに情報を表示する
    public virtual void DisplayDetailDisplay (GameObject go, ACardData cardData) {
        return;
    }

    //詳細情報の消去
    public virtual void EraseDetailDisplay (GameObject go) {
        // Deactivates the object rather than destroying it.
        go.gameObject.SetActive(false);
    }

    //動的な図情報共通部分
    public virtual void SetupCardFrameComponents (Transform ttf, string targetObjectName, Color32? targetColor, Color32? targetOutlineColor, TextAnchor? textAnchor, VerticalWrapMode? verticalWrapMode = null) {
        GameObject targetGameObject = null;
        Text targetTextComponent = null;
        Outline targetOutline = null;
        // Looking the child up by name keeps repeat calls from adding duplicates.
        if (ttf.Find(targetObjectName) == null) {
            targetGameObject = new GameObject(targetObjectName);
            targetGameObject.transform.SetParent(ttf, false);
            targetGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            targetTextComponent = targetGameObject.AddComponent<Text>();
        } else {
            //最初に存在しない場合があるので、動的取得としておくこと
            targetGameObject = ttf.Find(targetObjectName).gameObject;
            targetTextComponent = targetGameObject.GetComponent<Text>();
        }
        targetOutline = targetGameObject.GetComponent<Outline>();
        if (targetOutline == null) {
            targetOutline = targetGameObject.AddComponent<Outline>();
        }
        if (targetOutlineColor != null) {
            targetOutline.effectColor = (Color)targetOutlineColor;
        }
        if (textAnchor != null) {
            targetTextComponent.alignment = textAnchor.Value;
        }
        if (targetColor != null) {
            targetTextComponent.color = (Color)targetColor;
        }   
        if (verticalWrapMode != null) targetTextComponent.verticalOverflow = verticalWrapMode.Value;
        targetTextComponent.supportRichText = true;
        targetTextComponent.font = Resources.FindObjectsOfTypeAll<Font>()[0];
        targetTextComponent.raycastTarget = false;
        targetTextComponent.enabled = false;
    }

    //動的な説明情報共通部分
    public virtual void SetTextComponentSize (Text targetTextComponent, int? fontSize, float width, float height, float x = 0, float y = 0, Color32? color = null) {
        if (fontSize != null) targetTextComponent.fontSize = fontSize.Value;
        targetTextComponent.rectTransform.sizeDelta = new Vector2(width, height);
        targetTextComponent.rectTransform.localPosition = new Vector2(x, y);
        if (color != null) targetTextComponent.color = (Color)color;
    }

    /// <summary>
    /// Finds the timer and card manager by scene object name; if either object is missing,
    /// GetComponent is called on null and throws.
    /// </summary>
    public void Initialize () {
        ts = GameObject.Find("TextGameTime").GetComponent<TimerScript>();
        cardManager = GameObject.Find("CanvasBack").GetComponent<CardManager>();
    }

    /// <summary>
    /// Instantiates a new message prefab for each call and passes every argument, plus the canvas
    /// name, to PointMessageDisplay.Initialize; this class keeps no reference to it.
    /// </summary>
    public void MakeMessagePrefab (int comboCount, string text, Color color, int fontsize, int width, int height, int x, int y, int scale, Color32 outlineColor, int outlineDistance, float value_01, float value_02, float value_03, float value_04, DoTweenMode doTweenMode) {
        GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load(pointDisplayPrefabFilePath)) as GameObject;
        prefab.GetComponent<PointMessageDisplay>().Initialize(comboCount, text, color, fontsize, "CanvasUI", width, height, x, y, scale, outlineColor, outlineDistance, value_01, value_02, value_03, value_04, doTweenMode);
    }

	public int GetMaxCardNumber () {
		return this.maxCardNumber;
	}

	/// <summary>
	/// maxDataSetNumber: DBのカード数。全てのカードの数
	/// </summary>
	public List<int> GenerateSkipNumber (int skipSetNumber, int maxDataSetNumber) {
		// Draws skipSetNumber distinct ids in 1..maxDataSetNumber and redraws duplicates.
		// skipSetNumber must not exceed maxDataSetNumber or the loop cannot finish, and zero or
		// less returns an empty list.
		List<int> skipList = new List<int>();
        System.Random rnd = new System.Random();
        int index;
		// i advances only when a new id is added, so duplicate draws do not count.
		for (int i = 0; i < skipSetNumber;) {
            //IDは1から始まる
            index = rnd.Next(1, maxDataSetNumber + 1);
            if(!skipList.Contains(index)) {
                skipList.Add(index);
                i++;
            }
        }
		return skipList;
	}

	/// <summary>
	/// カードセットからランダムにセットナンバー分のカードを設定する
	/// ランダムなカードを使用
	/// </summary>
	public List<int> GenerateCardSet (ACardData[] cardData) {

		List<int> cardSet = new List<int>();

        // The count of distinct indices is cardSetNumber divided by the cards per set, e.g. 36
        // cards in threes give 12. A cardSetNumber other than 24, 36 or 48 returns an empty list.
        switch (CurrentSetting.aSetOfCard) {
            case ASetOfCard.ThreeCards:
                switch (CurrentSetting.cardSetNumber) {
                    case 24:
                        cardSet = GenerateCardSetNumber(24 / 3, cardData.Length); //=8 in maxNeededNumber
                        break;
                    case 36:
                        cardSet = GenerateCardSetNumber(36 / 3, cardData.Length); //=12 in maxNeededNumber
                        break;
                    case 48:
                        cardSet = GenerateCardSetNumber(48 / 3, cardData.Length); //=16 in maxNeededNumber
                        break;
                }
                break;
            case ASetOfCard.FourCards:
                switch (CurrentSetting.cardSetNumber) {
                    case 24:
                        cardSet = GenerateCardSetNumber(24 / 4, cardData.Length); //=6 in maxNeededNumber
                        break;
                    case 36:
                        cardSet = GenerateCardSetNumber(36 / 4, cardData.Length); //=9 in maxNeededNumber
                        break;
                    case 48:
                        cardSet = GenerateCardSetNumber(48 / 4, cardData.Length); //=12 in maxNeededNumber
                        break;
                }
                break;
            case ASetOfCard.TwoCards:
            default:
                switch (CurrentSetting.cardSetNumber) {
                    case 24:
                        cardSet = GenerateCardSetNumber(24 / 2, cardData.Length); //=12 in maxNeededNumber
                        break;
                    case 36:
                        cardSet = GenerateCardSetNumber(36 / 2, cardData.Length); //=18 in maxNeededNumber
                        break;
                    case 48:
                        cardSet = GenerateCardSetNumber(48 / 2, cardData.Length); //=24 in maxNeededNumber
                        break;
                }
                break;
        }
        return cardSet;
    }

    /// <summary>
    /// カードセット番号を作成する
    /// </summary>
    public List<int> GenerateCardSetNumber (int maxNeededNumber, int maxDataSetNumber) {

        List<int> cardSet = new List<int>();

        int index = 0;
        int generatedNo;
		System.Random rnd = new System.Random();

        // Indices run from 0 to maxDataSetNumber - 1, so they address cardData directly.
        // maxNeededNumber above maxDataSetNumber keeps this loop from finishing.
        while (index < maxNeededNumber) {
            //インデックスは0から
            generatedNo = rnd.Next(0, maxDataSetNumber);
            if (!cardSet.Contains(generatedNo)) {
                cardSet.Add(generatedNo);
                index++;
            }
        }
        return cardSet;
    }

	/// <summary>
	/// Returns false if any opened card is a dummy, and true only when the opened slots hold
	/// different objects with equal JudgeValue; any other set size gives false.
	/// </summary>
	public virtual bool Judge () {
		bool isSamePhoto = false;

		switch (CurrentSetting.aSetOfCard) {
			case ASetOfCard.TwoCards:
				if (CardManager.openedCard_01.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_02.GetComponent<ACardInfo>().isDummy) {
					return false;
				}
                //カードを2枚開いたときに、画像が同じだったらポイントを与える処理
                if (CardManager.openedCard_01 != CardManager.openedCard_02) {
                    if(CardManager.openedCard_01.GetComponent<ACardInfo>().CardData.JudgeValue
                       == CardManager.openedCard_02.GetComponent<ACardInfo>().CardData.JudgeValue) {
                        isSamePhoto = true;
                    }
                }
                break;
			case ASetOfCard.ThreeCards:
				if (CardManager.openedCard_01.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_02.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_03.GetComponent<ACardInfo>().isDummy) {
					return false;
				}
                //カードを3枚開いたときに、画像が同じだったらポイントを与える処理
                if (CardManager.openedCard_01 != CardManager.openedCard_02 && CardManager.openedCard_02 != CardManager.openedCard_03) {
                    if (CardManager.openedCard_01.GetComponent<ACardInfo>().CardData.JudgeValue
                        == CardManager.openedCard_02.GetComponent<ACardInfo>().CardData.JudgeValue
                        && CardManager.openedCard_02.GetComponent<ACardInfo>().CardData.JudgeValue
                        == CardManager.openedCard_03.GetComponent<ACardInfo>().CardData.JudgeValue) {
                        isSamePhoto = true;
                    }
                }
                break;
			case ASetOfCard.FourCards:
				if (CardManager.openedCard_01.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_02.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_03.GetComponent<ACardInfo>().isDummy || CardManager.openedCard_04.GetComponent<ACardInfo>().isDummy) {
					return false;
				}
                //カードを4枚開いたときに、画像が同じだったらポイントを与える処理
                if (CardManager.openedCard_01 != CardManager.openedCard_02 && CardManager.openedCard_02 != CardManager.openedCard_03 && CardManager.openedCard_03 != CardManager.openedCard_04) {
                    if (CardManager.openedCard_01.GetComponent<ACardInfo>().CardData.JudgeValue
                        == CardManager.openedCard_02.GetComponent<ACardInfo>().CardData.JudgeValue
                        && CardManager.openedCard_02.GetComponent<ACardInfo>().CardData.JudgeValue
                        == CardManager.openedCard_03.GetComponent<ACardInfo>().CardData.JudgeValue 
                        && CardManager.openedCard_03.GetComponent<ACardInfo>().CardData.JudgeValue
                        == CardManager.openedCard_04.GetComponent<ACardInfo>().CardData.JudgeValue) {
                        isSamePhoto = true;
                    }
                }
                break;
		}

        return isSamePhoto;
    }
}

/*
 * Runs a concentration-style card board on a Unity UI canvas: it builds the card grid, lets the
 * player turn up groups of two to four cards, judges each group, and removes the cards or turns
 * them back. Touched cards fill four static slots in order. Update calls CheckCardMatch each
 * frame, which uses SetImage to mark cards face up and to start the displayTime delay that
 * FixedUpdate counts down before judging. Wait and stop flags, set by the judge or by clicks in
 * OnGUI, start the animations. Initialize must run first.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CardManager : MonoBehaviour
{
    /// <summary>
    /// Slots for the cards turned up in the current try, filled in order 01 to 04 by TouchCard;
    /// only as many as the set size (two, three or four) are used. They are static, so every
    /// CardManager shares them, and Start and ForcedResetImage set them back to null.
    /// </summary>
    public static GameObject openedCard_01 = null;
    public static GameObject openedCard_02 = null;
    public static GameObject openedCard_03 = null;
    public static GameObject openedCard_04 = null;

    public GameObject detailDisplay;

    /// <summary>
    /// Number of cards on the board (24, 36 or 48 in the layouts handled), copied from
    /// CurrentSetting.cardSetNumber in Initialize; DoRepositionCardsPhase uses it to decide how
    /// many cards to swap.
    /// </summary>
    public int maxCardNumber;
    /// <summary>
    /// Delay before a full group is judged. SetImage sets it to 0.5 when the last slot's card
    /// finishes turning up, FixedUpdate counts it down, and CheckCardMatch judges only once it is
    /// below zero, so a value left at exactly 0 never triggers a judge.
    /// </summary>
    public float displayTime = 0f;

    public GameObject addInfoObject;
    public GameObject addInfoObject_Text;
    public GameObject addInfoObject_Image;

    /// <summary>
    /// isWaitDisappear and isWaitFacedown ask CheckCardMatch to start the disappear or face-down
    /// animations on its next pass; isStopDisappearProcess and isStopFacedownProcess mark a judged
    /// group that is held open until the player clicks (see OnGUI). isAddInfoEnd becomes true when
    /// the additional-information panel has finished scaling in, or for dummy cards that show no
    /// panel.
    /// </summary>
    private bool isWaitDisappear = false;
    private bool isWaitFacedown = false;
    private bool isStopDisappearProcess = false;
    private bool isStopFacedownProcess = false;
    private bool isAddInfoEnd = false;

    /// <summary>
    /// While true, TouchCard ignores touches; DoPostDisappearProcess sets it when a dummy card
    /// appears.
    /// </summary>
    public bool isDummyAnim = false;
    /// <summary>
    /// Guards Update so DoRepositionCardsPhase is started once per reposition phase.
    /// </summary>
    private bool isDoingRepositionProcess = false;
    /// <summary>
    /// Keeps the wrong sound to one per mismatch, because CheckCardMatch can judge the same open
    /// group again on later frames until the cards are turned face down.
    /// </summary>
    private bool isPlayedWrongSE = false;
    /// <summary>
    /// Set by DoPostDisappearProcess in reposition difficulties; while true, Update runs the swap
    /// instead of the match check, and TouchCard and OnGUI ignore input.
    /// </summary>
    public bool isReposiPhase = false;

    /// <summary>
    /// Consecutive matches; a mismatch resets it to 0 after maxComboCount has kept the highest run.
    /// </summary>
    public int comboCount = 0;
    public int maxComboCount = 0;

    /// <summary>
    /// Layout offsets used by SetupCardFrame and CreateCard: every card's x starts at
    /// sideFrameWidthHalf, and leftDiff and bottomDiff, set per layout, are subtracted from each
    /// grid position to place the card on the canvas.
    /// </summary>
    private float sideFrameWidthHalf = 120.0f;
    private float leftDiff = 0f;
    private float bottomDiff = 0f;

    public ACardSet cardSet;
    private SqliteDatabase sqlDB;

    public GameManager gameManager;
    public SoundManager soundManager;

    /// <summary>
    /// Card back sprites for back kinds 0 to 3, chosen by SetCardBack; Initialize loads only those
    /// the current settings can use.
    /// </summary>
    private Sprite spriteCardBack01;
    private Sprite spriteCardBack02;
    private Sprite spriteCardBack03;
    private Sprite spriteCardBack04;

    private Vector3 tempCardInfo_01;
    private Vector3 tempCardInfo_02;
    private Vector3 tempCardInfo_03;
    private Vector3 tempCardInfo_04;

    /// <summary>
    /// Database name handed to the card set, and Resources paths for the card prefab and the
    /// default card back sprites.
    /// </summary>
    private string targetDBname = "molesmatchup.db";
    private string cardPrefabFilePath = "Prefabs/CardsPrefab";
    private string imageCardBackPath = "Images/card_back/";
		
	/// <summary>
	/// Clears the shared open-card slots, since their static values outlive any earlier board.
	/// </summary>
	void Start ()
    {
        openedCard_01 = null;
        openedCard_02 = null;
        openedCard_03 = null;
        openedCard_04 = null;
    }
		
	/// <summary>
	/// Nothing runs until GameStart sets isGamePlaying. Outside a reposition phase the match check
	/// runs every frame; in one, the swap is started once, and DoRepositionCardsPhase clears both
	/// flags when it returns.
	/// </summary>
	void Update ()
    {
        if (this.gameManager.isGamePlaying)
        {
            if(!this.isReposiPhase)
            {
                CheckCardMatch();
            }
            else
            {
                if (!this.isDoingRepositionProcess)
                {
                    this.isDoingRepositionProcess = true;
                    DoRepositionCardsPhase();
                }
            }
        }
	}

    /// <summary>
    /// Swaps the positions of randomly chosen pairs among the cards still tagged "Card". The count
    /// depends on board size and remaining cards: a 48-card board with seven cards left swaps six
    /// cards in three pairs, and a 24-card board with three left swaps none. Other board sizes swap
    /// nothing.
    /// </summary>
    private void DoRepositionCardsPhase()
    {
        int doTimes = 0;
        int doCounter = 0;
        List<int> randomCardNum = new List<int>();

        var cards = GameObject.FindGameObjectsWithTag("Card");

        switch (this.maxCardNumber)
        {
            case 24:
                if (cards.Length >= 4) { doTimes = 4; }
                break;

            case 36:
                if (cards.Length >= 6) { doTimes = 6; }
                else if (cards.Length >= 4) { doTimes = 4; }
                break;

            case 48:
                if (cards.Length >= 8) { doTimes = 8; }
                else if (cards.Length >= 6) { doTimes = 6; }
                else if (cards.Length >= 4) { doTimes = 4; }
                break;
        }

        doCounter = doTimes;

        // Draws distinct indices until doTimes of them are collected; the switch above never asks
        // for more indices than there are cards, so the loop ends.
        System.Random rand = new System.Random();
        int randNum = 0;
        while (doCounter > 0)
        {
            randNum = rand.Next(cards.Length);
            if (!randomCardNum.Contains(randNum))
            {
                randomCardNum.Add(randNum);
                doCounter--;
            }
        }

        // Takes the indices two at a time in draw order, and each pair's cards trade places. For
        // indices [5, 2, 9, 0] the pairs are (5, 2) and (9, 0).
        int ranCard_01 = -1;
        int ranCard_02 = -1;
        foreach (int ranCard in randomCardNum)
        {
            if (ranCard_01 == -1) { ranCard_01 = ranCard; }
            else if (ranCard_02 == -1) { ranCard_02 = ranCard; }

            if (ranCard_01 >= 0 && ranCard_02 >= 0)
            {
                DoRepositionAnim(GetTargetGameObject(ranCard_01, cards), GetTargetGameObject(ranCard_02, cards));
                ranCard_01 = -1;
                ranCard_02 = -1;
            }
        }

        // Both flags are cleared here, so the next Update goes back to the match check while the
        // swap tweens are still playing.
        this.isReposiPhase = false;
        this.isDoingRepositionProcess = false;
    }

    /// <summary>
    /// Returns the card at targetNumber by counting through the array; an index past the end falls
    /// back to the first card.
    /// </summary>
    private GameObject GetTargetGameObject(int targetNumber, GameObject[] cards)
    {
        int cardCnt = 0;
        foreach (GameObject card in cards)
        {
            if (targetNumber == cardCnt)
            {
                return card;
            }
            cardCnt++;
        }

        return cards[0];
    }

    /// <summary>
    /// Reads both local positions before starting either tween, then moves each card to the other's
    /// spot over 0.3 seconds with DOTween.
    /// </summary>
    private void DoRepositionAnim(GameObject go_01, GameObject go_02)
    {
        var tempPos_01 = go_01.GetComponent<RectTransform>().localPosition;
        var tempPos_02 = go_02.GetComponent<RectTransform>().localPosition;

        go_01.GetComponent<RectTransform>().DOLocalMove(tempPos_02, 0.3f);
        go_02.GetComponent<RectTransform>().DOLocalMove(tempPos_01, 0.3f);
    }

    /// <summary>
    /// Counts displayTime down at the physics step; inside FixedUpdate, Unity's Time.deltaTime
    /// gives the fixed step length. It stops at the first value at or below zero, which then stays
    /// until SetImage sets it again.
    /// </summary>
    void FixedUpdate()
    {
        if (displayTime > 0) { displayTime -= Time.deltaTime; }
    }

    /// <summary>
    /// Prefers a user-supplied image named targetSpriteName in the persistent data folder, read
    /// from disk, and otherwise loads the built-in sprite at defaultSpritePath from Resources.
    /// </summary>
    private Sprite LoadCardBackSprite(string targetSpriteName, string defaultSpritePath)
    {
        if (System.IO.File.Exists(Application.persistentDataPath + targetSpriteName))
        {
            return GetSpriteFromFolder(Application.persistentDataPath + targetSpriteName);
        }
        return Resources.Load<Sprite>(defaultSpritePath);
    }

    /// <summary>
    /// Must be called before play: it reads the board size, loads the card back sprites, then
    /// builds the board through SetupCardFrame. In user-file mode, extra backs load only when back
    /// classification is on. Otherwise the back names saved in PlayerPrefs are used, falling back
    /// to the default names, and the second back always loads.
    /// </summary>
    public void Initialize()
    {
        this.maxCardNumber = CurrentSetting.cardSetNumber;
        
        if(CurrentSetting.isUseUserFile)
        {
            spriteCardBack01 = LoadCardBackSprite("/usf01.png", this.imageCardBackPath + "z01");
            if (CurrentSetting.isBackFaceClassify)
            {
                spriteCardBack02 = LoadCardBackSprite("/usf02.png", this.imageCardBackPath + "z02");

                if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards)
                {
                    spriteCardBack03 = LoadCardBackSprite("/usf03.png", this.imageCardBackPath + "z03");
                }
                else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards)
                {
                    spriteCardBack03 = LoadCardBackSprite("/usf03.png", this.imageCardBackPath + "z03");
                    spriteCardBack04 = LoadCardBackSprite("/usf04.png", this.imageCardBackPath + "z04");
                }
            }
        }
        else
        {
            spriteCardBack01 = Resources.Load<Sprite>(this.imageCardBackPath + PlayerPrefs.GetString("cardback_01", "z01"));
            spriteCardBack02 = Resources.Load<Sprite>(this.imageCardBackPath + PlayerPrefs.GetString("cardback_02", "z02"));

            if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards)
            {
                spriteCardBack03 = Resources.Load<Sprite>(this.imageCardBackPath + PlayerPrefs.GetString("cardback_03", "z03"));
            }
            else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards)
            {
                spriteCardBack03 = Resources.Load<Sprite>(this.imageCardBackPath + PlayerPrefs.GetString("cardback_03", "z03"));
                spriteCardBack04 = Resources.Load<Sprite>(this.imageCardBackPath + PlayerPrefs.GetString("cardback_04", "z04"));
            }
        }

        SetupCardFrame();
    }

    /// <summary>
    /// Reads the whole file into memory and decodes it into a texture. LoadImage replaces the
    /// placeholder 100 by 150 size with the image's own size, and the sprite covers the full
    /// texture with its pivot at the bottom-left corner.
    /// </summary>
    private Sprite GetSpriteFromFolder(string filePath)
    {
        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
            {
                byte[] bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                Texture2D texture = new Texture2D(100, 150);
                texture.LoadImage(bytes);
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
        }
    }

    /// <summary>
    /// Runs every frame from Update. While cards are open and no matched group is being held, it
    /// refreshes each slot through SetImage. It then judges once the last slot for the set size is
    /// face up and the displayTime delay has run out. A match adds combo points and a mismatch
    /// resets the combo; either result waits for a click or goes straight on. The second half
    /// starts whichever animation a wait flag asks for.
    /// </summary>
    public void CheckCardMatch()
    {
        bool isExecMatched = false;
        // 最初のカードが開かれた場合
        if (openedCard_01 != null && !this.isStopDisappearProcess)
        {
            SetImage(0, openedCard_01);

            // ２枚目のカードが表面になった場合
            if (openedCard_02 != null)
            {
                SetImage(1, openedCard_02);
            }

            // ３枚目のカードが表面になった場合
            if (openedCard_03 != null)
            {
                SetImage(2, openedCard_03);
            }

            // ４枚目のカードが表面になった場合
            if (openedCard_04 != null)
            {
                SetImage(3, openedCard_04);
            }

            // Only the last slot for the set size is checked, for example openedCard_03 for
            // three-card groups; TouchCard fills the earlier slots before it.
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    // 絵柄違い判定
                    if (openedCard_02 != null && openedCard_02.GetComponent<ACardInfo>().Status == CardStatus.faceup &&
                        displayTime < 0f)
                    {
                        isExecMatched = true;
                    }
                    break;

                case ASetOfCard.ThreeCards:
                    // 絵柄違い判定
                    if (openedCard_03 != null && openedCard_03.GetComponent<ACardInfo>().Status == CardStatus.faceup &&
                        displayTime < 0f)
                    {
                        isExecMatched = true;
                    }
                    break;

                case ASetOfCard.FourCards:
                    // 絵柄違い判定
                    if (openedCard_04 != null && openedCard_04.GetComponent<ACardInfo>().Status == CardStatus.faceup &&
                        displayTime < 0f)
                    {
                        isExecMatched = true;
                    }
                    break;
            }

            if (isExecMatched)
            {
                if (this.cardSet.Judge())
                {
                    PlaySoundEffect(SoundClip.BingoSE);
                    // maxComboCount rises as the combo grows, and the combo count including this
                    // match decides the points awarded.
                    this.comboCount++;
                    if (this.comboCount > this.maxComboCount) { this.maxComboCount = this.comboCount; }
                    gameManager.PlusPoints(this.cardSet.GetPointsAndDoMessageAnimation(this.comboCount));

                    // Trump cards always go to the disappear wait at once. Other sets do so only
                    // when auto-disappear is on; otherwise they hold the group open, with
                    // isCardOpened set, until a click in OnGUI. Both branches set
                    // isStopDisappearProcess, which keeps the first block from judging this group
                    // again.
                    if (openedCard_01.GetComponent<ACardInfo>().GetType() != typeof(TrumpCardInfo) && !CurrentSetting.isAutoDisappear)
                    {
                        isStopDisappearProcess = true;
                        CurrentSetting.isCardOpened = true;
                    }
                    else
                    {
                        isStopDisappearProcess = true;
                        this.isWaitDisappear = true;
                    }

                    // Shows the additional-information panel for the first card's data on
                    // non-trump, non-dummy matches when the set has it and it is turned on. The
                    // card set may return a different object, so the field is replaced. The panel
                    // is put at z 0 and last among its siblings so it draws on top, and
                    // isAddInfoEnd is set when its 0.6 second scale-in ends.
                    if (CurrentSetting.hasAdditionalData && CurrentSetting.isUseAdditionalData &&
                        CurrentSetting.cardSetKind != CardSetKind.TrumpCard && !openedCard_01.GetComponent<ACardInfo>().isDummy)
                    {
                        this.addInfoObject.GetComponent<Image>().enabled = true;

                        this.addInfoObject = this.cardSet.GetAdditionalInformationObject(this.addInfoObject, openedCard_01.GetComponent<ACardInfo>().CardData);

                        this.addInfoObject.GetComponent<RectTransform>().localPosition = new Vector3(this.addInfoObject.GetComponent<RectTransform>().localPosition.x,
                             this.addInfoObject.GetComponent<RectTransform>().localPosition.y, 0);
                        this.addInfoObject.GetComponent<RectTransform>().SetAsLastSibling();

                        this.addInfoObject.GetComponent<RectTransform>().DOScale(1.0f, 0.6f).OnComplete(() =>
                        {
                            this.isAddInfoEnd = true;
                        });
                    }
                    else
                    {
                        // With no panel shown, dummy difficulties set isAddInfoEnd now so that the
                        // disappear wait below, which can require it, is not held up.
                        if (CurrentSetting.difficulty == Difficulty.Dummy
                            || (CurrentSetting.difficulty == Difficulty.DumAndRepo && openedCard_01.GetComponent<ACardInfo>().isDummy))
                        {
                            this.isAddInfoEnd = true;
                        }
                    }
                }
                else
                {
                    if (!this.isPlayedWrongSE)
                    {
                        PlaySoundEffect(SoundClip.WrongSE);
                        this.isPlayedWrongSE = true;
                    }

                    if (this.comboCount > this.maxComboCount) { this.maxComboCount = this.comboCount; }
                    this.comboCount = 0;

                    // Mirrors the match case: trump cards, or auto face-down, turn the cards back
                    // at once; otherwise the group stays open until a click.
                    // isStopDisappearProcess stays false, so the judge repeats on later frames
                    // while these cards remain open.
                    if (openedCard_01.GetComponent<ACardInfo>().GetType() != typeof(TrumpCardInfo) && !CurrentSetting.isAutoFacedown)
                    {
                        this.isStopFacedownProcess = true;
                    }
                    else
                    {
                        this.isWaitFacedown = true;
                    }
                }
            }
        }

        // The disappear wait passes when additional data is absent or switched off, or once the
        // panel has finished appearing. It then clears the hold flags, closes the panel and starts
        // the disappear animation for every card in the group. It also lowers the rest count by
        // the group size: 2 for pairs, then 1 or 2 more for three- or four-card groups.
        if (this.isWaitDisappear)
        {
                if (!CurrentSetting.hasAdditionalData || // 追加情報がないとき
                    !CurrentSetting.isUseAdditionalData || // 追加情報の使用がOFFのとき
                    (CurrentSetting.isUseAdditionalData && // 追加情報の使用がONで
                    CurrentSetting.cardSetKind != CardSetKind.TrumpCard && this.isAddInfoEnd)) // カード情報がNoneでない場合かチェック
                {
                    this.isStopDisappearProcess = false;
                    this.isWaitDisappear = false;
                    CurrentSetting.isCardOpened = false;
                    this.isAddInfoEnd = false;

                    if (this.cardSet.hasAdditionalInformation & CurrentSetting.isUseAdditionalData)
                    {
                        this.cardSet.CloseAdditionalInformationObject(this.addInfoObject);
                    }

                    gameObject.GetComponentInParent<Animation_Disappear>().StartAnimation(openedCard_01.GetComponent<ACardInfo>(), 0);
                    gameObject.GetComponentInParent<Animation_Disappear>().StartAnimation(openedCard_02.GetComponent<ACardInfo>(), 0);
                    gameManager.MinusRestCards(2);

                    if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards)
                    {
                        gameObject.GetComponentInParent<Animation_Disappear>().StartAnimation(openedCard_03.GetComponent<ACardInfo>(), 0);
                        gameManager.MinusRestCards(1);
                    }
                    else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards)
                    {
                        gameObject.GetComponentInParent<Animation_Disappear>().StartAnimation(openedCard_03.GetComponent<ACardInfo>(), 0);
                        gameObject.GetComponentInParent<Animation_Disappear>().StartAnimation(openedCard_04.GetComponent<ACardInfo>(), 0);
                        gameManager.MinusRestCards(2);
                    }
                }
        }
        else if (this.isWaitFacedown)
        {
                // Clears the face-down and wrong-sound flags before starting the face-down
                // animation for every card in the group; the slots themselves are not emptied
                // here.
                this.isStopFacedownProcess = false;
                this.isWaitFacedown = false;
                this.isPlayedWrongSE = false;

                gameObject.GetComponentInParent<Animation_Facedown>().StartAnimation(openedCard_01.GetComponent<ACardInfo>(), 0);
                gameObject.GetComponentInParent<Animation_Facedown>().StartAnimation(openedCard_02.GetComponent<ACardInfo>(), 0);

                if (CurrentSetting.aSetOfCard == ASetOfCard.ThreeCards)
                {
                    gameObject.GetComponentInParent<Animation_Facedown>().StartAnimation(openedCard_03.GetComponent<ACardInfo>(), 0);
                }
                else if (CurrentSetting.aSetOfCard == ASetOfCard.FourCards)
                {
                    gameObject.GetComponentInParent<Animation_Facedown>().StartAnimation(openedCard_03.GetComponent<ACardInfo>(), 0);
                    gameObject.GetComponentInParent<Animation_Facedown>().StartAnimation(openedCard_04.GetComponent<ACardInfo>(), 0);
                }
        }
    }

    /// <summary>
    /// Picks the back sprite from the card's back kind. Kind 0, any kind other than 1 to 3, or back
    /// classification turned off give the first back; kinds 1, 2 and 3 give the second, third and
    /// fourth.
    /// </summary>
    public void SetCardBack(ACardInfo cardInfo)
    {
        if (!CurrentSetting.isBackFaceClassify || cardInfo.CardData.Kind == 0)
        {
            cardInfo.gameObject.GetComponent<Image>().sprite = spriteCardBack01;
        }
        else
        {
            switch (cardInfo.CardData.Kind)
            {
                case 1:
                    cardInfo.gameObject.GetComponent<Image>().sprite = spriteCardBack02;
                    break;
                case 2:
                    cardInfo.gameObject.GetComponent<Image>().sprite = spriteCardBack03;
                    break;
                case 3:
                    cardInfo.gameObject.GetComponent<Image>().sprite = spriteCardBack04;
                    break;
                default:
                    cardInfo.gameObject.GetComponent<Image>().sprite = spriteCardBack01;
                    break;
            }
        }
    }

    /// <summary>
    /// Turns a mouse press into the release of a held group, but only while no menu is open and no
    /// reposition is running. A held match is released once any additional-information panel has
    /// finished appearing; otherwise a held mismatch is released. Because &amp;&amp; binds tighter
    /// than ||, the first test reads as "no additional data and a held match". CheckCardMatch acts
    /// on the wait flags set here.
    /// </summary>
    void OnGUI()
    {
		if (Event.current.type == EventType.MouseDown)
		{
			if (!CurrentSetting.isMenuOpened && !this.isReposiPhase)
			{
				if(!CurrentSetting.hasAdditionalData && this.isStopDisappearProcess ||
					 (!CurrentSetting.isUseAdditionalData && this.isStopDisappearProcess)
					 || (CurrentSetting.isUseAdditionalData && CurrentSetting.cardSetKind != CardSetKind.TrumpCard && this.isStopDisappearProcess && this.isAddInfoEnd))
				{
					this.isWaitDisappear = true;
				}
				else if (this.isStopFacedownProcess)
				{
					this.isWaitFacedown = true;
				}
			}
		}
	}

    private void PlaySoundEffect(SoundClip soundClip)
    {
        soundManager.PlaySound(soundClip);
    }

    /// <summary>
    /// Entry point for a touched card. The touch is ignored if a menu is open, play has not
    /// started, the card is not face down, a dummy animation or reposition is running, or every
    /// slot for the set size is already filled. Otherwise the card goes into the first empty slot,
    /// the flip sound plays, its turned count grows, and the face-up animation starts with the slot
    /// index (0 to 3) as turnNum.
    /// </summary>
    public void TouchCard(ACardInfo cardInfo)
    {
        if (CurrentSetting.isMenuOpened || !this.gameManager.isGamePlaying ||
            cardInfo.Status != CardStatus.facedown || isDummyAnim || this.isReposiPhase)
        {
            return;
        }

        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.TwoCards:
                if (openedCard_01 != null && openedCard_02 != null) { return; }
                break;

            case ASetOfCard.ThreeCards:
                if (openedCard_01 != null && openedCard_02 != null && openedCard_03 != null) { return; }
                break;

            case ASetOfCard.FourCards:
                if (openedCard_01 != null && openedCard_02 != null && openedCard_03 != null && openedCard_04 != null) { return; }
                break;
        }

        int turnNum = -1;
        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.TwoCards:
                // １枚目が空なら
                if (openedCard_01 == null)
                {
                    openedCard_01 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 0;
                }
                else if (openedCard_02 == null)
                {
                    openedCard_02 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 1;
                }
                else
                {
                    return;
                }
                break;

            case ASetOfCard.ThreeCards:
                if (openedCard_01 == null)
                {
                    openedCard_01 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 0;
                }
                else if (openedCard_02 == null)
                {
                    openedCard_02 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 1;
                }
                else if (openedCard_03 == null)
                {
                    openedCard_03 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 2;
                }
                else
                {
                    return;
                }
                break;

            case ASetOfCard.FourCards:
                if (openedCard_01 == null)
                {
                    openedCard_01 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 0;
                }
                else if (openedCard_02 == null)
                {
                    openedCard_02 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 1;
                }
                else if (openedCard_03 == null)
                {
                    openedCard_03 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 2;
                }
                else if (openedCard_04 == null)
                {
                    openedCard_04 = cardInfo.gameObject;
                    PlaySoundEffect(SoundClip.FlipSE);
                    turnNum = 3;
                }
                else
                {
                    return;
                }
                break;
        }

        cardInfo.CardData.TurnedTimes++;

        // カードを開く
        gameObject.GetComponentInParent<Animation_Faceup>().StartAnimation(cardInfo, turnNum);
    }

    /// <summary>
    /// Called each frame for every open slot. It refreshes the detail display when that is enabled.
    /// Once the card has finished turning up (facingup), it marks the card faceup. If that card
    /// fills the last slot for the set size, the 0.5 second judge delay starts. Because the status
    /// changes here, the delay is set only once per card.
    /// </summary>
    public void SetImage(int index, GameObject targetCard)
    {
        var cardInfo = targetCard.GetComponent<ACardInfo>();

        if(CurrentSetting.isDetailDisplay) { cardSet.DisplayDetailDisplay(this.detailDisplay, cardInfo.CardData); }

        // 絵柄を見せるところが終わった
        if (cardInfo.Status == CardStatus.facingup)
        {
            switch (CurrentSetting.aSetOfCard)
            {
                case ASetOfCard.TwoCards:
                    // 絵柄違い判定
                    if (targetCard == openedCard_02 && cardInfo.Status == CardStatus.facingup)
                    {
                        displayTime = 0.5f;
                    }
                    break;

                case ASetOfCard.ThreeCards:
                    // 絵柄違い判定
                    if (targetCard == openedCard_03 && cardInfo.Status == CardStatus.facingup)
                    {
                        displayTime = 0.5f;
                    }
                    break;

                case ASetOfCard.FourCards:
                    // 絵柄違い判定
                    if (targetCard == openedCard_04 && cardInfo.Status == CardStatus.facingup)
                    {
                        displayTime = 0.5f;
                    }
                    break;
            }

            targetCard.GetComponent<ACardInfo>().Status = CardStatus.faceup;
        }
    }

    /// <summary>
    /// Runs after a card's disappear animation. Dummy difficulties keep the card, mark it as a
    /// dummy and play its appear animation, blocking touches through isDummyAnim. Other
    /// difficulties destroy the card at once, so a reposition started by isReposiPhase on the next
    /// Update finds only the remaining cards by tag.
    /// </summary>
    public void DoPostDisappearProcess(ACardInfo cardInfo)
    {
        if (CurrentSetting.difficulty == Difficulty.Dummy || CurrentSetting.difficulty == Difficulty.DumAndRepo)
        {
            this.isDummyAnim = true;
            cardInfo.isDummy = true;
            gameObject.GetComponentInParent<Animation_DummyAppear>().StartAnimation(cardInfo, 0);
        }
        else
        {
            DestroyImmediate(cardInfo.gameObject);

            if (CurrentSetting.difficulty == Difficulty.Reposition || CurrentSetting.difficulty == Difficulty.DumAndRepo)
            {
                this.isReposiPhase = true;
            }
        }
        if (CurrentSetting.isDetailDisplay) { EraseDetailDisplay(); }
    }

    public void EraseDetailDisplay()
    {
        cardSet.EraseDetailDisplay(this.detailDisplay);
    }

    /// <summary>
    /// Empties the shared slots and clears the face-down and wrong-sound flags; the disappear flags
    /// are left as they are.
    /// </summary>
    public void ForcedResetImage()
    {
        openedCard_01 = null;
        openedCard_02 = null;
        openedCard_03 = null;
        openedCard_04 = null;
        this.isStopFacedownProcess = false;
        this.isWaitFacedown = false;
        this.isPlayedWrongSE = false;
    }

    /// <summary>
    /// Hides a card image by making it fully transparent, disabling it and dropping its sprite.
    /// </summary>
    private void ClearImage(GameObject gameObject)
    {
        gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        gameObject.GetComponent<Image>().enabled = false;
        gameObject.GetComponent<Image>().sprite = null;
    }

    private void SetCardObject(GameObject go, float width, float height, float x, float y)
    {
        var rectTransform = go.GetComponent<RectTransform>();
        rectTransform.sizeDelta = new Vector2(width, height);
        rectTransform.localPosition = new Vector2(x, y);
    }

    /// <summary>
    /// Builds the board. It first creates the card set for the chosen kind, which also gives the
    /// name of the card info component type. It then loads and shuffles the card data from the
    /// database and lays out cardSetNumber cards in a grid. Once the cards exist, they receive
    /// their data by tag, and the Ready and Go messages play before GameStart.
    /// </summary>
    public void SetupCardFrame()
    {
        int cardWidth = 5;
        float widthDiff = 10.0f;
        float heightDiff = 10.0f;
        float cardObjectWidth = 200.0f;
        float cardObjectHeight = 300.0f;

        // sprtIndex is a grid cell left empty, with one card placed after the last row instead; -1
        // means no gap. In the default 24-card layout, five columns and gap 12 leave the centre of
        // a 5 by 5 grid empty.
        int sprtIndex = 12;
        string fileName = "Info";

        switch (CurrentSetting.cardSetKind)
        {
            case CardSetKind.TrumpCard:
                fileName = "TrumpCard" + fileName;
                this.cardSet = new TrumpCardSet();
                break;

            case CardSetKind.NationalFlag:
                fileName = "NationalFlag" + fileName;
                this.cardSet = new NationalFlagSet();
                break;

            case CardSetKind.Kana:
                fileName = "Kana" + fileName;
                this.cardSet = new KanaSet();
                break;

            case CardSetKind.Alphabet:
                fileName = "Alphabet" + fileName;
                this.cardSet = new AlphabetSet();
                break;

            case CardSetKind.AtomicSymbol:
                fileName = "AtomicSymbol" + fileName;
                this.cardSet = new AtomicSymbolSet();
                break;

            case CardSetKind.Kanji:
                fileName = "Kanji" + fileName;
                this.cardSet = new KanjiSet();
                break;

            case CardSetKind.JPref:
                fileName = "JPNPrefecture" + fileName;
                this.cardSet = new JPNPrefectureSet();
                break;
        }

        // The card set must already exist here; CheckCardMatch and OnGUI read hasAdditionalData.
        CurrentSetting.hasAdditionalData = this.cardSet.hasAdditionalInformation;

        if (CurrentSetting.isDetailDisplay) { this.cardSet.SetDetailDisplay(this.detailDisplay); }

        // The data is loaded and shuffled before any card is created, and SetCardData below hands
        // it to the created cards.
        cardSet.SetTargetDB(this.targetDBname).LoadCardData().ShuffleCardData();

        if (cardSet.hasAdditionalInformation & CurrentSetting.isUseAdditionalData)
        {
            addInfoObject = cardSet.InitializeAdditionalInformationObject(addInfoObject);
        }

        GameObject CardPrefab = (GameObject)Resources.Load(this.cardPrefabFilePath);
        // Layouts per board size. With the detail display on (and not trump cards), smaller cards
        // and more columns are used. Otherwise 48 cards use 7 columns with gap 24, the centre of a
        // 7 by 7 grid.
        if (CurrentSetting.isDetailDisplay && CurrentSetting.cardSetKind != CardSetKind.TrumpCard)
        {
            switch (CurrentSetting.cardSetNumber)
            {
                case 24:
                    cardWidth = 6;
                    sprtIndex = -1;
                    widthDiff = 5.0f;
                    heightDiff = 6.0f;
                    cardObjectWidth = 170.0f;
                    cardObjectHeight = 255.0f;
                    leftDiff = 555.0f;
                    bottomDiff = 520.0f;
                    break;

                case 36:
                    sprtIndex = -1;
                    cardWidth = 7;
                    widthDiff = 3.0f;
                    heightDiff = 3.0f;
                    cardObjectWidth = 150.0f;
                    cardObjectHeight = 225.0f;
                    leftDiff = 578.0f;
                    bottomDiff = 635.0f;
                    break;

                case 48:
                    cardWidth = 8;
                    sprtIndex = -1;
                    widthDiff = 3.0f;
                    heightDiff = 3.0f;
                    cardObjectWidth = 130.0f;
                    cardObjectHeight = 195.0f;
                    leftDiff = 585.0f;
                    bottomDiff = 700.0f;
                    break;
            }
        }
        else
        {
            switch (CurrentSetting.cardSetNumber)
            {
                case 24:
                    leftDiff = 540.0f;
                    bottomDiff = 600f;
                    break;

                case 36:
                    sprtIndex = -1;
                    cardWidth = 6;
                    widthDiff = 5.0f;
                    heightDiff = 5.0f;
                    cardObjectWidth = 170.0f;
                    cardObjectHeight = 255.0f;
                    leftDiff = 560.0f;
                    bottomDiff = 650.0f;
                    break;

                case 48:
                    cardWidth = 7;
                    sprtIndex = 24;
                    widthDiff = 5.0f;
                    heightDiff = 5.0f;
                    cardObjectWidth = 140.0f;
                    cardObjectHeight = 210.0f;
                    leftDiff = 550.0f;
                    bottomDiff = 650.0f;
                    break;
            }
        }

        // The size is set on the loaded prefab so that every instance created from it gets it.
        CardPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(cardObjectWidth, cardObjectHeight);

        // カードを作成する
        for (int i = 0; i < CurrentSetting.cardSetNumber; i++)
        {
            if (i != sprtIndex)
            {
                // Cell i sits at column i % cardWidth and row i / cardWidth. In the default
                // 24-card layout, card 13 is column 3, row 2: x = 120 + 3 × 210 = 750 and y = 2 ×
                // 310 = 620. CreateCard then shifts these by leftDiff 540 and bottomDiff 600 to
                // (210, 20).
                CreateCard(this.sideFrameWidthHalf + (i % cardWidth) * (cardObjectWidth + widthDiff), (i / cardWidth) * (cardObjectHeight + heightDiff),
                    CardPrefab, fileName);
            }
        }

        // Places the card skipped at sprtIndex in the cell numbered cardSetNumber; for 24 cards in
        // five columns that is column 4, row 4, so the card count stays 24.
        if (sprtIndex > 0)
        {
            CreateCard(this.sideFrameWidthHalf + (CurrentSetting.cardSetNumber % cardWidth) * (cardObjectWidth + widthDiff), (CurrentSetting.cardSetNumber / cardWidth) * (cardObjectHeight + heightDiff),
                    CardPrefab, fileName);
        }

        // Every created card is tagged, so this hands the shuffled data to all of them; the camera
        // is then placed at the origin.
        cardSet.SetCardData(GameObject.FindGameObjectsWithTag("Card"));
        Camera.main.transform.position = new Vector3(0.0f, 0.0f, 0.0f);

        // 開始時のメッセージ
        this.gameManager.MessageDisplay.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        // Ready scales up from zero over one second, then Go punches, and only after that does
        // GameStart begin play.
        this.gameManager.MessageDisplay.gameObject.SetActive(true);
        this.gameManager.MessageDisplay.GetComponent<Text>().text = "Ready";
        this.gameManager.MessageDisplay.GetComponent<RectTransform>().DOScale(3.0f, 1.0f).OnComplete(() =>
        {
            this.gameManager.MessageDisplay.GetComponent<Text>().text = string.Empty;
            DisplayGo();
        });
    }

    private void DisplayGo()
    {
        this.gameManager.MessageDisplay.GetComponent<Text>().text = "Go!";
        this.gameManager.MessageDisplay.GetComponent<RectTransform>().DOPunchScale(new Vector3(3.0f, 3.5f), 1.5f, 3, 3.0f).OnComplete(() =>
        {
            GameStart();
        });
    }

    private void GameStart()
    {
        // Starts the timer, hides the message and sets isGamePlaying, which Update and TouchCard
        // wait for.
        this.gameManager.textGameTime.GetComponent<TimerScript>().playTiming = true;
        this.gameManager.MessageDisplay.gameObject.SetActive(false);
        this.gameManager.isGamePlaying = true;
    }

    private void CreateCard(float x, float y, GameObject CardPrefab, string scriptFileName)
    {
        // Instantiates a card under this object, keeping its local layout, offsets it by leftDiff
        // and bottomDiff and starts it at scale zero. It then adds the card info component named
        // by scriptFileName and sets up that component's event trigger.
        var card = (GameObject)Instantiate(CardPrefab);

        card.transform.SetParent(gameObject.transform, false);
        card.transform.localPosition = new Vector3(x - this.leftDiff, y - this.bottomDiff, 0);
        card.transform.localScale = new Vector3(0, 0, 0);

        card.AddComponent(Type.GetType(scriptFileName)); // ACardのinheritsを受けたScript

        ((ACardInfo)card.GetComponent(Type.GetType(scriptFileName))).SetEventTrigger();
    }
}

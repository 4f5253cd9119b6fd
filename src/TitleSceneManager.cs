/*
 * Runs the title screen. Start loads the localized strings, from a user file in persistent data
 * when that option is on and the file exists or from streaming assets otherwise, and writes them
 * into the UI labels. It then restores the card-back dropdowns and the toggles from PlayerPrefs,
 * where -1 means on and 0 means off, and registers listeners that write each change back. Some of
 * those listeners also re-run SetUIs, which locks or unlocks dependent controls and keeps the
 * visible card-back choices distinct. Start then lays out seven title cards. The start button
 * plays a sound, turns the cards face up, saves and loads the game scene 0.8 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;
using System.IO;


/// <summary>
/// Start takes LocalizedLanguageManager from this same GameObject and treats the parent as the
/// canvas, and PushStartButton plays through an AudioSource on it, so all three must be in place.
/// </summary>
public class TitleSceneManager : MonoBehaviour
{
    // カードのプレファブ
    private GameObject CardPrefab;

	// キャンバスオブジェクト
	private GameObject TitleCanvas;

    //クレジット画像
    public GameObject creditView;

    //ヘルプ
    public GameObject helpView;

    //詳細設定
    public GameObject detailSetting;



    //ドロップダウンリスト
    public Dropdown cardSetNumberDropDown;
    public Dropdown cardSetKindDropDown;
    public Dropdown cardContentsDropDown;
    public Dropdown aSetOfCardDropdown;
    public Dropdown gameDifficultyDropdown;
    public Dropdown cardSetBackDropDown_01;
    public Dropdown cardSetBackDropDown_02;
    public Dropdown cardSetBackDropDown_03;
    public Dropdown cardSetBackDropDown_04;

    //トグル
    public Toggle soundEffectToggle;//効果音
    public Toggle bgmToggle;        //BGM
    public Toggle autoDisappearToggle;  //Disappear
    public Toggle detailDisplayToggle;  //DetailDisplay
    public Toggle backFaceClassifyToggle;
    public Toggle debugToggle;  //スポイラーゲームのデバッグ
    public Toggle completelyVisibleToggle;  //完全に見える
    public Toggle useUserSpecifiedFileToggle; //ユーザ指定ファイルの使用
    public Toggle displayAdditionalDataToggle;
    public Toggle autoFacedownToggle;
    public Toggle WithImagesToggle;
    public Toggle ImageOnlyToggle;
    public Toggle UseAbbreviationNameToggle;


    //テキスト
    public Text cardNumberText;
    public Text cardKindText;
    public Text cardContentText;
    public Text aSetOfCardText;
    public Text gameDifficultyText;
    public Text cardBackText;

    //カード裏の種類の最大数
    private int CARDBACK_MAXNUMBER = 21;

    //タイトルに何列並べるか
    private int columnNumber = 5;

    //隙間の横幅
    private float gapWidth = 10.0f;
    //隙間の高さ
    private float gapHeight = 10.0f;

    //カードの横幅
    private float cardWidth = 150.0f;
    //カードの高さ
    private float cardHeight = 225.0f;

    //タイトル画面に出す横のカード枚数の空間（左）
    private float leftDiff = 300.0f;
    /// <summary>
    /// This is the Y of the first row. Each later row is moved down by cardHeight + gapHeight,
    /// which is 235.
    /// </summary>
    private float topDiff = 620.0f;


    //X軸回転角度
    private float rotationX = 0.0f;
    //Y軸回転角度
    private float rotationY = 0.0f;
    //Z軸回転角度
    private float rotationZ = 15.0f;
    
    //クリックしたか
    private bool clicked; 

    //言語変更
    private LocalizedLanguageManager LLM;

    //開始ボタンが押されたときのSE
    public AudioClip startButtonClickSE;


	/// <summary>
	/// Brings every dependent control in line with the current card kind and toggles. Each listener
	/// that can change availability calls it, as do the end of Start and PushStartButton. It never
	/// re-enters itself: the only values it changes belong to autoDisappearToggle and the card-back
	/// dropdowns, and their listeners do not call it.
	/// </summary>
	void SetUIs()
	{
        //カード種類が先頭の項目の時は他の設定を変更できないようにする
        if (cardSetKindDropDown.value == 0)
        {
            // Kind 0 locks every option and hides card-back dropdowns 2 to 4, but dropdown 1 stays
            // visible. It changes no toggle values, so saved choices survive until another kind is
            // picked.
            cardContentsDropDown.GetComponent<Dropdown>().interactable = false;
            autoDisappearToggle.GetComponent<Toggle>().interactable = false;
            autoFacedownToggle.GetComponent<Toggle>().interactable = false;
            detailDisplayToggle.GetComponent<Toggle>().interactable = false;
            backFaceClassifyToggle.GetComponent<Toggle>().interactable = false;
            displayAdditionalDataToggle.GetComponent<Toggle>().interactable = false;
            cardSetBackDropDown_02.gameObject.SetActive(false);
            cardSetBackDropDown_03.gameObject.SetActive(false);
            cardSetBackDropDown_04.gameObject.SetActive(false);
            WithImagesToggle.GetComponent<Toggle>().interactable = false;
            ImageOnlyToggle.GetComponent<Toggle>().interactable = false;
            UseAbbreviationNameToggle.GetComponent<Toggle>().interactable = false;
        }
        else
        {
            cardContentsDropDown.GetComponent<Dropdown>().interactable = true;
            autoFacedownToggle.GetComponent<Toggle>().interactable = true;
            detailDisplayToggle.GetComponent<Toggle>().interactable = true;
            backFaceClassifyToggle.GetComponent<Toggle>().interactable = true;

            //詳細設定によって違う。
            if (cardSetKindDropDown.value == 2 ||
                cardSetKindDropDown.value == 3 ||
                cardSetKindDropDown.value == 4 ||
                cardSetKindDropDown.value == 5 ||
                cardSetKindDropDown.value == 6)
            {
                autoDisappearToggle.GetComponent<Toggle>().interactable = true;
                displayAdditionalDataToggle.GetComponent<Toggle>().interactable = false;
                WithImagesToggle.GetComponent<Toggle>().interactable = false;
                ImageOnlyToggle.GetComponent<Toggle>().interactable = false;
                UseAbbreviationNameToggle.GetComponent<Toggle>().interactable = false;
            }
            else
            {
                displayAdditionalDataToggle.GetComponent<Toggle>().interactable = true;
                WithImagesToggle.GetComponent<Toggle>().interactable = true;

                //絵で表すでオンなら絵だけを有効に
                if (WithImagesToggle.isOn)ImageOnlyToggle.GetComponent<Toggle>().interactable = true;
                else ImageOnlyToggle.GetComponent<Toggle>().interactable = false;

                //関連情報の表示でオンなら関連情報の簡潔名表示を有効に
                if (detailDisplayToggle.isOn) UseAbbreviationNameToggle.GetComponent<Toggle>().interactable = true;
                else UseAbbreviationNameToggle.GetComponent<Toggle>().interactable = false;

                //関連情報表示がオンなら自動消去を無効に
                if (displayAdditionalDataToggle.isOn)
                {
                    autoDisappearToggle.GetComponent<Toggle>().interactable = false;
                    // Setting this fires the autoDisappear listener, which stores 0. That listener
                    // does not call SetUIs, so no loop follows.
                    autoDisappearToggle.isOn = false;
                }
                else
                {
                    autoDisappearToggle.GetComponent<Toggle>().interactable = true;
                }
            }

            //カードの裏表区別がオンならカードの裏を表示
            if (backFaceClassifyToggle.isOn)
            {
                // Holds the distinct back indices already in use. Each resolved dropdown receives
                // the lowest index not in this list, and that index is added to it. Example with
                // four sets at 0, 0, 2, 0: the list starts as {0, 2}, dropdown 2 becomes 1,
                // dropdown 4 becomes 3, and the result is 0, 1, 2, 3.
                var numList = new List<int>();

                // This reads the set size from CurrentSetting rather than from aSetOfCardDropdown.
                // The aSetOfCard listener therefore re-initializes CurrentSetting before calling
                // SetUIs.
                switch(CurrentSetting.aSetOfCard)
                {
                    //4組カード
                    case ASetOfCard.FourCards:
                        cardSetBackDropDown_02.gameObject.SetActive(true);
                        cardSetBackDropDown_03.gameObject.SetActive(true);
                        cardSetBackDropDown_04.gameObject.SetActive(true);

                        if (!numList.Contains(cardSetBackDropDown_01.value)) numList.Add(cardSetBackDropDown_01.value);
                        if (!numList.Contains(cardSetBackDropDown_02.value)) numList.Add(cardSetBackDropDown_02.value);
                        if (!numList.Contains(cardSetBackDropDown_03.value)) numList.Add(cardSetBackDropDown_03.value);
                        if (!numList.Contains(cardSetBackDropDown_04.value)) numList.Add(cardSetBackDropDown_04.value);

                        // Later pairs are checked against values that earlier steps may have
                        // changed, so the order of these checks decides which dropdown is moved.
                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_02.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_02);
                        }
                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_03.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_03);
                        }
                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_04.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_04);
                        }
                        if (cardSetBackDropDown_02.value == cardSetBackDropDown_03.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_03);
                        }
                        if (cardSetBackDropDown_02.value == cardSetBackDropDown_04.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_04);
                        }
                        if (cardSetBackDropDown_03.value == cardSetBackDropDown_04.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_04);
                        }

                        break;

                    //3組カード
                    case ASetOfCard.ThreeCards:
                        cardSetBackDropDown_02.gameObject.SetActive(true);
                        cardSetBackDropDown_03.gameObject.SetActive(true);
                        cardSetBackDropDown_04.gameObject.SetActive(false);

                        if (!numList.Contains(cardSetBackDropDown_01.value)) numList.Add(cardSetBackDropDown_01.value);
                        if (!numList.Contains(cardSetBackDropDown_02.value)) numList.Add(cardSetBackDropDown_02.value);
                        if (!numList.Contains(cardSetBackDropDown_03.value)) numList.Add(cardSetBackDropDown_03.value);
                        // The hidden fourth dropdown's value is added too, so that index is never
                        // handed to dropdown 2 or 3.
                        if (!numList.Contains(cardSetBackDropDown_04.value)) numList.Add(cardSetBackDropDown_04.value);


                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_02.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_02);
                        }
                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_03.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_03);
                        }
                        if (cardSetBackDropDown_02.value == cardSetBackDropDown_03.value)
                        {
                            ResolveCardBackDropdownsValueConflict(numList, cardSetBackDropDown_03);
                        }

                        break;

                    //2組カード
                    case ASetOfCard.TwoCards:
                    default:
                        cardSetBackDropDown_02.gameObject.SetActive(true);
                        cardSetBackDropDown_03.gameObject.SetActive(false);
                        cardSetBackDropDown_04.gameObject.SetActive(false);

                        // This case does not use numList. On a clash, dropdown 2 moves to 0, or to
                        // 1 when both were 0.
                        if (cardSetBackDropDown_01.value == cardSetBackDropDown_02.value)
                        {
                            if (cardSetBackDropDown_01.value != 0)
                            {
                                cardSetBackDropDown_02.value = 0;
                            }
                            else
                            {
                                cardSetBackDropDown_02.value = 1;
                            }
                        }

                        break;
                }

            }

            //カードの裏表区別がオフならカードの裏を隠す
            else
            {
                // Hidden dropdowns keep their values and saved prefs unchanged.
                cardSetBackDropDown_02.gameObject.SetActive(false);
                cardSetBackDropDown_03.gameObject.SetActive(false);
                cardSetBackDropDown_04.gameObject.SetActive(false);
            }

        }

        // These run on every path, including kind 0, after the controls have settled.
        CurrentSetting.Initialize();
        cardContentsDropDown.GetComponent<DD_CardContent>().Initialize();
    }


    /// <summary>
    /// Scans 0 to CARDBACK_MAXNUMBER - 1, gives the dropdown the first index not in the list, and
    /// appends that index so later calls skip it. Assigning the value fires the dropdown's
    /// listener, which saves the index and the option text.
    /// </summary>
    private void ResolveCardBackDropdownsValueConflict(List<int> targetList, Dropdown targetDropdown)
    {
        for (int i = 0; i < CARDBACK_MAXNUMBER; i++)
        {
            if (!targetList.Contains(i))
            {
                targetDropdown.value = i;
                targetList.Add(i);
                return;
            }
        }
    }

    /// <summary>
    /// LLM must already have a language set, which Start does first. GameObject.Find only finds
    /// active objects, so the four named buttons must be active at that point. The panels use
    /// transform.Find, which also reaches inactive children.
    /// </summary>
    private void LocalizedLanguage()
    {
       // 各UIのテキストを現在言語に更新する
        soundEffectToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("se");
        bgmToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("bgm");
        autoDisappearToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("disappear");
        detailDisplayToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("detailDisplay");
        backFaceClassifyToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("2typesback");
        useUserSpecifiedFileToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("userspecifiedfile");
        displayAdditionalDataToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("additionaldata");
        autoFacedownToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("autofacedown");
        completelyVisibleToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("marumie");
        cardNumberText.GetComponent<Text>().text = LLM.GetLocalizedString("cardnumber");
        cardKindText.GetComponent<Text>().text = LLM.GetLocalizedString("cardkind");
        cardContentText.GetComponent<Text>().text = LLM.GetLocalizedString("cardcontents");
        aSetOfCardText.GetComponent<Text>().text = LLM.GetLocalizedString("asetofcard");
        gameDifficultyText.GetComponent<Text>().text = LLM.GetLocalizedString("gamedifficult");
        cardBackText.GetComponent<Text>().text = LLM.GetLocalizedString("cardback");
        WithImagesToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("withimages");
        ImageOnlyToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("imageonly");
        UseAbbreviationNameToggle.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("abbreviation");

        GameObject.Find("StartButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("start");
        GameObject.Find("DetailSettingButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("detailsetting");
        GameObject.Find("HelpButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("help");
        GameObject.Find("CreditButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("credit");
        
        detailSetting.transform.Find("DetailSettingText").GetComponent<Text>().text = LLM.GetLocalizedString("detailsetting");
        
        detailSetting.transform.Find("CloseButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("close");
        creditView.transform.Find("CloseButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("close");
        helpView.transform.Find("CloseButton").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("close");
    }

    /**
     * 一定時間待つコルーチン
     */
    private IEnumerator DoWait(float waitTime)
    {
        // This only delays the coroutine that runs it; code placed after StartCoroutine in the
        // caller does not wait.
        yield return new WaitForSeconds(waitTime);
    }

    private void Start()
    {
        // Runs before CurrentSetting.isUseUserFile is read below.
        CurrentSetting.Initialize();
        clicked = false;

        LLM = this.GetComponent<LocalizedLanguageManager>();

        //ユーザ指定ファイルを用いる場合
        if (CurrentSetting.isUseUserFile)
        {
            //ユーザ指定ファイルがあれば読み込む
            if (File.Exists(Application.persistentDataPath + "/usr.llf"))
            {
                // usr.llf in persistentDataPath is used only when the option is on and the file
                // exists. Both other paths fall back to the streaming-assets files.
                LLM
                .SetPathMode(LocalizedLanguageManager.PathMode.persistentData)
                .SetForcedLanguage("usr")
                .SetLanguage();
            }
            //なければ標準ファイルをunity的にいい感じに読み込む処理
            else
            {
                LLM
                .SetPathMode(LocalizedLanguageManager.PathMode.streamingAsset)
                .SetLanguage();
            }
        }
        //ユーザ指定ファイルを用いない場合も同じく、、
        else
        {
            LLM
            .SetPathMode(LocalizedLanguageManager.PathMode.streamingAsset)
            .SetLanguage();
        }
        // Labels are filled only after SetLanguage has run on one of the paths above.
        LocalizedLanguage();

        // ドロップダウンの変更を受け付けるコールバックを登録
        cardSetNumberDropDown.onValueChanged.AddListener(v =>
        {
            // The listener reads the dropdown's value rather than v; the two hold the same number.
            // Save is called so the choice is on disk at once.
            PlayerPrefs.SetInt("cardSetNumber", cardSetNumberDropDown.value);
            PlayerPrefs.Save();

            SetUIs();
        });

        cardSetKindDropDown.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("cardSetKind", cardSetKindDropDown.value);
            PlayerPrefs.Save();

            SetUIs();
        });

        cardContentsDropDown.onValueChanged.AddListener(v =>
        {
            // The key depends on the card kind, and for national flags also on the set size, so
            // each combination remembers its own contents choice. Kinds not listed store nothing
            // but still save and refresh.
            switch ((CardSetKind)cardSetKindDropDown.value)
            {
                case CardSetKind.TrumpCard:
                    PlayerPrefs.SetInt("cardSetContents_trumpcard", cardContentsDropDown.value);
                    break;

                case CardSetKind.NationalFlag:
                    switch(CurrentSetting.aSetOfCard)
                    {
                        case ASetOfCard.ThreeCards:
                            PlayerPrefs.SetInt("cardSetContents_nationalflag_3", cardContentsDropDown.value);
                            break;

                        case ASetOfCard.FourCards:
                            PlayerPrefs.SetInt("cardSetContents_nationalflag_4", cardContentsDropDown.value);
                            break;

                        case ASetOfCard.TwoCards:
                        default:
                            PlayerPrefs.SetInt("cardSetContents_nationalflag_2", cardContentsDropDown.value);
                            break;
                    }
                    break;

                case CardSetKind.Kana:
                    PlayerPrefs.SetInt("cardSetContents_kana", cardContentsDropDown.value);
                    break;

                case CardSetKind.Alphabet:
                    PlayerPrefs.SetInt("cardSetContents_alphabet", cardContentsDropDown.value);
                    break;

                case CardSetKind.AtomicSymbol:
                    PlayerPrefs.SetInt("cardSetContents_atomicsymbol", cardContentsDropDown.value);
                    break;

                case CardSetKind.Kanji:
                    PlayerPrefs.SetInt("cardSetContents_kanji", cardContentsDropDown.value);
                    break;
                case CardSetKind.JPref:
                    PlayerPrefs.SetInt("cardSetContents_jpref", cardContentsDropDown.value);
                    break;
            }
            PlayerPrefs.Save();
            SetUIs();
        });

        aSetOfCardDropdown.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("asetofcard", aSetOfCardDropdown.value);
            PlayerPrefs.Save();
            // Runs before SetUIs, whose card-back switch reads CurrentSetting.aSetOfCard.
            CurrentSetting.Initialize();
            SetUIs();
        });

        // Called before the listener is attached, so any value that initialize sets is not written
        // back here.
        gameDifficultyDropdown.GetComponent<DD_GameDifficulty>().initialize();
        gameDifficultyDropdown.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("gamedifficulty", gameDifficultyDropdown.value);
            PlayerPrefs.Save();
            SetUIs();
        });

        cardSetBackDropDown_01.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("cardsetback_01", cardSetBackDropDown_01.value);
            // Both the index and the option's display text are saved. The text is looked up
            // through options[value], so the value must be a valid option index.
            PlayerPrefs.SetString("cardback_01", cardSetBackDropDown_01.options[cardSetBackDropDown_01.value].text);
            PlayerPrefs.Save();
        });

        cardSetBackDropDown_02.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("cardsetback_02", cardSetBackDropDown_02.value);
            PlayerPrefs.SetString("cardback_02", cardSetBackDropDown_02.options[cardSetBackDropDown_02.value].text);
            PlayerPrefs.Save();
        });

        cardSetBackDropDown_03.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("cardsetback_03", cardSetBackDropDown_03.value);
            PlayerPrefs.SetString("cardback_03", cardSetBackDropDown_03.options[cardSetBackDropDown_03.value].text);
            PlayerPrefs.Save();
        });

        cardSetBackDropDown_04.onValueChanged.AddListener(v =>
        {
            PlayerPrefs.SetInt("cardsetback_04", cardSetBackDropDown_04.value);
            PlayerPrefs.SetString("cardback_04", cardSetBackDropDown_04.options[cardSetBackDropDown_04.value].text);
            PlayerPrefs.Save();
        });


        //初期値設定
        cardSetBackDropDown_01.value = PlayerPrefs.GetInt("cardsetback_01", 0);
        // The listeners above are already attached, so a restored value that differs from the
        // current one re-saves the same data. These assignments do not run SetUIs.
        cardSetBackDropDown_02.value = PlayerPrefs.GetInt("cardsetback_02", 0);
        cardSetBackDropDown_03.value = PlayerPrefs.GetInt("cardsetback_03", 0);
        cardSetBackDropDown_04.value = PlayerPrefs.GetInt("cardsetback_04", 0);

        // A missing key reads as 0, so these toggles start off. For example, a fresh install has
        // sound effects off.
        soundEffectToggle.isOn = PlayerPrefs.GetInt("playSoundEffect") == -1 ? true : false;
        bgmToggle.isOn = PlayerPrefs.GetInt("playBGM") == -1 ? true : false;
        detailDisplayToggle.isOn = PlayerPrefs.GetInt("detailDisplay") == -1 ? true : false;
        backFaceClassifyToggle.isOn = PlayerPrefs.GetInt("backFaceClassify") == -1 ? true : false;
        completelyVisibleToggle.isOn = PlayerPrefs.GetInt("marumie") == -1 ? true : false;
        useUserSpecifiedFileToggle.isOn = PlayerPrefs.GetInt("userspecifiedfile") == -1 ? true : false;
        displayAdditionalDataToggle.isOn = PlayerPrefs.GetInt("additionaldata") == -1 ? true : false;
        debugToggle.isOn = PlayerPrefs.GetInt("debug") == -1 ? true : false;

        // -100 serves only to detect a missing key. Auto-disappear, auto-facedown and with-images
        // default to on by storing -1 first.
        if (PlayerPrefs.GetInt("autoDisappear", -100) == -100) PlayerPrefs.SetInt("autoDisappear", -1);
        autoDisappearToggle.isOn = PlayerPrefs.GetInt("autoDisappear") == -1 ? true : false;

        if (PlayerPrefs.GetInt("autofacedown", -100) == -100) PlayerPrefs.SetInt("autofacedown", -1);
        autoFacedownToggle.isOn = PlayerPrefs.GetInt("autofacedown") == -1 ? true : false;

        //未設定ならオンを初期値にする
        if (PlayerPrefs.GetInt("withimages", -100) == -100) PlayerPrefs.SetInt("withimages", -1);
        WithImagesToggle.isOn = PlayerPrefs.GetInt("withimages") == -1 ? true : false;

        // These two have no sentinel, so they start off when unset.
        ImageOnlyToggle.isOn = PlayerPrefs.GetInt("imageonly") == -1 ? true : false;
        UseAbbreviationNameToggle.isOn = PlayerPrefs.GetInt("abbreviation") == -1 ? true : false;

        //トグルのクリックを受け付けるコールバックを登録
        soundEffectToggle.onValueChanged.AddListener(b =>
        {
            // The toggle listeners are attached after the restore, so restoring does not write
            // back. They do not call Save; the value reaches disk at a later Save, such as the one
            // in PushStartButton or in a dropdown listener.
            PlayerPrefs.SetInt("playSoundEffect", b ? -1 : 0);
        });

        bgmToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("playBGM", b ? -1 : 0);
        });

        autoDisappearToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("autoDisappear", b ? -1 : 0);
        });

        detailDisplayToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("detailDisplay", b ? -1 : 0);
            // Toggles that affect whether other controls are available also re-run SetUIs.
            SetUIs();
        });

        backFaceClassifyToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("backFaceClassify", b ? -1 : 0);
            SetUIs();
        });

        completelyVisibleToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("marumie", b ? -1 : 0);
        });

        useUserSpecifiedFileToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("userspecifiedfile", b ? -1 : 0);
        });

        displayAdditionalDataToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("additionaldata", b ? -1 : 0);
            SetUIs();
        });

        autoFacedownToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("autofacedown", b ? -1 : 0);
        });

        debugToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("debug", b ? -1 : 0);
        });


        WithImagesToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("withimages", b ? -1 : 0);
            SetUIs();
        });

        ImageOnlyToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("imageonly", b ? -1 : 0);
        });

        UseAbbreviationNameToggle.onValueChanged.AddListener(b =>
        {
            PlayerPrefs.SetInt("abbreviation", b ? -1 : 0);
        });


        // プレファブ読み込み
        CardPrefab = (GameObject)Resources.Load("Prefabs/TitleLogoCard");
		// This object must be a direct child of the canvas that the cards are placed on.
		TitleCanvas = gameObject.transform.parent.gameObject;

		//カードを7枚置いていく
		for (int index = 0; index < 7; index++)
        {
            // Indices 0 to 4 fill row 0 at x = -300 + index × 160, from -300 to 340, with y = 620.
            // Indices 5 and 6 fill row 1 at x = -75 and 85, with y = 385. Card names run from
            // "t00" to "t06".
            if (index <= 4)
            {
                // rotationY is never reset inside the loop, so cards 5 and 6 also get 89.
                rotationY = 89.0f;
            }

            //2段目に入ったら左端の位置を変える
            if(index == 5)
            {
                // Only the second row's left edge moves; the change stays in the field after
                // Start.
                leftDiff = 75.0f;
            }

            //カード生成
            CreateCard(index, -leftDiff + (index % columnNumber) * (cardWidth + gapWidth), topDiff + (index / columnNumber) * (cardHeight + gapHeight) * -1, rotationX, rotationY, rotationZ, "t0" + index);
		}

        // Runs once every restored value and listener is in place.
        SetUIs();

    }


	void CreateCard(int cardNumber, float positionX, float positionY, float x, float y, float z, string filePath)
	{
		// SetParent with false keeps the prefab's local transform values relative to the canvas
		// before localPosition is set. Initialize receives the index, the three angles and the
		// name string.
		var card = Instantiate(CardPrefab);
		// カードをCanvasに設定

		card.transform.SetParent(TitleCanvas.transform, false);
		card.transform.localPosition = new Vector3(positionX, positionY, 0.0f);

		//カードの初期化
		card.GetComponent<TitleCardManager>().Initialize(cardNumber, x, y, z, filePath);
        
    }

	// ゲームスタートボタン
	public void PushStartButton()
    {
        // The clicked flag makes repeated presses do nothing once the scene change has been
        // scheduled.
        if (clicked == false)
        {
            //何らかの理由でスタートボタンが押された時点で設定画面の方が出たままになっていたら、決定させる
            SetUIs();
            if (soundEffectToggle.isOn)
            {
                // The sound plays only when the sound-effect toggle is on.
                GetComponent<AudioSource>().PlayOneShot(startButtonClickSE);
            }


            TitleCardManager.ForcedFaceup();
            PlayerPrefs.Save();
            // The 0.8 second wait lets the face-up turn and the sound play before the scene is
            // replaced. clicked is set in the same frame, so a second press cannot slip in.
            StartCoroutine(DoDelayedMethod(0.8f));
            clicked = true;
        }
    }

    // クレジットボタン
    public void PushCreditButton()
    {
        // The panel starts at scale zero, is moved to the last sibling so it draws above
        // everything else, and grows to full size over 0.3 seconds. The OnComplete callback is
        // empty.
        creditView.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        creditView.SetActive(true);
        creditView.GetComponent<RectTransform>().SetAsLastSibling();
        creditView.GetComponent<RectTransform>().DOScale(1.0f, 0.3f)
            .OnComplete(() =>
            {
            });
    }

    // ヘルプボタン
    public void PushHelpButton()
    {
        helpView.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        helpView.SetActive(true);
        helpView.GetComponent<RectTransform>().SetAsLastSibling();
        helpView.GetComponent<RectTransform>().DOScale(1.0f, 0.3f)
            .OnComplete(() =>
            {
            });
    }

    public void PushDetailSettingButton()
    {
        // Unlike credit and help, this panel appears at once with no tween.
        detailSetting.transform.SetAsLastSibling();
        detailSetting.gameObject.SetActive(true);
    }
    public void PushDetailSettingCloseButton()
    {
        // Closing only hides the panel. Every change was already stored by its listener.
        detailSetting.gameObject.SetActive(false);

    }



    //少し待ってからシーン切り替え
    private IEnumerator DoDelayedMethod(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // LoadScene by name needs this scene included in the build settings.
        SceneManager.LoadScene("MatchUpGameScreen");
    }

    void OnGUI()
    {
    }

}

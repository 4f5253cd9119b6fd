/*
 * Runs one game scene. Start loads settings, picks the language source, prepares sounds, localized
 * labels, cards and dialogs, and starts or stops background music. Other components change score,
 * clickCount and restCards through PlusPoints, PlusClickCount and MinusRestCards. Update redraws
 * the score and try counters every frame and watches for the clear condition. When restCards
 * reaches 0 while isGamePlaying is true, a timed DOTween sequence plays the clear message and
 * removes the cards. It then hands score, time, clicks and best combo to the result dialog and
 * resets the counters. RestartWithSameCardset resets the same state without reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour {

    // UIオブジェクト類
    public GameObject textGameTime;
    public GameObject textClickCount;
    public GameObject textScore;
    public Text MessageDisplay;
    public AudioClip fanfareSE;
    public TimerScript ts;
    public LocalizedLanguageManager LLM;
    public CardManager cardManager;
    public SoundManager soundManager;
    public DialogManager dialogManager;

    /// <summary>
    /// Clear detection runs only while this is true. CheckGameClear sets it false itself so the
    /// sequence starts once.
    /// </summary>
    public bool isGamePlaying;
    public int clickCount;
    /// <summary>
    /// Counts down from CurrentSetting.cardSetNumber; the game is cleared when it equals exactly 0.
    /// </summary>
    public int restCards;
    public int gameTime;
    public int score;

    // 作業用の変数類
    private string stringPoints = string.Empty;
    private string stringTimes = string.Empty;

    // Use this for initialization
    void Start() {
        // Must run first, because the branches below read isUseUserFile, isPlayBGM and
        // cardSetNumber from CurrentSetting.
        CurrentSetting.Initialize();
        LLM = GetComponent<LocalizedLanguageManager>();
        // A user language file is used only when user files are enabled and usr.llf exists in the
        // persistent data folder. Every other case loads from streaming assets.
        if (CurrentSetting.isUseUserFile) {
            if(System.IO.File.Exists(Application.persistentDataPath +   "/" + "usr.llf")){
                LLM.SetPathMode(LocalizedLanguageManager.PathMode.persistentData).SetForcedLanguage("usr").SetLanguage();
            }else{
                LLM.SetPathMode(LocalizedLanguageManager.PathMode.streamingAsset).SetLanguage();
            }
        } else {
            LLM.SetPathMode(LocalizedLanguageManager.PathMode.streamingAsset).SetLanguage();
        }
        // The SoundManager must be initialized before its BGM field is read. The clip assigned
        // here is then the loaded one, possibly a user file.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().Initialize();
        GetComponent<AudioSource>().clip = GameObject.Find("SoundManager").GetComponent<SoundManager>().BGM;
        // For example, a score of 30 is shown as "30" followed by this localized suffix.
        stringPoints = LLM.GetLocalizedString("points");
        stringTimes = LLM.GetLocalizedString("times");
        GameObject.Find("ButtonMenu").GetComponentInChildren<Text>().text = LLM.GetLocalizedString("menu");
        // These static labels are set before any scoring can show them.
        PointMessageDisplay.hit = LLM.GetLocalizedString("hit");
        PointMessageDisplay.good = LLM.GetLocalizedString("good");
        PointMessageDisplay.nice = LLM.GetLocalizedString("nice");
        PointMessageDisplay.great = LLM.GetLocalizedString("great");
        PointMessageDisplay.excellent = LLM.GetLocalizedString("excellent");
        PointMessageDisplay.amazing = LLM.GetLocalizedString("amazing");
        PointMessageDisplay.perfect = LLM.GetLocalizedString("perfect");
        CurrentSetting.isMenuOpened = false;
        clickCount = 0;
        cardManager.Initialize();
        GetComponent<DialogManager>().Initialize();
        // Sets the countdown that MinusRestCards lowers and CheckGameClear compares with 0.
        restCards = CurrentSetting.cardSetNumber;
        RefreshDisplay();
        // Starts music only if it is enabled and not already playing. It stops playback only if
        // music is disabled but playing. A matching state is left untouched.
        if(CurrentSetting.isPlayBGM && !GetComponent<AudioSource>().isPlaying){
            GetComponent<AudioSource>().Play();
        }else if(!CurrentSetting.isPlayBGM && GetComponent<AudioSource>().isPlaying){
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Returns to a fresh round on the current card layout. Score, clicks, timer, combo and
    /// remaining cards are reset, the card frame is set up again and card images are forced back.
    /// The result dialog is also reset.
    /// </summary>
    public void RestartWithSameCardset() {
        CurrentSetting.isMenuOpened = false;
        isGamePlaying = false;
        score = 0;
        clickCount = 0;
        ts.ResetTimer();
        cardManager.comboCount = 0;
        ts.playTiming = false;
        cardManager.SetupCardFrame();
        cardManager.ForcedResetImage();
        restCards = CurrentSetting.cardSetNumber;
        GetComponent<DialogManager>().ResetResultDialog();
        // Only the NationalFlag kind has a detail display that must be cleared on restart.
        if(CurrentSetting.cardSetKind == CardSetKind.NationalFlag){
            cardManager.cardSet.EraseDetailDisplay(cardManager.detailDisplay);
        }

        RefreshDisplay();
    }

    private void RefreshDisplay() {
        // ポイント表示の更新
        textScore.GetComponent<Text>().text = score + stringPoints;
        // トライ回数表示の更新
        textClickCount.GetComponent<Text>().text = clickCount + stringTimes;
    }
    
    public void PlusPoints(int value){
        score += value;
    }

    /// <summary>
    /// Callers must bring restCards to exactly 0. The clear check compares with 0 using equality,
    /// so a value below 0 never counts as a clear.
    /// </summary>
    public void MinusRestCards(int value){
        restCards -= value;
    }

    public void PlusClickCount(int value){
        clickCount += value;
    }

    // ESCボタンの押下を確認する
    private void CheckPressedKey() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
        }
    }

    // Update is called once per frame
    void Update() {
        // Counters are redrawn before the clear check, so the final score appears in the same
        // frame the clear sequence starts.
        CheckPressedKey();
        RefreshDisplay();
        CheckGameClear();
    }

    //ゲームクリア判定をする
    private void CheckGameClear() {
        // The timer and isGamePlaying are switched off at once. Later frames then skip this block
        // while the delayed tweens are still running.
        if (restCards == 0 && isGamePlaying) {
            ts.playTiming = false;
            isGamePlaying = false;
            // Scale 0 hides the text until the tween grows it to 6 over 1 second.
            MessageDisplay.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
            MessageDisplay.gameObject.SetActive(true);
            MessageDisplay.GetComponent<Text>().text = "Clear!";
            if(CurrentSetting.isPlaySoundEffect){
                GetComponent<AudioSource>().PlayOneShot(fanfareSE);
            }
            // Timeline: wait 0.5 s, scale the message up for 1 s, then destroy every object tagged
            // Card and hide the message. After another 0.2 s, DisplayResult runs, about 1.7 s
            // after the clear.
            DOVirtual.DelayedCall(0.5f, () => {
                MessageDisplay.GetComponent<RectTransform>().DOScale(6f, 1f).OnComplete(()=>{
                    GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
                    foreach(GameObject card in cards){
                        DestroyImmediate(card);
                    }
                    MessageDisplay.gameObject.SetActive(false);
                    DOVirtual.DelayedCall(0.2f, () => {
                        DisplayResult();
                    });
                });
            });
        }
    }

    /// <summary>
    /// Passes the final values to the result dialog before zeroing them; reversing the order would
    /// show zeros.
    /// </summary>
    private void DisplayResult() {
        // Elapsed time is truncated to whole seconds; for example, 83.9 is passed as 83.
        dialogManager.DisplayResultDialog(score, (int)ts.elapsedTime, clickCount, cardManager.maxComboCount);
        ts.elapsedTime = 0;
        ts.SetTimerText(0, 0);
        score = 0;
        clickCount = 0;
        RefreshDisplay();
    }

    // 指定した秒数だけ待つ
    private IEnumerator DoDelayedMethodEx(float waitTime) {
        yield return new WaitForSeconds(waitTime);
    }
}

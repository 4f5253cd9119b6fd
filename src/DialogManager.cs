/*
 * Drives the three in-game dialogs: it fills their labels with localized strings, runs a
 * step-by-step count-up on the result screen, and shows a high-score table with a flashing row.
 * DisplayResultDialog computes time and flip bonuses from the card setup and difficulty, stores a
 * record through RecordManager, and raises isResultDisplayProcess. FixedUpdate then calls
 * DisplayResult on each fixed step, which moves displayProgress from 0 (score) through 1 (time
 * bonus) and 2 (flip bonus) to 3 (flashing total). A mouse click handled in OnGUI can jump
 * straight to stage 3, and PushHiscoreButton switches FixedUpdate over to DisplayScore. Initialize
 * must run before a result is shown, because it caches the bonus and penalty captions that the
 * count-up uses.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// displayCount is a fixed-step counter shared by DisplayResult, DisplayScore and the click skip in
/// OnGUI. The two process flags decide which display routine FixedUpdate runs. The button handlers
/// clear or swap those flags and CurrentSetting.isMenuOpened.
/// </summary>
public class DialogManager : MonoBehaviour
{

    /// <summary>
    /// ゲームマネージャー
    /// </summary>
    public GameManager gameManager;
    /// <summary>
    /// サウンドマネージャー
    /// </summary>
    public SoundManager soundManager;
    /// <summary>
    /// メニューダイアログ
    /// </summary>
    public GameObject MenuDialog;
    /// <summary>
    /// 結果ダイアログ
    /// </summary>
    public GameObject ResultDialog;
    /// <summary>
    /// スコアダイアログ
    /// </summary>
    public GameObject ScoreDialog;
    /// <summary>
    /// 言語マネージャー
    /// </summary>
    public LocalizedLanguageManager LLM;
    /// <summary>
    /// 結果ダイアログの表示処理中フラグ
    /// </summary>
    bool isResultDisplayProcess = false;
    /// <summary>
    /// スコアダイアログの表示処理中フラグ
    /// </summary>
    bool isScoreDisplayProcess = false;
    /// <summary>
    /// 加算速度
    /// </summary>
    int countSpeed = 5;
    /// <summary>
    /// スコア
    /// </summary>
    int score;
    /// <summary>
    /// プレイ時間
    /// </summary>
    int playTime;
    /// <summary>
    /// 総合スコア
    /// </summary>
    int totalScore;
    /// <summary>
    /// 裏返した回数
    /// </summary>
    int flippedTimes;
    /// <summary>
    /// 最大COMBO
    /// </summary>
    int maxCombo;
    /// <summary>
    /// タイムボーナス
    /// </summary>
    int timeBonus;
    /// <summary>
    /// 裏返した回数のボーナス
    /// </summary>
    int flippedTimesBonus;
    /// <summary>
    /// スコア加算カウント
    /// </summary>
    int scoreCount;
    /// <summary>
    /// タイムボーナス加算カウント
    /// </summary>
    int timeBonusCount;
    /// <summary>
    /// 裏返した回数のボーナス加算
    /// </summary>
    int flippedTimesCount;
    /// <summary>
    /// 総合スコア加算カウント
    /// </summary>
    int totalCount;
    /// <summary>
    /// 表示数
    /// </summary>
    int displayCount;
    /// <summary>
    /// 表示進捗数
    /// </summary>
    int displayProgress;
    /// <summary>
    /// 強調表示数
    /// </summary>
    int flashingCount;
    /// <summary>
    /// カウントアップ終了フラグ
    /// </summary>
    bool isCountupEnd = true;
    /// <summary>
    /// ペナルティテキスト
    /// </summary>
    string timePenaltyText = string.Empty;
    /// <summary>
    /// 裏返した回数のペナルティテキスト
    /// </summary>
    string timesPenaltyText = string.Empty;
    /// <summary>
    /// タイムボーナステキスト
    /// </summary>
    string timeBonusText = string.Empty;
    /// <summary>
    /// 裏返した回数のボーナステキスト
    /// </summary>
    string timesBonusText = string.Empty;

    /// <summary>
    /// 記録管理処理
    /// </summary>
    RecordManager recordManager = RecordManager.recordManagerInstance;
    /// <summary>
    /// プレイ記録クラス
    /// </summary>
    RecordManager.DataRecordSet dataRecordSet = new RecordManager.DataRecordSet();
    /// <summary>
    /// プレイ記録クラス
    /// </summary>
    RecordManager.DataRecord dataRecord;
    /// <summary>
    /// 新記録数の順位
    /// </summary>
    int newRecordIndex = -1;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize()
    {
        //言語マネージャー取得
        LLM = GetComponent<LocalizedLanguageManager>();

        //メニューダイアログ
        MenuDialog.transform.Find("QuitButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("quit");
        // Each caption is reached with transform.Find on a child name. A name without a slash is
        // searched only among direct children. A missing or renamed child makes Find return null
        // and the chained call throws, so these names must match the dialog hierarchy.
        MenuDialog.transform.Find("ReturnButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("return");
        MenuDialog.transform.Find("NewGameButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("restart");
        MenuDialog.transform.Find("BackToGameButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("cancel");
        MenuDialog.transform.Find("BGMToggle").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("bgm");
        MenuDialog.transform.Find("SEToggle").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("se");

        //結果ダイアログ
        ResultDialog.transform.Find("QuitButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("quit");
        ResultDialog.transform.Find("ReturnButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("return");
        ResultDialog.transform.Find("NewGameButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("restart");
        ResultDialog.transform.Find("HighscoreButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("highscore");
        // GetComponentInChildren takes the first Text found on the object or beneath it, so the
        // caption goes to whichever Text comes first under each background.
        ResultDialog.transform.Find("BG_Result").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("resulttitle");

        ResultDialog.transform.Find("Lbl_MaxCombo").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("maxcombo");
        ResultDialog.transform.Find("Lbl_PlayTime").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("playtime");
        ResultDialog.transform.Find("Lbl_FlippedTimes").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("fliptimes");
        ResultDialog.transform.Find("BG_Score").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("resultscore");
        // The four bonus and penalty captions are kept in fields rather than written once.
        // DisplayResult and OnGUI switch BG_Time and BG_Times between bonus and penalty wording
        // depending on the sign of each computed bonus.
        timeBonusText = LLM.GetLocalizedString("resulttimebonus");
        timesBonusText = LLM.GetLocalizedString("resultflippedbonus");
        timePenaltyText = LLM.GetLocalizedString("resulttimepenalty");
        timesPenaltyText = LLM.GetLocalizedString("resulttimespenalty");
        ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Text>().text = timeBonusText;
        // These starting captions are provisional. ResetResultDialog hides both rows, and every
        // place that shows them first picks the caption from the sign of the bonus.
        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesPenaltyText;
        ResultDialog.transform.Find("BG_TotalScore").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("resulttotalscore");

        //スコアダイアログ
        ScoreDialog.transform.Find("BG_Hiscore").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("highscore");
        // Here the Text sits on the named child itself, so GetComponent is used instead of
        // GetComponentInChildren.
        ScoreDialog.transform.Find("PointText").gameObject.GetComponent<Text>().text = LLM.GetLocalizedString("resultscore");
        ScoreDialog.transform.Find("MaxComboText").gameObject.GetComponent<Text>().text = LLM.GetLocalizedString("maxcombo");
        ScoreDialog.transform.Find("TimeText").gameObject.GetComponent<Text>().text = LLM.GetLocalizedString("playtime");
        ScoreDialog.transform.Find("TimesText").gameObject.GetComponent<Text>().text = LLM.GetLocalizedString("fliptimes");
        ScoreDialog.transform.Find("DateTextT").gameObject.GetComponent<Text>().text = LLM.GetLocalizedString("date");
        ScoreDialog.transform.Find("QuitButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("quit");
        ScoreDialog.transform.Find("ReturnButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("return");
        ScoreDialog.transform.Find("NewGameButton").gameObject.GetComponentInChildren<Text>().text = LLM.GetLocalizedString("restart");

        //結果ダイアログ初期化
        ResetResultDialog();

    }

    /// <summary>
    /// 結果ダイアログ初期化
    /// </summary>
    public void ResetResultDialog()
    {
        // Returns the result dialog to its pre-count-up state: blank score, bonus rows hidden,
        // zero scale and inactive.
        ResultDialog.transform.Find("BG_ScoreDisplay").gameObject.GetComponentInChildren<Text>().text = string.Empty;
        ResultDialog.transform.Find("BG_Time").gameObject.SetActive(false);
        ResultDialog.transform.Find("BG_Times").gameObject.SetActive(false);
        ResultDialog.transform.Find("BG_TimeDisplay").gameObject.SetActive(false);
        ResultDialog.transform.Find("BG_TimesDisplay").gameObject.SetActive(false);
        // Zero scale is the starting point for the DOScale tween in DisplayResult, which grows the
        // dialog to full size.
        ResultDialog.transform.localScale = new Vector3(0f, 0f, 0f);
        // Leaving the dialog inactive makes the activeSelf check in DisplayResult fire on its next
        // step. This holds even though DisplayResultDialog activated the dialog just before
        // calling this method.
        ResultDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// ハイスコアダイアログのセット
    /// </summary>
    public void SetHiscoreDialog()
    {
        #region ヘッダー

        // Builds the header from RecordManager.FilePath: split on '/', keep the last segment, and
        // cut it at the first '.'. For example, a path ending in "scores/records.dat" gives
        // "records Hiscore". A path with no '/' is used whole as the last segment.
        string[] filepath = RecordManager.FilePath.Split('/');
        filepath[filepath.Length - 1] = filepath[filepath.Length - 1].Split('.')[0];
        // The result overwrites the localized "highscore" caption that Initialize put into the
        // same Text.
        ScoreDialog.transform.Find("BG_Hiscore").gameObject.GetComponentInChildren<Text>().text = filepath[filepath.Length - 1] + " Hiscore";

        #endregion

        #region レコード

        //一番最近にクリアしたスコアを調べる
        newRecordIndex = -1;
        // Walks every stored record and fills row i+1 of the table. For each record the dialog
        // needs BG_Point_n, BG_Comb_n, BG_Time_n, BG_Times_n, BG_Date_n and rank_n_Text children,
        // or Find returns null and the row throws.
        for (int i = 0; i < recordManager.dataRecordSet.dataRecord.Length; i++)
        {
            if (recordManager.dataRecordSet.dataRecord[i].isNewRecord)
            {
                // Rows are numbered from 1, so the index is shifted by one. If several records
                // carry isNewRecord, the last one wins. With none, newRecordIndex stays -1 and
                // DisplayScore flashes nothing.
                newRecordIndex = i + 1;
            }
            ScoreDialog.transform.Find("BG_Point_" + (i + 1)).gameObject.GetComponentInChildren<Text>().text = recordManager.dataRecordSet.dataRecord[i].point.ToString();
            ScoreDialog.transform.Find("BG_Comb_" + (i + 1)).gameObject.GetComponentInChildren<Text>().text = recordManager.dataRecordSet.dataRecord[i].maxCombo.ToString();
            // Seconds become mm:ss. For example, 125 gives 125/60 = 2 and 125%60 = 5, shown as
            // 02:05.
            ScoreDialog.transform.Find("BG_Time_" + (i + 1)).gameObject.GetComponentInChildren<Text>().text = (recordManager.dataRecordSet.dataRecord[i].time / 60).ToString("00") + ":" + (recordManager.dataRecordSet.dataRecord[i].time % 60).ToString("00");
            ScoreDialog.transform.Find("BG_Times_" + (i + 1)).gameObject.GetComponentInChildren<Text>().text = recordManager.dataRecordSet.dataRecord[i].times.ToString();
            // Splits the stored date-time at spaces and shows the first two parts on separate
            // lines. A value without a space makes index 1 out of range.
            ScoreDialog.transform.Find("BG_Date_" + (i + 1)).gameObject.GetComponentInChildren<Text>().text = recordManager.dataRecordSet.dataRecord[i].datetime.Split(' ')[0] + "\n" + recordManager.dataRecordSet.dataRecord[i].datetime.Split(' ')[1];
            // Every row is reset to white so that a highlight left from an earlier showing does
            // not stay yellow.
            ScoreDialog.transform.Find("rank_" + (i + 1) + "_Text").gameObject.GetComponent<Text>().color = Color.white;
            ScoreDialog.transform.Find("BG_Point_" + (i + 1)).gameObject.GetComponentInChildren<Text>().color = Color.white;
            ScoreDialog.transform.Find("BG_Comb_" + (i + 1)).gameObject.GetComponentInChildren<Text>().color = Color.white;
            ScoreDialog.transform.Find("BG_Time_" + (i + 1)).gameObject.GetComponentInChildren<Text>().color = Color.white;
            ScoreDialog.transform.Find("BG_Times_" + (i + 1)).gameObject.GetComponentInChildren<Text>().color = Color.white;
            ScoreDialog.transform.Find("BG_Date_" + (i + 1)).gameObject.GetComponentInChildren<Text>().color = Color.white;
        }

        #endregion

        // Starts the flashing loop. FixedUpdate reaches DisplayScore only once
        // isResultDisplayProcess is false, which PushHiscoreButton sets right after calling this
        // method.
        isScoreDisplayProcess = true;
    }

    /// <summary>
    /// Runs on Unity's fixed timestep, so count-up steps and flash periods are measured in fixed
    /// steps, not rendered frames. When both flags are set, the result count-up takes priority over
    /// the score table.
    /// </summary>
    void FixedUpdate()
    {
        if (isResultDisplayProcess)
        {
            DisplayResult();
        }
        else if (isScoreDisplayProcess)
        {
            DisplayScore();
        }
    }

    private void OnGUI()
    {
        if (isResultDisplayProcess)
        {
            // OnGUI can be called several times per frame, once per GUI event, so only the
            // MouseDown event is acted on.
            if (Event.current.type == EventType.MouseDown)
            {
                //クリック時、カウントが１秒を超えていた場合、スキップする
                if (displayCount >= 50)
                {
                    // The skip is allowed only after 50 fixed steps, which is one second at the
                    // default 0.02 s step. displayProgress 3 sends the next DisplayResult call
                    // straight to flashing the total. Every counter is set to its target so the
                    // shown values are final.
                    displayCount = 100;
                    displayProgress = 3;
                    scoreCount = score;
                    timeBonusCount = timeBonus;
                    flippedTimesCount = flippedTimesBonus;
                    totalCount = totalScore;
                    isCountupEnd = true;

                    ResultDialog.transform.Find("BG_Time").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TimeDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScore").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.SetActive(true);
                    // Caption and colour are chosen by sign, as the stage transitions in
                    // DisplayResult do: a negative bonus gets the penalty caption on a red
                    // background, zero or positive gets the bonus caption.
                    if (timeBonus < 0)
                    {
                        ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Text>().text = timePenaltyText;
                        ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Image>().color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Text>().text = timeBonusText;
                        ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Image>().color = new Color32(1, 123, 74, 255);
                    }
                    // The score is written with its final value here, because DisplayResult will
                    // not go back to stage 0 to write it.
                    ResultDialog.transform.Find("BG_ScoreDisplay").gameObject.GetComponentInChildren<Text>().text = scoreCount.ToString();

                    ResultDialog.transform.Find("BG_Times").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TimesDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.SetActive(true);
                    if (flippedTimesBonus < 0)
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesPenaltyText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesBonusText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(1, 123, 74, 255);
                    }
                    // The total is also written here. With displayProgress already 3,
                    // DisplayResult never reaches the stage 2 branch that would set it.
                    ResultDialog.transform.Find("BG_TimeDisplay").gameObject.GetComponentInChildren<Text>().text = timeBonus.ToString();
                    ResultDialog.transform.Find("BG_TimesDisplay").gameObject.GetComponentInChildren<Text>().text = flippedTimesBonus.ToString();
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().text = totalScore.ToString();
                    //Countup SEがまだ再生途中の場合、停止させる
                    if (gameManager.gameObject.GetComponent<AudioSource>().isPlaying)
                    {
                        // Stops whatever the game manager's AudioSource is playing. With
                        // isCountupEnd now true, DisplayResult no longer asks soundManager for the
                        // count-up sound.
                        gameManager.gameObject.GetComponent<AudioSource>().Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// スコアの表示
    /// </summary>
    void DisplayScore()
    {
        // Counts fixed steps for the flashing. At Int32.MaxValue the counter resets to 100 instead
        // of overflowing to a negative value, which would make the modulo test below negative and
        // stick on one colour.
        if (displayCount < Int32.MaxValue)
        {
            displayCount++;
        }
        else
        {
            displayCount = 100;
        }
        // newRecordIndex starts at 1 for the first row and is -1 when no record is new, so this
        // test skips the flashing in that case.
        if (newRecordIndex > 0)
        {
            // Uses a 50-step cycle: remainders 0 to 24 show yellow and 25 to 49 white. For
            // example, displayCount 10 is yellow, 30 is white and 60 (remainder 10) is yellow
            // again.
            if (displayCount % (50) < 25)
            {
                // Highlights the whole row of the new record: rank label, points, combo, time,
                // flip count and date.
                ScoreDialog.transform.Find("rank_" + newRecordIndex + "_Text").gameObject.GetComponent<Text>().color = Color.yellow;
                ScoreDialog.transform.Find("BG_Point_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.yellow;
                ScoreDialog.transform.Find("BG_Comb_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.yellow;
                ScoreDialog.transform.Find("BG_Time_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.yellow;
                ScoreDialog.transform.Find("BG_Times_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.yellow;
                ScoreDialog.transform.Find("BG_Date_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.yellow;
            }
            else
            {
                ScoreDialog.transform.Find("rank_" + newRecordIndex + "_Text").gameObject.GetComponent<Text>().color = Color.white;
                ScoreDialog.transform.Find("BG_Point_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.white;
                ScoreDialog.transform.Find("BG_Comb_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.white;
                ScoreDialog.transform.Find("BG_Time_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.white;
                ScoreDialog.transform.Find("BG_Times_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.white;
                ScoreDialog.transform.Find("BG_Date_" + newRecordIndex).gameObject.GetComponentInChildren<Text>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// 結果表示
    /// </summary>
    void DisplayResult()
    {
        //ダイアログを表示していない場合、表示する
        if (!ResultDialog.activeSelf)
        {
            // On the first step after DisplayResultDialog, the dialog is still inactive at zero
            // scale. The total-score row is hidden and cleared, the dialog is activated, and
            // DOTween grows it to full scale over one second. The count-up begins on this same
            // step rather than waiting for the tween.
            ResultDialog.transform.Find("BG_TotalScore").gameObject.SetActive(false);
            ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.SetActive(false);
            ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().text = string.Empty;
            ResultDialog.gameObject.SetActive(true);
            ResultDialog.transform.DOScale(1f, 1f).OnComplete(() =>
            {
                return;
            });
        }
        // Uses the same guarded counter as DisplayScore. It feeds the click-skip threshold in
        // OnGUI and the total-score flash.
        if (displayCount < Int32.MaxValue)
        {
            displayCount++;
        }
        else
        {
            displayCount = 100;
        }
        if (displayProgress == 0)
        {
            //スコアの表示
            if (scoreCount < score)
            {
                // With CurrentSetting.isCompletelyVisible the count moves 1 per fixed step,
                // otherwise 10. The same choice of step applies to both bonus stages.
                if (CurrentSetting.isCompletelyVisible)
                {
                    scoreCount++;
                }
                else
                {
                    scoreCount += 10;
                }
            }
            else
            {
                // Once the score count is done, the time-bonus row appears, and the play-time
                // label and value are highlighted while that bonus counts.
                ResultDialog.transform.Find("BG_Time").gameObject.SetActive(true);
                ResultDialog.transform.Find("BG_TimeDisplay").gameObject.SetActive(true);
                ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.SetActive(true);
                ResultDialog.transform.Find("Lbl_PlayTime").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                if (timeBonus < 0)
                {
                    ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Text>().text = timePenaltyText;
                    ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Image>().color = new Color32(255, 0, 0, 255);
                }
                else
                {
                    ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Text>().text = timeBonusText;
                    ResultDialog.transform.Find("BG_Time").gameObject.GetComponentInChildren<Image>().color = new Color32(1, 123, 74, 255);
                }

                // Stage 1 begins on the next fixed step. The score text below is still written on
                // this step.
                displayProgress = 1;
            }
            ResultDialog.transform.Find("BG_ScoreDisplay").gameObject.GetComponentInChildren<Text>().text = scoreCount.ToString();
        }
        else if (displayProgress == 1)
        {
            //タイムボーナスの表示
            if (timeBonus < 0)
            {
                // A penalty counts down from 0 toward the negative timeBonus, and a bonus counts
                // up toward it. A timeBonus of exactly 0 goes to the bonus branch, where 0 < 0 is
                // false, so stage 1 ends on its first step.
                if (timeBonusCount > timeBonus)
                {
                    if (CurrentSetting.isCompletelyVisible)
                    {
                        timeBonusCount--;
                    }
                    else
                    {
                        timeBonusCount -= 10;
                    }
                }
                else
                {
                    // On finishing, the flip row appears, the play-time highlight is cleared and
                    // the flip-count label takes the highlight. The caption and colour come from
                    // the sign of flippedTimesBonus.
                    ResultDialog.transform.Find("BG_Times").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TimesDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_PlayTime").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_FlippedTimes").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                    if (flippedTimesBonus < 0)
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesPenaltyText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesBonusText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(1, 123, 74, 255);
                    }
                    displayProgress = 2;
                }
            }
            else
            {
                if (timeBonusCount < timeBonus)
                {
                    if (CurrentSetting.isCompletelyVisible)
                    {
                        timeBonusCount++;
                    }
                    else
                    {
                        timeBonusCount += 10;
                    }
                }
                else
                {
                    ResultDialog.transform.Find("BG_Times").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TimesDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("Lbl_PlayTime").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_FlippedTimes").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.GetComponent<Text>().color = new Color32(0, 250, 50, 255);
                    if (flippedTimesBonus < 0)
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesPenaltyText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Text>().text = timesBonusText;
                        ResultDialog.transform.Find("BG_Times").gameObject.GetComponentInChildren<Image>().color = new Color32(1, 123, 74, 255);
                    }
                    displayProgress = 2;
                }
            }
            // Written on every step of stage 1, including the step that advances, so the last
            // counted value stays on screen.
            ResultDialog.transform.Find("BG_TimeDisplay").gameObject.GetComponentInChildren<Text>().text = timeBonusCount.ToString();
        }
        else if (displayProgress == 2)
        {
            //裏返した回数のボーナスの表示
            if (flippedTimesBonus < 0)
            {
                // Stage 2 repeats the stage 1 pattern for the flip bonus, counting down for a
                // penalty and up for a bonus.
                if (flippedTimesCount > flippedTimesBonus)
                {
                    if (CurrentSetting.isCompletelyVisible)
                    {
                        flippedTimesCount--;
                    }
                    else
                    {
                        flippedTimesCount -= 10;
                    }
                }
                else
                {
                    // Finishing stage 2 clears the flip highlight and shows the total score at
                    // once; the total is not counted up.
                    ResultDialog.transform.Find("Lbl_FlippedTimes").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.GetComponent<Text>().color = Color.white;
                    displayProgress = 3;

                    ResultDialog.transform.Find("BG_TotalScore").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().text = totalScore.ToString();
                }
            }
            else
            {
                if (flippedTimesCount < flippedTimesBonus)
                {
                    if (CurrentSetting.isCompletelyVisible)
                    {
                        flippedTimesCount++;
                    }
                    else
                    {
                        flippedTimesCount += 10;
                    }
                }
                else
                {
                    ResultDialog.transform.Find("Lbl_FlippedTimes").gameObject.GetComponent<Text>().color = Color.white;
                    ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.GetComponent<Text>().color = Color.white;
                    displayProgress = 3;

                    ResultDialog.transform.Find("BG_TotalScore").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.SetActive(true);
                    ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().text = totalScore.ToString();
                }
            }
            // Like the time row, the flip row shows the running count on each step of stage 2.
            ResultDialog.transform.Find("BG_TimesDisplay").gameObject.GetComponentInChildren<Text>().text = flippedTimesCount.ToString();
        }
        //スコア表示が終わっている場合、総合スコアを点滅させる
        if (displayProgress >= 3)
        {
            // From stage 3 on, the total flashes on the same 50-step cycle as DisplayScore, but
            // white first and yellow second.
            if (displayCount % (50) < 25)
            {
                ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().color = Color.white;
            }
            else
            {
                ResultDialog.transform.Find("BG_TotalScoreDisplay").gameObject.GetComponentInChildren<Text>().color = Color.yellow;
            }
            // Marks the count-up as finished on every step from here on, which stops the sound
            // request below from repeating.
            isCountupEnd = true;
            //Countup SEがまだ再生途中の場合、停止させる
            if (gameManager.gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameManager.gameObject.GetComponent<AudioSource>().Stop();
            }
        }
        // While the count-up is running and sound effects are on, the count-up sound is requested
        // whenever soundManager's AudioSource is idle, so it repeats back to back until stage 3.
        // DisplayResultDialog clears isCountupEnd, so this starts on the first step.
        if (CurrentSetting.isPlaySoundEffect && !isCountupEnd)
        {
            if (!soundManager.gameObject.GetComponent<AudioSource>().isPlaying)
            {
                soundManager.PlaySound(SoundClip.CountupSE);
            }
        }
    }

    /// <summary>
    /// 結果ダイアログ表示
    /// </summary>
    /// <param name="score">スコア</param>
    /// <param name="playTime">プレイ時間</param>
    /// <param name="flippedTimes">裏返した回数</param>
    /// <param name="maxCombo">最大COMBO</param>
    public void DisplayResultDialog(int score, int playTime, int flippedTimes, int maxCombo)
    {
        // The dialog is activated here, but ResetResultDialog below deactivates it again.
        // DisplayResult re-activates it on its first step and starts the scale tween. Setting
        // isMenuOpened makes PushMenuButton ignore presses until PushNewGameButton clears it.
        ResultDialog.gameObject.SetActive(true);
        CurrentSetting.isMenuOpened = true;

        isResultDisplayProcess = true;
        // Clearing isScoreDisplayProcess stops any score-table flashing left from an earlier game.
        isScoreDisplayProcess = false;

        ResetResultDialog();

        displayCount = 0;
        // -1 matches no stage in DisplayResult. displayProgress becomes 0 at the end of this
        // method, once the bonuses and record are set.
        displayProgress = -1;
        scoreCount = 0;
        timeBonusCount = 0;
        flippedTimesCount = 0;
        totalCount = 0;
        // isCountupEnd false lets DisplayResult keep playing the count-up sound until stage 3.
        isCountupEnd = false;

        this.score = score;
        this.playTime = playTime;
        this.flippedTimes = flippedTimes;
        this.maxCombo = maxCombo;

        int timeStandardPoint = 0;
        int flippedStandardPoint = 0;
        int timeLimiter = 0;
        int flippedLimiter = 0;

        // These three values are written once, before the count-up. Only the score, the two
        // bonuses and the total change during DisplayResult.
        ResultDialog.transform.Find("Lbl_MaxComDisplay").gameObject.GetComponentInChildren<Text>().text = maxCombo.ToString();
        // Shows the play time as mm:ss, the same way the score table formats stored times.
        ResultDialog.transform.Find("Lbl_PlayTimeDisplay").gameObject.GetComponentInChildren<Text>().text = (playTime / 60).ToString("00") + ":" + (playTime % 60).ToString("00");
        ResultDialog.transform.Find("Lbl_FlippedTimesDisplay").gameObject.GetComponentInChildren<Text>().text = flippedTimes.ToString();

        // Each card grouping and card count sets a standard point and a limiter for play time and
        // for flips; their sum is the par each bonus is measured against. A cardSetNumber other
        // than 24, 36 or 48, or an unlisted grouping, leaves all four values at 0.
        switch (CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.TwoCards:
                switch (CurrentSetting.cardSetNumber)
                {
                    case 24:
                        timeStandardPoint = 70;
                        flippedStandardPoint = 18;
                        timeLimiter = 10;
                        flippedLimiter = 5;
                        break;
                    case 36:
                        timeStandardPoint = 100;
                        flippedStandardPoint = 25;
                        timeLimiter = 15;
                        flippedLimiter = 6;
                        break;
                    case 48:
                        timeStandardPoint = 130;
                        flippedStandardPoint = 32;
                        timeLimiter = 20;
                        flippedLimiter = 7;
                        break;
                }
                break;
            case ASetOfCard.ThreeCards:
                switch (CurrentSetting.cardSetNumber)
                {
                    case 24:
                        timeStandardPoint = 140;
                        flippedStandardPoint = 25;
                        timeLimiter = 20;
                        flippedLimiter = 10;
                        break;
                    case 36:
                        timeStandardPoint = 200;
                        flippedStandardPoint = 50;
                        timeLimiter = 30;
                        flippedLimiter = 12;
                        break;
                    case 48:
                        timeStandardPoint = 270;
                        flippedStandardPoint = 75;
                        timeLimiter = 50;
                        flippedLimiter = 15;
                        break;
                }
                break;
            case ASetOfCard.FourCards:
                switch (CurrentSetting.cardSetNumber)
                {
                    case 24:
                        timeStandardPoint = 170;
                        flippedStandardPoint = 40;
                        timeLimiter = 30;
                        flippedLimiter = 15;
                        break;
                    case 36:
                        timeStandardPoint = 250;
                        flippedStandardPoint = 65;
                        timeLimiter = 45;
                        flippedLimiter = 20;
                        break;
                    case 48:
                        timeStandardPoint = 330;
                        flippedStandardPoint = 90;
                        timeLimiter = 80;
                        flippedLimiter = 25;
                        break;
                }
                break;
        }
        // The listed difficulties scale all four values; any other difficulty keeps them. The int
        // cast truncates. For example, TwoCards with 24 cards under DumAndRepo gives 70*1.8 = 126
        // and 10*1.8 = 18, a time par of 144.
        switch (CurrentSetting.difficulty)
        {
            case Difficulty.Dummy:
            case Difficulty.Reposition:
                timeStandardPoint = (int)(timeStandardPoint * 1.5);
                flippedStandardPoint = (int)(flippedStandardPoint * 1.5);
                timeLimiter = (int)(timeLimiter * 1.5);
                flippedLimiter = (int)(flippedLimiter * 1.5);
                break;
            case Difficulty.DumAndRepo:
                timeStandardPoint = (int)(timeStandardPoint * 1.8);
                flippedStandardPoint = (int)(flippedStandardPoint * 1.8);
                timeLimiter = (int)(timeLimiter * 1.8);
                flippedLimiter = (int)(flippedLimiter * 1.8);
                break;
        }
        //タイムボーナス・ペナルティを計算する
        timeBonus = timeStandardPoint + timeLimiter - playTime;
        // Finishing under par earns 20 points per second, and going over costs 10 per second. For
        // example, with TwoCards, 24 cards and no multiplier, par is 70+10 = 80. A playTime of 65
        // gives 15*20 = 300, and a playTime of 100 gives -20*10 = -200.
        if (timeBonus > 0)
        {
            timeBonus = timeBonus * 20;
        }
        else if (timeBonus < 0)
        {
            timeBonus = timeBonus * 10;
        }
        else
        {
            timeBonus = 0;
        }
        //裏返しペナルティ・ボーナスを計算する
        flippedTimesBonus = flippedStandardPoint + flippedLimiter - this.flippedTimes;
        // Flips follow the same shape: 50 points per flip under par, and 30 points off per flip
        // over. With TwoCards and 24 cards, par is 18+5 = 23, so 20 flips give 3*50 = 150 and 30
        // flips give -7*30 = -210.
        if (flippedTimesBonus > 0)
        {
            flippedTimesBonus = flippedTimesBonus * 50;
        }
        else if (flippedTimesBonus < 0)
        {
            flippedTimesBonus = flippedTimesBonus * 30;
        }
        else
        {
            flippedTimesBonus = 0;
        }
        // In isCompletelyVisible mode both bonuses are cut a hundredfold by integer division,
        // which truncates toward zero. 300 becomes 3, -210 becomes -2, and anything from -99 to 99
        // becomes 0.
        if (CurrentSetting.isCompletelyVisible)
        {
            timeBonus = timeBonus / 100;
            flippedTimesBonus = flippedTimesBonus / 100;
        }
        //総合ポイントを計算する
        totalScore = score + timeBonus + flippedTimesBonus;
        //プレイ記録設定
        dataRecord = new RecordManager.DataRecord(totalScore, maxCombo, playTime, flippedTimes, DateTime.Now.ToString("yy/MM/dd HH:mm:ss"), true);
        //プレイ記録初期化
        recordManager.initialize();
        //プレイ記録追加
        recordManager.InsertNewRecord(dataRecord);

        // Only now can DisplayResult start counting. The stored record uses the yy/MM/dd HH:mm:ss
        // layout, which SetHiscoreDialog splits at its space into date and time lines.
        displayProgress = 0;

    }

    /// <summary>
    /// メニューボタン押下
    /// </summary>
    public void PushMenuButton()
    {
        // The menu opens only when CurrentSetting.isMenuOpened and CurrentSetting.isCardOpened are
        // both false; otherwise the press is ignored.
        if (!CurrentSetting.isMenuOpened && !CurrentSetting.isCardOpened)
        {
            // The toggles are synced to the current settings before isMenuOpened is raised. If a
            // toggle's value-changed handler fires during this sync, the click-sound checks in
            // ChangeBGMToggle and ChangeSEToggle still see the menu as closed.
            MenuDialog.transform.Find("BGMToggle").gameObject.GetComponent<Toggle>().isOn = CurrentSetting.isPlayBGM;
            MenuDialog.transform.Find("SEToggle").gameObject.GetComponent<Toggle>().isOn = CurrentSetting.isPlaySoundEffect;
            MenuDialog.gameObject.SetActive(true);
            CurrentSetting.isMenuOpened = true;
            return;
        }
    }

    /// <summary>
    /// 終了ボタン押下
    /// </summary>
    public void PushQuitButton()
    {
        // Application.Quit closes a built player and does nothing in the editor.
        Application.Quit();
    }

    /// <summary>
    /// タイトルへ戻るボタン
    /// </summary>
    public void PushReturnButton()
    {
        // Loads the TitleScreen scene in single mode, which unloads this scene and this component
        // with it. The scene must be listed in the build settings.
        SceneManager.LoadScene("TitleScreen");
    }

    /// <summary>
    /// 再スタートボタン押下
    /// </summary>
    public void PushNewGameButton()
    {
        // Cards are found by tag and removed with DestroyImmediate, so none remain when
        // RestartWithSameCardset runs. Plain Destroy would defer their removal to the end of the
        // frame.
        GameObject[] all = GameObject.FindGameObjectsWithTag("Card");
        foreach (GameObject crd in all)
        {
            GameObject.DestroyImmediate(crd);
        }

        gameManager.RestartWithSameCardset();

        // All dialogs are hidden and both process flags cleared, so FixedUpdate runs neither
        // display routine. Clearing isMenuOpened lets PushMenuButton open the menu again.
        MenuDialog.gameObject.SetActive(false);
        ResultDialog.gameObject.SetActive(false);
        ScoreDialog.gameObject.SetActive(false);
        CurrentSetting.isMenuOpened = false;
        isResultDisplayProcess = false;
        isScoreDisplayProcess = false;
    }

    /// <summary>
    /// もどるボタン押下
    /// </summary>
    public void PushBackButton()
    {
        // Closes only the menu and clears isMenuOpened so the menu button works again.
        MenuDialog.gameObject.SetActive(false);
        CurrentSetting.isMenuOpened = false;
    }

    /// <summary>
    /// ハイスコア表示ボタン押下
    /// </summary>
    public void PushHiscoreButton()
    {
        // Hides the result and fills the table before showing it. Clearing isResultDisplayProcess
        // after SetHiscoreDialog has raised isScoreDisplayProcess hands FixedUpdate over to
        // DisplayScore. displayCount is not reset, so the flash continues from the result's count.
        ResultDialog.gameObject.SetActive(false);
        SetHiscoreDialog();
        ScoreDialog.gameObject.SetActive(true);
        isResultDisplayProcess = false;
    }

    /// <summary>
    /// BGMトグルボタン押下
    /// </summary>
    public void ChangeBGMToggle()
    {
        // Reads the new state from the toggle itself and stores it in PlayerPrefs as -1 for on and
        // 0 for off. It then starts or stops the AudioSource on this object to match. The
        // isPlaying checks keep music that is already playing from restarting.
        CurrentSetting.isPlayBGM = MenuDialog.transform.Find("BGMToggle").gameObject.GetComponent<Toggle>().isOn;
        PlayerPrefs.SetInt("playBGM", CurrentSetting.isPlayBGM ? -1 : 0);
        if (CurrentSetting.isPlayBGM && (!GetComponent<AudioSource>().isPlaying))
        {
            GetComponent<AudioSource>().Play();
        }
        else if ((!CurrentSetting.isPlayBGM) && GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        // The click sound plays only while the menu is open and sound effects are on.
        if (CurrentSetting.isPlaySoundEffect && CurrentSetting.isMenuOpened)
        {
            soundManager.PlaySound(SoundClip.ClickSE);
        }
    }

    /// <summary>
    /// SEトグルボタン押下
    /// </summary>
    public void ChangeSEToggle()
    {
        // Stored the same way, -1 for on and 0 for off. Turning effects on plays the click at
        // once, because the check reads the value just set; turning them off is silent.
        CurrentSetting.isPlaySoundEffect = MenuDialog.transform.Find("SEToggle").gameObject.GetComponent<Toggle>().isOn;
        PlayerPrefs.SetInt("playSoundEffect", CurrentSetting.isPlaySoundEffect ? -1 : 0);
        if (CurrentSetting.isPlaySoundEffect && CurrentSetting.isMenuOpened)
        {
            soundManager.PlaySound(SoundClip.ClickSE);
        }
    }
}

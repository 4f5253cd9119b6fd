/*
 * Counts play time while playTiming is on and neither the menu nor a card is open, and shows it as
 * mm:ss. The text is rewritten only when the whole-second value changes. Counting stops for good
 * once the minute value reaches 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    /// <summary>
    /// 計時をするか否か
    /// </summary>
    public bool playTiming = false;

    Text timerText;
    public GameManager gameManager;
    public CardManager cardManager;
    public float elapsedTime = 0;
    float oldElapsedTime = 0;
    /// <summary>
    /// Set only by SetTimerText when minutes reach 60. ResetTimer leaves it set, so counting stays
    /// stopped until it is cleared elsewhere.
    /// </summary>
    public bool is1HourOver;
    void Start()
    {
        timerText = GetComponentInChildren<Text>();
    }

    void Update()
    {
        //１時間を超えていなくて、かつメニューもカードも開いていないときは
        if (playTiming && !CurrentSetting.isMenuOpened && !CurrentSetting.isCardOpened && !is1HourOver)
        {//時間の掛かりをカウントする
            //【備忘録】＄Time.deltaTime:前フレームからの経過時間
            elapsedTime += Time.deltaTime;

            //elapsedTimeのintだけを取り出して比較して、
            //小数点以下を捨てた数値が変化した時に文字列を上書きする
            if ((int)elapsedTime != (int)oldElapsedTime)//int型で小数点以下を破棄してるので
            {
                //文字列処理
                int minute = (int)elapsedTime / 60;
                // For example, 125.7 seconds gives 2 minutes and 5 seconds, shown as "02:05". At
                // 3600 seconds the display reads "60:00" and is1HourOver is set.
                int seconds = (int)(elapsedTime % 60);
                SetTimerText(minute, seconds);
            }
            //elapsedTimeとの比較が正常に出来るように直前の数値として保存します。
            oldElapsedTime = elapsedTime;
        }
    }

    public void ResetTimer()
    {
        elapsedTime = 0;
        oldElapsedTime = 0;
        // Relies on Start having already stored timerText.
        timerText.text = "00:00";
    }

    public void SetTimerText(int minute, int seconds)
    {
        if (minute >= 60)
        {
            is1HourOver = true;
        }

        timerText.text = minute.ToString("00") + ":" + seconds.ToString("00");
    }
}

/*
 * Shows one combo praise pop-up and plays its voice clip. Initialize either takes the text it is
 * given or builds it with MakeMessage from the combo count, the card grouping and the card count.
 * It then places the Text under a parent found by name, adds an outline and starts one DOTween
 * animation that destroys the object when it ends. MakeMessage writes the chosen tier word into
 * the static currentVoice, and Initialize reads it to pick a clip, then clears it to null in the
 * same call. The praise words, the managers and currentVoice are static, so every pop-up shares
 * them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PointMessageDisplay : MonoBehaviour
{        
    /// <summary>
    /// Chooses the tween that Initialize starts. Only DoMove, DoMoveX, DoMoveY and DoScale are
    /// handled; any other value starts no tween, so no OnComplete destroys the object.
    /// </summary>
    DoTweenMode doTweenMode;
    /// <summary>
    /// Tween arguments whose meaning depends on the mode. DoMove uses value_01 to value_03 as a
    /// world position and value_04 as the duration. DoMoveX, DoMoveY and DoScale use value_01 as
    /// the target and value_02 as the duration.
    /// </summary>
    float value_01, value_02, value_03, value_04;
    /// <summary>
    /// Shown only for a combo of 1, and it has no voice clip. Like the tier words below it starts
    /// empty, and MakeMessage puts it into the rich text exactly as it is stored.
    /// </summary>
    public static string hit = string.Empty;
    /// <summary>
    /// The tier words are also the keys that Initialize compares currentVoice against with ==. If
    /// two tiers hold equal text, the earlier branch of that chain wins and its clip plays.
    /// </summary>
    public static string good = string.Empty;
    public static string nice = string.Empty;
    public static string great = string.Empty;
    public static string excellent = string.Empty;
    public static string amazing = string.Empty;
    public static string perfect = string.Empty;

    /// <summary>
    /// Shared by all instances. Start fills it, and Initialize fills it too while it is still null,
    /// which covers an Initialize call made before any Start has run.
    /// </summary>
    private static SoundManager soundManager;
    /// <summary>
    /// Set only by MakeMessage and reset to null by Initialize right after it is read. A hit or an
    /// unmatched count leaves it untouched.
    /// </summary>
    private static string currentVoice;
    private static GameManager gameManager;
    /// <summary>
    /// Finds both managers by exact GameObject name. If either object is missing, Find returns null
    /// and GetComponent throws a null reference error.
    /// </summary>
    void Start()
    {
        soundManager = GameObject.Find("SoundManager").
            GetComponent<SoundManager>();
        gameManager = GameObject.Find("GameManager").
            GetComponent<GameManager>();
    }

    /// <summary>
    /// Uses PlayOneShot on the GameManager object's AudioSource, so overlapping compliments do not
    /// cut each other off. That object must carry an AudioSource. A null clip is skipped, since
    /// some tier may have no clip assigned.
    /// </summary>
    void PlayCompliment(AudioClip targetClip)
    {//CurrentSettingで「音声非再生」設定がなければ再生する
        if (targetClip != null && CurrentSetting.isPlaySoundEffect)
            gameManager.GetComponent<AudioSource>().PlayOneShot(targetClip);
    }

    /// <summary>
    /// Call it once per pop-up, because each call adds another Outline. An empty text makes it
    /// generate the message and the voice. A fontsize of 0 keeps the prefab's font size. The
    /// integer scale is applied uniformly on all three axes. parentName must name an existing
    /// object that has a RectTransform.
    /// </summary>
    public void Initialize(int comboCount,
                           string text,
                           Color color,
                           int fontsize,
                           string parentName,
                           int width, int height,
                           int x, int y,
                           int scale,
                           Color32 outlineColor,
                           int outlineDistance,
                           float value_01, float value_02,
                           float value_03, float value_04,
                           DoTweenMode doTweenMode)
    {
        if (gameManager == null)
        {//GameManagerを登録しておく
            gameManager = GameObject.Find("GameManager").
            GetComponent<GameManager>();
        }
        if (soundManager == null)
        {//SoundManagerを登録しておく
            soundManager = GameObject.Find("SoundManager").
            GetComponent<SoundManager>();
        }

        // The tween settings are stored before the switch below reads them back through these
        // fields.
        this.doTweenMode = doTweenMode;
        this.value_01 = value_01;
        this.value_02 = value_02;
        this.value_03 = value_03;
        this.value_04 = value_04;

        // Only a generated message plays a voice. A caller-supplied text skips both MakeMessage
        // and the clip.
        if (text.Length == 0)//text内容をすでに定めてる場合は括弧内を実行しない
        {
            text = MakeMessage(comboCount);

            // Maps the tier word back to its clip. For example, ThreeCards with 24 cards and a
            // combo of 5 sets currentVoice to great, and greatSE plays. A hit sets no voice, so
            // nothing matches and no clip plays.
            if (currentVoice == good)
                PlayCompliment(soundManager.goodSE);
            else if (currentVoice == nice)
                PlayCompliment(soundManager.niceSE);
            else if (currentVoice == great)
                PlayCompliment(soundManager.greatSE);
            else if (currentVoice == excellent)
                PlayCompliment(soundManager.excellentSE);
            else if (currentVoice == amazing)
                PlayCompliment(soundManager.amazingSE);
            else if (currentVoice == perfect)
                PlayCompliment(soundManager.perfectSE);
            // MakeMessage does not clear currentVoice for a hit or an unmatched count. Without
            // this reset, a later hit would replay the previous tier's clip.
            currentVoice = null;
        }

        // This object must already have a Text component. The base color applies to any part of
        // the message that its color tags do not cover.
        GetComponent<Text>().text = text;
        GetComponent<Text>().color = color;
        // parentの取得フォントサイズに0が入っていた場合は、テキストのフォントサイズは元のまま
        if (fontsize != 0)
            GetComponent<Text>().fontSize = fontsize;
        // Parenting comes first, so the size, position and scale set after it are relative to the
        // new parent. The parent is the first object Find returns for that name.
        transform.SetParent(GameObject.Find(parentName).GetComponent<RectTransform>());
        // サイズ処理
        GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        // parentLocalposition処理
        GetComponent<RectTransform>().localPosition = new Vector3(x, y, 0.0f);
        //localSclae
        GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
        // アウトルック処理
        Outline outline = gameObject.AddComponent<Outline>();
        outline.effectColor = outlineColor;
        outline.effectDistance = new Vector2(outlineDistance, outlineDistance);
        // The moves use DOMove, DOMoveX and DOMoveY on the RectTransform, so their targets are
        // world positions, not the local x and y set above. DOScale with a float scales all axes
        // to value_01. Each handled tween destroys the pop-up when it completes.
        switch (this.doTweenMode)
        {
            case DoTweenMode.DoMove:
                GetComponent<RectTransform>().DOMove(
                                        new Vector3(this.value_01, this.value_02, this.value_03),
                                        this.value_04).OnComplete(() => Destroy(gameObject));
                break;
            case DoTweenMode.DoMoveX:
                GetComponent<RectTransform>().DOMoveX(
                                        this.value_01, this.value_02).OnComplete(() => Destroy(gameObject));
                break;
            case DoTweenMode.DoMoveY:
                GetComponent<RectTransform>().DOMoveY(
                                        this.value_01, this.value_02).OnComplete(() => Destroy(gameObject));
                break;
            case DoTweenMode.DoScale:
                GetComponent<RectTransform>().DOScale(
                                        this.value_01, this.value_02).OnComplete(() => Destroy(gameObject));
                break;
        }
    }

    /// <summary>
    /// Returns the rich-text message for a combo count and sets currentVoice as a side effect. The
    /// table is chosen by CurrentSetting.aSetOfCard, then by cardSetNumber (24, 36 or 48). The top
    /// tier, perfect, is reached at cardSetNumber divided by the group size: for example, 24 / 3 =
    /// 8 for ThreeCards and 48 / 2 = 24 for the default tables. Any other card count or combo count
    /// matches nothing and returns an empty string.
    /// </summary>
    string MakeMessage(int comboCount)
    {//ここに多重if-else文書くから大掛かりなCSVにしないでね
        // Stays empty when no case matches. Initialize then shows blank text, and currentVoice
        // keeps whatever value it had.
        string message = string.Empty;

        // ThreeCards and FourCards have their own tables. TwoCards, and any other value, falls to
        // default.
        switch(CurrentSetting.aSetOfCard)
        {
            case ASetOfCard.ThreeCards:
                // ThreeCards with 24 cards: each tier except good covers a single count, from 4 up
                // to perfect at 8.
                if (CurrentSetting.cardSetNumber == 24)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                            // Tier messages share one shape. The count is enlarged with <size=65>,
                            // followed by "Combo", and the tier word goes on a second line. Each
                            // tier keeps the same hex color in every table.
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 4:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 6:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 8:
                            // Perfect drops the count and the Combo label. The leading newline
                            // keeps the word on the second line, as in the other tiers.
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 36)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 4:
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 6:
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 8:
                        case 9:
                           message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                           currentVoice = excellent;
                           break;
                        case 10:
                        case 11:
                           message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                           currentVoice = amazing;
                           break;
                        case 12:
                           message = "\n<color=#e6b422>" + perfect + "</color>";
                           currentVoice = perfect;
                           break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 48)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                        case 4:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 5:
                        case 6:
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 8:
                        case 9:
                        case 10:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 11:
                        case 12:
                        case 13:
                           message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                           currentVoice = excellent;
                           break;
                        case 14:
                        case 15:
                           message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                           currentVoice = amazing;
                           break;
                        case 16:
                           message = "\n<color=#e6b422>" + perfect + "</color>";
                           currentVoice = perfect;
                           break;
                    }
                }
                break;
            case ASetOfCard.FourCards:
                // FourCards with 24 cards has no hit case. A combo of 1 already counts as good,
                // and perfect is at 6.
                if (CurrentSetting.cardSetNumber == 24)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 2:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 3:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 4:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 6:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 36)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 4:
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 6:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 8:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 9:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 48)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 4:
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 6:
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 8:
                        case 9:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 10:
                        case 11:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 12:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                break;
            // Default tables, reached by TwoCards. For 24 cards, tiers cover two counts each and
            // perfect is at 12.
            default:
                if(CurrentSetting.cardSetNumber == 24)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 4:
                        case 5:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 6:
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 8:
                        case 9:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 10:
                        case 11:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 12:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 36)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                        case 4:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 5:
                        case 6:
                        case 7:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 16:
                        case 17:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 18:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                else if (CurrentSetting.cardSetNumber == 48)
                {
                    switch (comboCount)
                    {
                        case 1:
                            message = "<color=#FFFFFF>" + hit + "</color>";
                            break;
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#4d5aaf>" + good + "</color>";
                            currentVoice = good;
                            break;
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#007b43>" + nice + "</color>";
                            currentVoice = nice;
                            break;
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#B1221A>" + great + "</color>";
                            currentVoice = great;
                            break;
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#f39800>" + excellent + "</color>";
                            currentVoice = excellent;
                            break;
                        case 21:
                        case 22:
                        case 23:
                            message = "<size=65>" + comboCount + "</size> Combo\n<color=#afafb0>" + amazing + "</color>";
                            currentVoice = amazing;
                            break;
                        case 24:
                            message = "\n<color=#e6b422>" + perfect + "</color>";
                            currentVoice = perfect;
                            break;
                    }
                }
                break;
        }
        return message;
    }
}

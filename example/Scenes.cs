// The host's part that Unity's editor would hold: the prefabs and the two scenes, TitleScreen and
// MatchUpGameScreen, built as GameObjects with the names, children, components and wired fields
// that the game's scripts look up. Scenes are not written as files; this code stands in for them.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Scene names passed to Engine.LoadScene; the title builder is registered under Title and the
    /// game builder under Game.
    /// </summary>
    public const string Title = "TitleScreen";
    public const string Game = "MatchUpGameScreen";

    /// <summary>Registers the prefabs and both scenes with the engine stand-in.</summary>
    public static void Register()
    {
        // The Card tag is what Host.Cards and show search for, and the EventTrigger is what tap
        // fires on.
        var card = new GameObject("CardsPrefab") { tag = "Card" };
        card.AddComponent<Image>();
        card.AddComponent<EventTrigger>();
        Engine.RegisterPrefab("Prefabs/CardsPrefab", card);

        var point = new GameObject("PointDisplayPrefab");
        point.AddComponent<Text>();
        point.AddComponent<PointMessageDisplay>();
        Engine.RegisterPrefab("Prefabs/PointDisplayPrefab", point);

        // Tagged so that show can list the title logo cards with their sprite and rotation.
        var logo = new GameObject("TitleLogoCard") { tag = "TitleLogoCard" };
        logo.AddComponent<Image>();
        logo.AddComponent<TitleCardManager>();
        Engine.RegisterPrefab("Prefabs/TitleLogoCard", logo);

        // The build methods are passed as delegates here rather than called.
        Engine.RegisterScene(Title, BuildTitle);
        Engine.RegisterScene(Game, BuildGame);
    }

    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        // SetParent with false keeps the local position, so a new child sits at its parent's
        // origin; without a parent the object is a scene root, whose name the host's PathOf leaves
        // out.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Components are added in the order given, which the title scene's GameManager relies on.
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent, typeof(Text)).GetComponent<Text>();
    }

    static Button Btn(string name, GameObject parent, Action onClick)
    {
        var go = Obj(name, parent, typeof(Image), typeof(Button));
        // The caption child is named Text so that the host's show reports it under the button's
        // own path.
        Label("Text", go);
        go.GetComponent<Button>().onClick.AddListener(() => onClick());
        return go.GetComponent<Button>();
    }

    static Toggle Tgl(string name, GameObject parent, Action onChange = null)
    {
        var go = Obj(name, parent, typeof(Toggle));
        Label("Label", go);
        // The listener ignores the new on/off value and just calls onChange.
        if (onChange != null) go.GetComponent<Toggle>().onValueChanged.AddListener(b => onChange());
        return go.GetComponent<Toggle>();
    }

    static Dropdown Dd(string name, GameObject parent, Type script = null)
    {
        var go = Obj(name, parent, typeof(Dropdown));
        Label("Label", go);
        var dd = go.GetComponent<Dropdown>();
        // The script's public field named dropDown receives this Dropdown; a script type without
        // such a field makes GetField return null and the SetValue call throw.
        if (script != null) script.GetField("dropDown").SetValue(go.AddComponent(script), dd);
        return dd;
    }

    static AudioClip Clip(string name)
    {
        // Clips are loaded by name from the Sounds resource folder, e.g. Sounds/startSE.
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    static void BuildTitle()
    {
        // Every title control hangs under Canvas, so the host names them without it, e.g.
        // DetailSetting/CloseButton.
        var canvas = Obj("Canvas", null);
        // Created first, so its Start loads the language before the dropdowns' Starts.
        var manager = Obj("GameManager", canvas, typeof(LocalizedLanguageManager), typeof(AudioSource), typeof(TitleSceneManager));
        var title = manager.GetComponent<TitleSceneManager>();
        title.startButtonClickSE = Clip("startSE");

        // Each setting's caption label comes before its dropdown, and the DD_ scripts get their
        // dropdown through Dd's reflection.
        title.cardNumberText = Label("CardNumberText", canvas);
        title.cardSetNumberDropDown = Dd("CardSetNumberDropdown", canvas, typeof(DD_CardSetNumber));
        title.cardKindText = Label("CardKindText", canvas);
        title.cardSetKindDropDown = Dd("CardSetKindDropdown", canvas, typeof(DD_CardKind));
        title.cardContentText = Label("CardContentText", canvas);
        title.cardContentsDropDown = Dd("CardContentsDropdown", canvas, typeof(DD_CardContent));
        title.aSetOfCardText = Label("ASetOfCardText", canvas);
        title.aSetOfCardDropdown = Dd("ASetOfCardDropdown", canvas, typeof(DD_ASetOfCard));
        title.gameDifficultyText = Label("GameDifficultyText", canvas);
        title.gameDifficultyDropdown = Dd("GameDifficultyDropdown", canvas, typeof(DD_GameDifficulty));
        title.soundEffectToggle = Tgl("SoundEffectToggle", canvas);
        title.bgmToggle = Tgl("BGMToggle", canvas);

        // Buttons call the TitleSceneManager methods directly, so the host's click reaches them
        // through onClick.
        Btn("StartButton", canvas, title.PushStartButton);
        Btn("DetailSettingButton", canvas, title.PushDetailSettingButton);
        Btn("HelpButton", canvas, title.PushHelpButton);
        Btn("CreditButton", canvas, title.PushCreditButton);

        title.creditView = View("CreditView", canvas);
        title.helpView = View("HelpView", canvas);

        // The detail panel and its children are built active and switched off at the end, so the
        // host cannot find them until the panel is opened.
        var detail = Obj("DetailSetting", canvas, typeof(Image));
        title.detailSetting = detail;
        Label("DetailSettingText", detail);
        Btn("CloseButton", detail, title.PushDetailSettingCloseButton);
        title.autoDisappearToggle = Tgl("AutoDisappearToggle", detail);
        title.autoFacedownToggle = Tgl("AutoFacedownToggle", detail);
        title.detailDisplayToggle = Tgl("DetailDisplayToggle", detail);
        title.displayAdditionalDataToggle = Tgl("DisplayAdditionalDataToggle", detail);
        title.WithImagesToggle = Tgl("WithImagesToggle", detail);
        title.ImageOnlyToggle = Tgl("ImageOnlyToggle", detail);
        title.UseAbbreviationNameToggle = Tgl("UseAbbreviationNameToggle", detail);
        title.backFaceClassifyToggle = Tgl("BackFaceClassifyToggle", detail);
        title.cardBackText = Label("CardBackText", detail);
        var backs = new Dropdown[4];
        // Four card back dropdowns, each given 21 options z01 to z21; the 00 format pads single
        // digits, so 5 becomes z05.
        for (int i = 0; i < 4; i++)
        {
            backs[i] = Dd("CardBackDropdown_0" + (i + 1), detail);
            for (int n = 1; n <= 21; n++) backs[i].options.Add(new Dropdown.OptionData("z" + n.ToString("00")));
            // Updates the shown caption after options were added directly.
            backs[i].RefreshShownValue();
        }
        title.cardSetBackDropDown_01 = backs[0];
        title.cardSetBackDropDown_02 = backs[1];
        title.cardSetBackDropDown_03 = backs[2];
        title.cardSetBackDropDown_04 = backs[3];
        title.completelyVisibleToggle = Tgl("CompletelyVisibleToggle", detail);
        title.debugToggle = Tgl("DebugToggle", detail);
        title.useUserSpecifiedFileToggle = Tgl("UseUserSpecifiedFileToggle", detail);
        detail.SetActive(false);
    }

    static GameObject View(string name, GameObject canvas)
    {
        // Credit and help views both use CreditViewManager, whose close button is wired here; each
        // view starts hidden.
        var view = Obj(name, canvas, typeof(Image), typeof(CreditViewManager));
        var manager = view.GetComponent<CreditViewManager>();
        manager.CloseButton = Btn("CloseButton", view, manager.PushCloseButton);
        view.SetActive(false);
        return view;
    }

    static void BuildGame()
    {
        // The MainCamera tag is what Camera.main finds, which the host's show prints.
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(ScreenScroll));
        camera.tag = "MainCamera";

        var sound = Obj("SoundManager", null, typeof(SoundManager), typeof(AudioSource)).GetComponent<SoundManager>();
        // Every public AudioClip field of SoundManager is filled from Sounds/ plus the field's
        // name, so a new clip field needs a resource of the same name.
        foreach (var f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, Clip(f.Name));

        // The card manager and the four animation components share one object, CanvasBack.
        var back = Obj("CanvasBack", null, typeof(CardManager), typeof(Animation_Faceup), typeof(Animation_Facedown), typeof(Animation_Disappear), typeof(Animation_DummyAppear));
        var cards = back.GetComponent<CardManager>();

        var ui = Obj("CanvasUI", null);
        var timer = Obj("TextGameTime", ui, typeof(TimerScript));
        // The timer's caption starts at 00:00 in a child named Text.
        Label("Text", timer).text = "00:00";
        var message = Label("MessageDisplay", ui);
        message.gameObject.SetActive(false);
        cards.detailDisplay = Obj("DetailDisplay", ui);
        cards.addInfoObject = Obj("AddInfoObject", ui, typeof(Image));
        cards.addInfoObject.GetComponent<Image>().enabled = false;

        var gm = Obj("GameManager", null, typeof(LocalizedLanguageManager), typeof(AudioSource), typeof(DialogManager), typeof(GameManager));
        // Looping makes this source count as music in the host's show.
        gm.GetComponent<AudioSource>().loop = true;
        var game = gm.GetComponent<GameManager>();
        var dialogs = gm.GetComponent<DialogManager>();

        // The managers are wired to each other in both directions by these field assignments.
        game.textGameTime = timer;
        game.textScore = Label("TextScore", ui).gameObject;
        game.textClickCount = Label("TextClickCount", ui).gameObject;
        game.MessageDisplay = message;
        game.fanfareSE = Clip("fanfareSE");
        game.ts = timer.GetComponent<TimerScript>();
        game.cardManager = cards;
        game.soundManager = sound;
        game.dialogManager = dialogs;
        timer.GetComponent<TimerScript>().gameManager = game;
        timer.GetComponent<TimerScript>().cardManager = cards;
        cards.gameManager = game;
        cards.soundManager = sound;
        dialogs.gameManager = game;
        dialogs.soundManager = sound;

        Btn("ButtonMenu", ui, dialogs.PushMenuButton);

        // MenuDialog and ScoreDialog are switched off after building; ResultDialog is not.
        var menu = Obj("MenuDialog", ui, typeof(Image));
        Btn("BackToGameButton", menu, dialogs.PushBackButton);
        Tgl("BGMToggle", menu, dialogs.ChangeBGMToggle);
        Tgl("SEToggle", menu, dialogs.ChangeSEToggle);
        EndButtons(menu, dialogs);
        menu.SetActive(false);
        dialogs.MenuDialog = menu;

        var result = Obj("ResultDialog", ui, typeof(Image));
        // Each background object carries its value in a child named Text, e.g.
        // ResultDialog/BG_Score/Text.
        foreach (var name in new[] { "BG_Result", "BG_Score", "BG_ScoreDisplay", "BG_Time", "BG_TimeDisplay", "BG_Times", "BG_TimesDisplay", "BG_TotalScore", "BG_TotalScoreDisplay" })
            Label("Text", Obj(name, result, typeof(Image)));
        foreach (var name in new[] { "Lbl_MaxCombo", "Lbl_MaxComDisplay", "Lbl_PlayTime", "Lbl_PlayTimeDisplay", "Lbl_FlippedTimes", "Lbl_FlippedTimesDisplay" })
            Label(name, result);
        Btn("HighscoreButton", result, dialogs.PushHiscoreButton);
        EndButtons(result, dialogs);
        dialogs.ResultDialog = result;

        var score = Obj("ScoreDialog", ui, typeof(Image));
        Label("Text", Obj("BG_Hiscore", score, typeof(Image)));
        foreach (var name in new[] { "PointText", "MaxComboText", "TimeText", "TimesText", "DateTextT" })
            Label(name, score);
        // Ten ranking rows: a rank label showing 1 to 10 and five background cells with Text
        // children, named like BG_Point_3.
        for (int i = 1; i <= 10; i++)
        {
            Label("rank_" + i + "_Text", score).text = i.ToString();
            foreach (var column in new[] { "BG_Point_", "BG_Comb_", "BG_Time_", "BG_Times_", "BG_Date_" })
                Label("Text", Obj(column + i, score, typeof(Image)));
        }
        EndButtons(score, dialogs);
        score.SetActive(false);
        dialogs.ScoreDialog = score;

        Obj("AdMob", null, typeof(AdMob));
    }

    static void EndButtons(GameObject dialog, DialogManager dialogs)
    {
        // The same three button names exist in each dialog, so the host tells them apart by path,
        // e.g. MenuDialog/QuitButton.
        Btn("NewGameButton", dialog, dialogs.PushNewGameButton);
        Btn("ReturnButton", dialog, dialogs.PushReturnButton);
        Btn("QuitButton", dialog, dialogs.PushQuitButton);
    }
}

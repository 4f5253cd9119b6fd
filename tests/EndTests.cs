/*
 * Plays games to the end and checks what follows: the result dialog counting the score up and
 * saving the record, the high-score table for the mode just played, and the in-game menu's sound
 * toggles, restart, return to title and quit. Each test sets options with command strings through
 * StartGame and Run, moves time on with Engine.Run or Engine.Frame, and reads the outcome from
 * displayed texts, the names in AudioSource.Played and files under dataDir.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests : GameTest
{
    [Fact]
    public void ClearShowsTheResultCountingUpAndSavesTheRecord()
    {
        StartGame("toggle SoundEffectToggle");
        // Only matching sets are tapped, so no flip is wasted; the guard of 30 ends the loop if
        // the game never stops, and the Clear! assertion then fails instead of the test hanging.
        for (int guard = 0; Game.isGamePlaying && guard < 30; guard++) Tap(MatchingSet());
        Assert.Equal("Clear!", TextOf("MessageDisplay"));
        Assert.Contains("Sounds/fanfareSE", AudioSource.Played);
        int score = Game.score;

        // After 2.2 seconds the dialog is open but the score is still counting up, so the shown
        // value must lie strictly between 0 and the final score.
        Engine.Run(2.2f);
        Assert.True(GameObject.Find("ResultDialog").activeSelf);
        Assert.Equal("Result", TextOf("ResultDialog/BG_Result/Text"));
        int shown = int.Parse(TextOf("ResultDialog/BG_ScoreDisplay/Text"));
        Assert.InRange(shown, 1, score - 1);
        Engine.Run(1.2f);
        // After a further 1.2 seconds and a click on the dialog, every figure is expected at its
        // final value.
        Run("click ResultDialog");

        var screen = Show();
        Assert.Contains("ResultDialog/BG_ScoreDisplay: " + score, screen);
        Assert.Matches("ResultDialog/BG_Time: Time (bonus|penalty)", screen);
        Assert.Matches("ResultDialog/BG_Times: Turn (bonus|penalty)", screen);
        int time = int.Parse(TextOf("ResultDialog/BG_TimeDisplay/Text"));
        int flips = int.Parse(TextOf("ResultDialog/BG_TimesDisplay/Text"));
        // The total is the sum of the three shown figures, e.g. a score of 1200 with a time figure
        // of 300 and a turn figure of 50 must show 1450.
        Assert.Equal(score + time + flips, int.Parse(TextOf("ResultDialog/BG_TotalScoreDisplay/Text")));
        Assert.Equal("12", TextOf("ResultDialog/Lbl_FlippedTimesDisplay"));
        // With every tapped set a match, the flip count and the longest combo are both expected to
        // be 12.
        Assert.Equal("12", TextOf("ResultDialog/Lbl_MaxComDisplay"));

        // The saved record is named for the mode and stores the total, not the base score, flagged
        // as a new record.
        var record = File.ReadAllText(Path.Combine(dataDir, "C_24_2_N.json"));
        Assert.Contains("\"point\":" + (score + time + flips), record);
        Assert.Contains("\"isNewRecord\":true", record);
    }

    [Fact]
    public void HighScoresListTheTopTenOfThisModeWithTheNewestHighlighted()
    {
        StartGame("select CardSetKindDropdown 3");
        PlayToTheEnd();
        Run("click ResultDialog", "click HighscoreButton");
        Assert.Equal("A_24_2_AU_N Hiscore", TextOf("ScoreDialog/BG_Hiscore/Text"));
        // The ten ranks must already be sorted from highest to lowest point.
        var points = Enumerable.Range(1, 10).Select(i => int.Parse(TextOf("ScoreDialog/BG_Point_" + i + "/Text"))).ToList();
        Assert.Equal(points.OrderByDescending(p => p), points);
        // A perfect game beats the default records, so the newest one is first and blinks.
        var colours = Enumerable.Range(0, 50).Select(_ => { Engine.Frame(); return Get<Text>("ScoreDialog/rank_1_Text").color; }).ToList();
        // Fifty frames are sampled so that both colours of the blink are seen at least once.
        Assert.Contains(Color.yellow, colours);
        Assert.Contains(Color.white, colours);
        Assert.All(Enumerable.Range(2, 9), i => Assert.Equal(Color.white, Get<Text>("ScoreDialog/rank_" + i + "_Text").color));
    }

    [Fact]
    public void MenuOpensTogglesSoundsAndGoesBackRestartsReturnsOrQuits()
    {
        // BGM is switched on at the title, so the GameManager's source should already be playing
        // when the game opens.
        StartGame("toggle BGMToggle");
        var bgm = Get<AudioSource>("GameManager");
        Assert.True(bgm.isPlaying);

        Run("click ButtonMenu");
        Assert.True(CurrentSetting.isMenuOpened);
        // The menu's toggles flip both settings at once: music stops, and the click sound proves
        // effects now play.
        Run("toggle MenuDialog/BGMToggle", "toggle MenuDialog/SEToggle");
        Assert.False(bgm.isPlaying);
        Assert.True(CurrentSetting.isPlaySoundEffect);
        Assert.Contains("Sounds/clickSE", AudioSource.Played);
        var card = Cards()[0];
        // While the menu is open, a tap on a card must leave it face down.
        Run("tap 0");
        Assert.Equal(CardStatus.facedown, card.Status);
        Run("click MenuDialog/BackToGameButton");
        Assert.Null(GameObject.Find("MenuDialog"));

        Tap(MatchingSet());
        Assert.True(Game.score > 0);
        // New Game resets the score to zero; the 3 seconds cover the start sequence before play
        // resumes with a fresh deal of 24 cards.
        Run("click ButtonMenu", "click MenuDialog/NewGameButton");
        Assert.Equal(0, Game.score);
        Engine.Run(3f);
        Assert.Equal(24, Cards().Count);
        Assert.True(Game.isGamePlaying);

        Run("click ButtonMenu", "click MenuDialog/ReturnButton", "wait 0.1");
        Assert.Equal(Scenes.Title, Engine.CurrentScene);
        // The title's BGM toggle shows the setting changed in the menu, not the one chosen before
        // the game.
        Assert.False(Get<Toggle>("BGMToggle").isOn);

        Run("click StartButton", "wait 4", "click ButtonMenu", "click MenuDialog/QuitButton");
        Assert.True(host.Quit);
        // Quit saves the PlayerPrefs, so the music setting switched off in the menu is found as 0
        // in the file.
        Assert.Contains("\"playBGM\":0", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json")));
    }
}

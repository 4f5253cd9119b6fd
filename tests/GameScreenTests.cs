/*
 * Checks the game screen from the start button to play: the start sound and the delayed scene
 * change, the Ready and Go! messages and the timer, combo scoring with its pop-up and voice, the
 * card faces for each kind and contents choice, and the flag kind's detail and
 * additional-information displays. Options are set with StartGame or Run commands, cards are
 * tapped as sets from MatchingSet or MissingSet, time moves on through Engine, and the results are
 * read through TextOf, Show and the card objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameScreenTests : GameTest
{
    [Fact]
    public void StartLoadsTheChosenCardsAfterTheStartSoundThenReadyGoAndTheTimer()
    {
        // host.Start is used instead of StartGame, because the test must see the title scene both
        // before and just after the start button.
        host.Start();
        Run("select CardSetNumberDropdown 1", "select CardSetKindDropdown 2", "toggle SoundEffectToggle", "click StartButton");
        // The start sound plays first while the title is still shown; the game scene only comes
        // one second later.
        Assert.Equal("Sounds/startSE", AudioSource.Played.Last());
        Assert.Equal(Scenes.Title, Engine.CurrentScene);
        Engine.Run(1f);
        Assert.Equal(Scenes.Game, Engine.CurrentScene);
        Assert.Equal("Ready", TextOf("MessageDisplay"));
        Assert.Equal(36, Cards().Count);
        Assert.All(Cards(), c => Assert.IsType<KanaInfo>(c));
        Assert.All(Cards(), c => Assert.NotNull(((KanaData)c.CardData).Hiragana));

        // Frames are stepped one by one, at most 200, until Go! appears, so the moment before play
        // starts can be checked.
        for (int i = 0; i < 200 && TextOf("MessageDisplay") != "Go!"; i++) Engine.Frame();
        Assert.Equal("Go!", TextOf("MessageDisplay"));
        Assert.False(Game.isGamePlaying);
        Engine.Run(2f);
        Assert.True(Game.isGamePlaying);
        Assert.Null(GameObject.Find("MessageDisplay"));
        Engine.Run(1.5f);
        // 1.5 seconds into play, the timer may read 00:01 or 00:02, depending on how the frames
        // fall.
        Assert.Matches("^00:0[1-2]$", TextOf("TextGameTime/Text"));
    }

    [Fact]
    public void CombosScoreMoreAndPraiseWithWordAndVoice()
    {
        StartGame("toggle SoundEffectToggle");
        Tap(MatchingSet());
        int first = Game.score;

        var set = MatchingSet();
        var all = Cards();
        // Each card of the second set is tapped through the tap command, using its index in the
        // current card list.
        foreach (var c in set) Run("tap " + all.IndexOf(c));
        string popUps = "";
        // The pop-up only exists for a while, so its texts are gathered over 100 frames rather
        // than read once.
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            popUps += string.Join("|", Engine.SceneObjects.Where(o => o.GetComponent<PointMessageDisplay>() != null).Select(o => o.GetComponent<Text>().text));
        }
        Assert.Equal(2, Game.cardManager.comboCount);
        Assert.True(Game.score - first > first, "the second match of a combo scores double");
        Assert.Contains("Good!", popUps);
        Assert.Contains("Sounds/goodSE", AudioSource.Played);

        // A miss resets the running combo to zero but leaves the best combo at 2.
        Tap(MissingSet());
        Assert.Equal(0, Game.cardManager.comboCount);
        Assert.Equal(2, Game.cardManager.maxComboCount);
    }

    [Theory]
    [InlineData(2, 1, typeof(KanaData), "Katakana")]
    [InlineData(3, 1, typeof(AlphabetData), "LowerCase")]
    [InlineData(5, 2, typeof(KanjiData), "Kanji")]
    [InlineData(4, 1, typeof(AtomicSymbolData), "English")]
    [InlineData(6, 2, typeof(JPNPrefectureData), "Hiragana")]
    [InlineData(1, 1, typeof(NationalFlagData), "EnglishAbbreviation")]
    public void CardFacesShowTheChosenContents(int kind, int contents, System.Type data, string field)
    {
        StartGame("select CardSetKindDropdown " + kind, "select CardContentsDropdown " + contents);
        var card = MatchingSet()[0];
        Tap(new[] { card });
        Engine.Run(0.5f);
        // The expected text is read by reflection from the named property of the card's data, and
        // it must appear on the single face-up line that Show prints.
        string expected = (string)data.GetProperty(field).GetValue(card.CardData);
        Assert.Contains(expected, Show().Split('\n').Single(l => l.Contains(" faceup ")));
        // For the kanji kind with contents index 2, every card dealt must also be of grade 2.
        if (kind == 5) Assert.All(Cards(), c => Assert.Equal(2, ((KanjiData)c.CardData).Grade));
    }

    [Fact]
    public void FlagsCarryTheirImagesAndAdditionalInformationOnAMatch()
    {
        StartGame("select CardSetKindDropdown 1", "click DetailSettingButton", "toggle DetailDisplayToggle", "toggle DisplayAdditionalDataToggle");
        var set = MatchingSet();
        // Turning over one card of the set fills the detail panel with the flag's name, its area
        // in ㎢ and its image path.
        Tap(set.Take(1));
        var screen = Show();
        var flag = (NationalFlagData)set[0].CardData;
        Assert.Contains("DetailDisplay/_countryname: " + flag.Japanese, screen);
        Assert.Contains("DetailDisplay/_landarea: " + flag.LandArea + "㎢", screen);
        Assert.Contains("image DetailDisplay/_flag: " + flag.FilePath, screen);
        Assert.Contains(flag.FilePath, screen.Split('\n').First(l => l.Contains(" faceup ")));

        // Finishing the match shows the additional information, and the matched card still exists
        // until the information panel is clicked away.
        Tap(set.Skip(1));
        Engine.Run(1f);
        Assert.Contains("AddInfoObject/addInfoText: " + flag.J_addInfo, Show());
        Assert.True(set[0] != null, "the matched cards wait for a click while the information shows");
        Run("click AddInfoObject", "wait 1");
        Assert.True(set[0] == null);
        Assert.DoesNotContain("addInfoText", Show());
    }

    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    public void AMatchVanishesWhenImagesOnlyStaysOnWithImagesOff(int kind)
    {
        // The kind is switched to the one under test only after the two image toggles are set;
        // after a match, every card of the set must compare equal to null.
        StartGame("select CardSetKindDropdown 1", "click DetailSettingButton", "toggle ImageOnlyToggle", "toggle WithImagesToggle",
            "select CardSetKindDropdown " + kind);
        var set = MatchingSet();
        Tap(set);
        Assert.All(set, c => Assert.True(c == null));
    }
}

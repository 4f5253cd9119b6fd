/*
 * Checks the difficulty and detail-setting modes by starting a game through the title screen with
 * dropdown and toggle commands, then tapping sets picked by the GameTest helpers and asserting on
 * card status, positions, score, mode key and sprites. Each test chooses a card kind, and usually
 * a difficulty index, before Start. The tests rely on GameTest to reset the shared engine world
 * and give each test its own data folder, where user files are written before the game starts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests : GameTest
{
    [Fact]
    public void DummyCardsAppearWhereASetVanished()
    {
        // With difficulty 1 the matched cards are kept as face-down dummies, so the count stays at
        // 24 while restCards drops by one set of two, from 24 to 22.
        StartGame("select CardSetKindDropdown 2", "select GameDifficultyDropdown 1");
        var set = MatchingSet();
        Tap(set);
        Assert.Equal(24, Cards().Count);
        Assert.All(set, c => { Assert.True(c.isDummy); Assert.Equal(CardStatus.facedown, c.Status); });
        Assert.Equal(22, Game.restCards);

        // A dummy never matches.
        Tap(new[] { set[0], MatchingSet()[0] });
        Assert.Equal(22, Game.restCards);
    }

    [Fact]
    public void CardsSwapPlacesAfterAMatch()
    {
        StartGame("select CardSetKindDropdown 3", "select GameDifficultyDropdown 2");
        var set = MatchingSet();
        // The matched set is destroyed in this mode, so only the other cards are tracked.
        var rest = Cards().Except(set).ToList();
        var before = rest.Select(c => c.transform.localPosition).ToList();
        Tap(set);
        Engine.Run(0.5f);
        var after = rest.Select(c => c.transform.localPosition).ToList();
        Assert.Equal(22, Cards().Count);
        // Exactly four of the 22 remaining cards move, yet the sorted positions are unchanged, so
        // the cards trade existing slots rather than moving to new ones.
        Assert.Equal(4, before.Zip(after, (a, b) => a.Equals(b)).Count(same => !same));
        Assert.Equal(before.OrderBy(p => p.x).ThenBy(p => p.y), after.OrderBy(p => p.x).ThenBy(p => p.y));
    }

    [Fact]
    public void DummiesAndSwappingTogether()
    {
        StartGame("select CardSetKindDropdown 4", "select GameDifficultyDropdown 3");
        // Dummies keep the matched cards in the list, so all 24 positions can still be compared by
        // index after the match.
        var before = Cards().Select(c => c.transform.localPosition).ToList();
        var set = MatchingSet();
        Tap(set);
        Engine.Run(0.5f);
        Assert.All(set, c => Assert.True(c.isDummy));
        Assert.Equal(4, before.Zip(Cards().Select(c => c.transform.localPosition), (a, b) => a.Equals(b)).Count(same => !same));
    }

    [Fact]
    public void ManualModeWaitsForAClick()
    {
        // With auto-disappear and auto-facedown both off, turned cards stay face up until the
        // player clicks the background.
        StartGame("select CardSetKindDropdown 2", "click DetailSettingButton", "toggle AutoDisappearToggle", "toggle AutoFacedownToggle");
        var set = MatchingSet();
        Tap(set);
        Engine.Run(1f);
        Assert.All(set, c => Assert.Equal(CardStatus.faceup, c.Status));
        Assert.True(CurrentSetting.isCardOpened);
        // The click on CanvasBack settles the open set: matched cards are destroyed, and Unity's
        // overloaded equality then reports them as null.
        Run("click CanvasBack", "wait 1");
        Assert.All(set, c => Assert.True(c == null));

        var miss = MissingSet();
        Tap(miss);
        Engine.Run(1f);
        Assert.All(miss, c => Assert.Equal(CardStatus.faceup, c.Status));
        Run("click CanvasBack", "wait 1");
        // The same click turns a missed set back face down.
        Assert.All(miss, c => Assert.Equal(CardStatus.facedown, c.Status));
    }

    [Fact]
    public void DebugModeShowsTheFacesOfCardsFaceDown()
    {
        StartGame("select CardSetKindDropdown 3", "click DetailSettingButton", "toggle DebugToggle");
        // In debug mode each face-down card line carries its face after the status: index,
        // facedown, one token, then an uppercase letter.
        var lines = Show().Split('\n').Where(l => l.StartsWith("card ")).ToList();
        Assert.All(lines, l => Assert.Matches("^card \\d+ facedown \\S+ [A-Z]", l));
    }

    [Fact]
    public void CompletelyVisibleCardsScoreAHundredthAndShowFaces()
    {
        StartGame("select CardSetKindDropdown 3", "click DetailSettingButton", "toggle CompletelyVisibleToggle");
        Assert.All(Show().Split('\n').Where(l => l.StartsWith("card ")), l => Assert.Matches(" [A-Z] at ", l));
        Tap(MatchingSet());
        // One matching pair scores only 1 to 50 here, and the mode key gains the _V suffix.
        Assert.InRange(Game.score, 1, 50);
        Assert.EndsWith("_V", CurrentSetting.currentGameMode);
    }

    [Fact]
    public void CardBacksFollowThePositionInTheSet()
    {
        // Set index 1 puts three cards in a set, so three back dropdowns are used; dropdown values
        // 4, 7 and 9 give the sprites z05, z08 and z10, the value plus one.
        StartGame("select CardSetKindDropdown 2", "select ASetOfCardDropdown 1", "click DetailSettingButton", "toggle BackFaceClassifyToggle",
            "select CardBackDropdown_01 4", "select CardBackDropdown_02 7", "select CardBackDropdown_03 9");
        foreach (var group in Cards().GroupBy(c => c.CardData.JudgeValue))
        {
            // Names are sorted, so the order of cards within a group does not matter.
            var backs = group.Select(c => c.GetComponent<Image>().sprite.name).OrderBy(n => n);
            Assert.Equal(new[] { "Images/card_back/z05", "Images/card_back/z08", "Images/card_back/z10" }, backs);
        }
    }

    [Fact]
    public void UserCardBackIsLoadedFromTheDataFolder()
    {
        // A PNG header of 120 x 180 pixels is all the card back needs to be read.
        var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 120, 0, 0, 0, 180 };
        // The card back is read from usf01.png only when user files are switched on; a texture of
        // 120 by 180 shows the file was used instead of a built-in back.
        File.WriteAllBytes(Path.Combine(dataDir, "usf01.png"), png);
        StartGame("click DetailSettingButton", "toggle UseUserSpecifiedFileToggle");
        var texture = Cards()[0].GetComponent<Image>().sprite.texture;
        Assert.Equal(120, texture.width);
        Assert.Equal(180, texture.height);
    }
}

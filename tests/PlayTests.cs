/*
 * Plays every card kind from 0 to 6 with each set-size index from 0 to 2 through a whole game: one
 * miss, one match, then every remaining set, checking score, click count, sound and the result
 * dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Theory]
    [InlineData(0, 0)] [InlineData(0, 1)] [InlineData(0, 2)]
    [InlineData(1, 0)] [InlineData(1, 1)] [InlineData(1, 2)]
    [InlineData(2, 0)] [InlineData(2, 1)] [InlineData(2, 2)]
    [InlineData(3, 0)] [InlineData(3, 1)] [InlineData(3, 2)]
    [InlineData(4, 0)] [InlineData(4, 1)] [InlineData(4, 2)]
    [InlineData(5, 0)] [InlineData(5, 1)] [InlineData(5, 2)]
    [InlineData(6, 0)] [InlineData(6, 1)] [InlineData(6, 2)]
    public void EveryKindPlaysToTheEndWithEachSetSize(int kind, int setOfCards)
    {
        // Sound effects are off by default, so the toggle turns them on for the bingo check.
        StartGame("select CardSetKindDropdown " + kind, "select ASetOfCardDropdown " + setOfCards, "toggle SoundEffectToggle");
        Assert.Equal(24, Cards().Count);

        var miss = MissingSet();
        Tap(miss);
        Assert.All(miss, c => Assert.Equal(CardStatus.facedown, c.Status));
        Assert.Equal(0, Game.score);
        // A missed set adds one to clickCount whatever its size, and it scores nothing.
        Assert.Equal(1, Game.clickCount);

        var set = MatchingSet();
        Tap(set);
        Assert.All(set, c => Assert.True(c == null));
        Assert.True(Game.score > 0);
        // AudioSource.Played records the name of each clip played.
        Assert.Contains("Sounds/bingoSE", AudioSource.Played);

        PlayToTheEnd();
        Assert.False(Game.isGamePlaying);
        Assert.Empty(Cards());
        Assert.True(GameObject.Find("ResultDialog").activeSelf);
    }
}

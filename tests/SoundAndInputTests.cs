/*
 * Checks the game timer, sound effects and user sound files, camera dragging and the banner ad,
 * each in a game started through the title screen.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class SoundAndInputTests : GameTest
{
    [Fact]
    public void TimerShowsMinutesAndSecondsAndStopsWhileTheMenuIsOpen()
    {
        StartGame();
        // After 61.5 seconds the timer reads 01:01 as minutes and seconds; five more seconds with
        // the menu open leave it unchanged.
        Engine.Run(61.5f);
        Assert.Equal("01:01", TextOf("TextGameTime/Text"));
        Run("click ButtonMenu", "wait 5");
        Assert.Equal("01:01", TextOf("TextGameTime/Text"));
    }

    [Fact]
    public void SoundEffectsFollowTheSettingAndUserSoundsReplaceTheDefaults()
    {
        StartGame();
        int before = AudioSource.Played.Count;
        Tap(MatchingSet());
        // Sound effects are off by default, so a match adds nothing to Played.
        Assert.Equal(before, AudioSource.Played.Count);

        // A 44-byte bingo.wav in the data folder replaces the default match sound once user files
        // are on, while the flip keeps Sounds/flipSE.
        File.WriteAllBytes(Path.Combine(dataDir, "bingo.wav"), new byte[44]);
        Engine.LoadScene(Scenes.Title);
        Engine.Run(0.1f);
        // The title scene is already loaded here, so this skips host.Start and only applies the
        // commands and starts.
        StartGameAgain("toggle SoundEffectToggle", "click DetailSettingButton", "toggle UseUserSpecifiedFileToggle");
        Assert.False(Get<AudioSource>("GameManager").isPlaying);
        Tap(MatchingSet());
        Assert.Contains("bingo.wav", AudioSource.Played.Skip(before));
        Assert.Contains("Sounds/flipSE", AudioSource.Played.Skip(before));
    }

    void StartGameAgain(params string[] commands)
    {
        Run(commands);
        Run("click StartButton", "wait 4");
        Assert.True(Game.isGamePlaying);
    }

    [Fact]
    public void DragPansTheCameraWithinItsBounds()
    {
        StartGame();
        Run("drag -30 40");
        var position = Camera.main.transform.position;
        // A drag of -30, 40 leaves the camera at 2, -3 and the opposite drag at -2, 4; neither
        // result scales with the drag, and y stops at different limits in each direction, so the
        // position is clamped.
        Assert.Equal(2f, position.x);
        Assert.Equal(-3f, position.y);
        Run("drag 30 -40");
        position = Camera.main.transform.position;
        Assert.Equal(-2f, position.x);
        Assert.Equal(4f, position.y);
    }

    [Fact]
    public void BannerAdIsRequested()
    {
        StartGame();
        var banner = BannerView.Created.Last();
        Assert.True(banner.IsLoaded);
        Assert.Equal(AdPosition.Bottom, banner.Position);
        // Show lists the banner with its unit id, size, position and loaded state.
        Assert.Contains("banner YOUR_ADMOB_BANNER_UNIT_ID 320x50 Bottom loaded", Show());
    }
}

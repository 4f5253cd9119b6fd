/*
 * Tests the title screen: loading saved settings into the controls, which controls are enabled for
 * a kind, saving on Start, the detail, help and credit panels, and a user language file. Each test
 * starts the host; Show lists controls as text lines that the assertions search. Saved files are
 * read from the test's own data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleOpensWithTheSavedSettingsAndAnimatedLogoCards()
    {
        // Dropdowns list their saved index with its label, and playBGM saved as -1 shows the music
        // toggle ticked.
        Saved(("cardSetNumber", 2), ("cardSetKind", 2), ("cardSetContents_kana", 1), ("asetofcard", 1), ("gamedifficulty", 3), ("playBGM", -1));
        host.Start();

        var screen = Show();
        Assert.Contains("CardKindText: Card type", screen);
        Assert.Contains("dropdown CardSetNumberDropdown = 2 48", screen);
        Assert.Contains("dropdown CardSetKindDropdown = 2 Kana", screen);
        Assert.Contains("dropdown CardContentsDropdown = 1 Katakana {Hiragana | Katakana}", screen);
        Assert.Contains("dropdown ASetOfCardDropdown = 1 Threes", screen);
        Assert.Contains("dropdown GameDifficultyDropdown = 3 Dummy cards & swapping", screen);
        Assert.Contains("toggle BGMToggle [x] Music", screen);
        Assert.Contains("StartButton: Start", screen);

        var logos = GameObject.FindGameObjectsWithTag("TitleLogoCard");
        Assert.Equal(7, logos.Length);
        float before = logos[0].transform.eulerAngles.y;
        Engine.Run(0.5f);
        // Seven logo cards are tagged, and the first one's rotation about y changes within half a
        // second.
        Assert.NotEqual(before, logos[0].transform.eulerAngles.y);
    }

    [Fact]
    public void SettingsAreSavedAndOnlyWhatAppliesIsEnabled()
    {
        host.Start();
        // The contents dropdown is disabled for the default kind and becomes enabled once kind 1
        // is chosen.
        Assert.False(Get<Dropdown>("CardContentsDropdown").interactable);

        Run("select CardSetNumberDropdown 1", "select CardSetKindDropdown 1", "select ASetOfCardDropdown 2", "select CardContentsDropdown 3",
            "select GameDifficultyDropdown 1", "toggle SoundEffectToggle");
        Run("click DetailSettingButton", "toggle DisplayAdditionalDataToggle", "toggle BackFaceClassifyToggle");
        Assert.True(Get<Dropdown>("CardContentsDropdown").interactable);
        Assert.True(Get<Toggle>("WithImagesToggle").interactable);
        // Additional information takes over from auto-disappear.
        Assert.False(Get<Toggle>("AutoDisappearToggle").isOn);
        Assert.False(Get<Toggle>("AutoDisappearToggle").interactable);
        // Four cards to a set: four card backs, no two alike.
        var backs = Enumerable.Range(1, 4).Select(i => Get<Dropdown>("CardBackDropdown_0" + i).value).ToList();
        Assert.Equal(4, backs.Distinct().Count());
        // After Start the first back keeps 0 and the second is moved off it, so the first already
        // held 0.
        Run("select CardBackDropdown_02 0");

        // Start settles what is still open: a card back chosen twice moves to a free one.
        Run("click StartButton");
        Assert.Equal(0, Get<Dropdown>("CardBackDropdown_01").value);
        Assert.NotEqual(0, Get<Dropdown>("CardBackDropdown_02").value);
        Engine.Run(1f);
        // PlayerPrefs.Save writes PlayerPrefs.json in the data folder, with toggles stored as -1
        // when on.
        var saved = JsonFile("PlayerPrefs.json");
        Assert.Contains("\"cardSetNumber\":1", saved);
        Assert.Contains("\"cardSetKind\":1", saved);
        // Kind 1 with four cards to a set reads its contents from the _4 key, just as the rules
        // tests use _2 and _3.
        Assert.Contains("\"cardSetContents_nationalflag_4\":3", saved);
        Assert.Contains("\"asetofcard\":2", saved);
        Assert.Contains("\"gamedifficulty\":1", saved);
        Assert.Contains("\"playSoundEffect\":-1", saved);
        Assert.Contains("\"additionaldata\":-1", saved);
        Assert.Contains("\"backFaceClassify\":-1", saved);
        // The key carries 36 from count index 1 and 4 from set index 2.
        Assert.Equal("N_36_4_RR_D_C", CurrentSetting.currentGameMode);

        // A kind with plain text cards has no images or additional information.
        Engine.LoadScene(Scenes.Title);
        Engine.Run(0.1f);
        Run("select CardSetKindDropdown 3", "click DetailSettingButton");
        Assert.False(Get<Toggle>("DisplayAdditionalDataToggle").interactable);
        Assert.False(Get<Toggle>("WithImagesToggle").interactable);
        Assert.True(Get<Toggle>("AutoDisappearToggle").interactable);
    }

    [Fact]
    public void DetailSettingsHelpAndCreditOpenAndClose()
    {
        host.Start();
        foreach (var (button, panel, close) in new[] { ("DetailSettingButton", "DetailSetting", "DetailSetting/CloseButton"),
            ("HelpButton", "HelpView", "HelpView/CloseButton"), ("CreditButton", "CreditView", "CreditView/CloseButton") })
        {
            Run("click " + button, "wait 0.5");
            Assert.Contains(panel + "/CloseButton: Close", Show());
            Run("click " + close);
            // After Close, the panel's close button no longer appears in the listing.
            Assert.DoesNotContain(panel + "/CloseButton", Show());
        }
    }

    [Fact]
    public void UserLanguageFileIsUsedWhenUserFilesAreOn()
    {
        // The language file holds key=value lines, with # lines ignored; it is used only after
        // user files are turned on and the title is reloaded, so the first Start label stays the
        // default.
        File.WriteAllText(Path.Combine(dataDir, "usr.llf"), "# mine\nstart=Los\ncardkind=Kartenart\ncountries=Flaggen\nmenu=Menü\n");
        host.Start();
        Assert.Equal("Start", TextOf("StartButton/Text"));

        Run("click DetailSettingButton", "toggle UseUserSpecifiedFileToggle", "click DetailSetting/CloseButton");
        Engine.LoadScene(Scenes.Title);
        Engine.Run(0.1f);
        Assert.Contains("StartButton: Los", Show());
        Assert.Contains("CardKindText: Kartenart", Show());
        // The countries entry renames the kind dropdown's option 1.
        Assert.Equal("Flaggen", Get<Dropdown>("CardSetKindDropdown").options[1].text);

        Run("click StartButton", "wait 1");
        // The language file also applies in the game scene's menu button.
        Assert.Equal("Menü", TextOf("ButtonMenu/Text"));
    }

    string JsonFile(string name) { return File.ReadAllText(Path.Combine(dataDir, name)); }
}

/*
 * Tests the rules apart from the title screen: how saved prefs become the card count and mode key,
 * the points for a matched set, dealing, the record table and layouts. Several tests load only the
 * game scene and call methods on the CardManager's cardSet found under CanvasBack. Static
 * CurrentSetting fields outlive a test, so tests that change them set them first or reset them
 * afterwards.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Theory]
    [InlineData(1, 2, 0, 1, "K_36_2_KK_N")]
    [InlineData(0, 1, 0, 6, "N_24_2_JR_N")]
    [InlineData(0, 1, 0, 7, "N_24_2_EH_N")]
    [InlineData(2, 5, 2, 3, "J_48_4_DR")]
    [InlineData(0, 1, 1, 4, "N_24_3_JEH_N")]
    [InlineData(0, 2, 1, 1, "K_24_3_KK_N_C_V")]
    public void SavedSettingsGiveTheCardCountContentsAndModeKey(int number, int kind, int set, int contents, string key)
    {
        // Values are dropdown indexes, and toggles are stored as -1 when on. All three contents
        // keys get the same value, so whichever key the kind reads is set. Difficulty, back
        // classification and marumie are derived from the expected key, so each row switches on
        // only the flags its key names.
        Saved(("cardSetNumber", number), ("cardSetKind", kind), ("asetofcard", set), ("cardSetContents_kana", contents),
            ("cardSetContents_nationalflag_2", contents), ("cardSetContents_nationalflag_3", contents), ("gamedifficulty", key.EndsWith("_DR") ? 3 : 0),
            ("backFaceClassify", key.Contains("_C") ? -1 : 0), ("marumie", key.EndsWith("_V") ? -1 : 0));
        // as an earlier game left them
        CurrentSetting.aSetOfCard = ASetOfCard.TwoCards;
        CurrentSetting.isBackFaceClassify = CurrentSetting.isCompletelyVisible = false;
        // Initialize must overwrite the leftover static values from the saved prefs.
        CurrentSetting.Initialize();
        // The count is 24 plus 12 per index: 0 gives 24, 1 gives 36, 2 gives 48, matching the
        // second part of each key.
        Assert.Equal(24 + 12 * number, CurrentSetting.cardSetNumber);
        Assert.Equal(key, CurrentSetting.currentGameMode);
    }

    /// <summary>
    /// A bare kana card whose data carries only TurnedTimes, the one input these point checks vary.
    /// </summary>
    static ACardInfo Card(int turnedTimes)
    {
        var info = new GameObject("card").AddComponent<KanaInfo>();
        info.CardData = new KanaData { TurnedTimes = turnedTimes };
        return info;
    }

    [Fact]
    public void PointsDependOnHowOftenTheCardsWereTurned()
    {
        Scenes.Register();
        Engine.LoadScene(Scenes.Game);
        Engine.Frame();
        var set = Get<CardManager>("CanvasBack").cardSet;
        // Two cards each turned once score 120; points fall as cards are turned more often: 1 and
        // 3 give 40, 2 and 2 give 20, 2 and 3 give 10.
        Assert.Equal(120, set.CalculatePoints(Card(1), Card(1)));
        Assert.Equal(40, set.CalculatePoints(Card(1), Card(3)));
        Assert.Equal(20, set.CalculatePoints(Card(2), Card(2)));
        Assert.Equal(10, set.CalculatePoints(Card(2), Card(3)));

        // Three cards turned once score 360, three times the best pair.
        Assert.Equal(360, set.CalculatePoints(Card(1), Card(1), Card(1)));
        Assert.Equal(160, set.CalculatePoints(Card(1), Card(3), Card(1)));
        Assert.Equal(60, set.CalculatePoints(Card(3), Card(3), Card(1)));
        Assert.Equal(60, set.CalculatePoints(Card(2), Card(2), Card(2)));
        Assert.Equal(40, set.CalculatePoints(Card(2), Card(3), Card(2)));
        Assert.Equal(30, set.CalculatePoints(Card(3), Card(3), Card(2)));

        // Four cards turned once score 600.
        Assert.Equal(600, set.CalculatePoints(Card(1), Card(1), Card(1), Card(1)));
        Assert.Equal(380, set.CalculatePoints(Card(1), Card(1), Card(3), Card(1)));
        Assert.Equal(180, set.CalculatePoints(Card(3), Card(1), Card(3), Card(1)));
        Assert.Equal(80, set.CalculatePoints(Card(3), Card(3), Card(3), Card(1)));
        Assert.Equal(80, set.CalculatePoints(Card(2), Card(2), Card(2), Card(2)));
        Assert.Equal(70, set.CalculatePoints(Card(2), Card(3), Card(2), Card(2)));
        Assert.Equal(60, set.CalculatePoints(Card(3), Card(2), Card(3), Card(2)));
        Assert.Equal(50, set.CalculatePoints(Card(3), Card(3), Card(3), Card(2)));

        // Completely visible mode cuts the best pair from 120 to 1; the static flag is cleared
        // afterwards so later tests see the default.
        CurrentSetting.isCompletelyVisible = true;
        Assert.Equal(1, set.CalculatePoints(Card(1), Card(1)));
        CurrentSetting.isCompletelyVisible = false;
    }

    [Fact]
    public async Task EveryRowOfTheDataCanBeDealt()
    {
        Saved(("cardSetKind", 3));
        Scenes.Register();
        Engine.LoadScene(Scenes.Game);
        Engine.Frame();
        var set = Get<CardManager>("CanvasBack").cardSet;
        // The deal runs on a worker thread with a 5-second limit, so a draw that never ends fails
        // the test instead of hanging it.
        var dealt = Task.Run(() => set.GenerateCardSetNumber(26, 26));
        Assert.Same(dealt, await Task.WhenAny(dealt, Task.Delay(5000)));
        // Dealing 26 of 26 rows must return each row 0 to 25 exactly once.
        Assert.Equal(Enumerable.Range(0, 26), (await dealt).OrderBy(n => n));
    }

    [Fact]
    public void RecordsKeepTheTenBestOfAModeBestFirst()
    {
        // The mode key names the records file; with no file yet, initialize gives ten entries from
        // 100 down to 10.
        CurrentSetting.currentGameMode = "A_24_2_AU_N";
        var records = RecordManager.recordManagerInstance;
        records.initialize();
        Assert.Equal(new[] { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10 }, records.dataRecordSet.dataRecord.Select(r => r.point));

        // 75 enters between 80 and 70 and pushes 10 out; 5 is below the lowest entry and is not
        // kept.
        records.InsertNewRecord(new RecordManager.DataRecord(75, 3, 60, 15, "26/12/18 10:00:00", true));
        records.InsertNewRecord(new RecordManager.DataRecord(5, 1, 90, 30, "26/12/18 11:00:00", true));
        records.initialize();
        Assert.Equal(new[] { 100, 90, 80, 75, 70, 60, 50, 40, 30, 20 }, records.dataRecordSet.dataRecord.Select(r => r.point));
        // After reloading from the file, no entry is marked as new.
        Assert.All(records.dataRecordSet.dataRecord, r => Assert.False(r.isNewRecord));
        Assert.True(File.Exists(Path.Combine(dataDir, "A_24_2_AU_N.json")));
    }

    /// <summary>
    /// 7 kinds times 3 counts times 3 set sizes give 63 cases.
    /// </summary>
    public static TheoryData<int, int, int> Layouts()
    {
        var data = new TheoryData<int, int, int>();
        for (int kind = 0; kind < 7; kind++)
            for (int number = 0; number < 3; number++)
                for (int set = 0; set < 3; set++) data.Add(kind, number, set);
        return data;
    }

    [Theory]
    [MemberData(nameof(Layouts))]
    public void EveryKindLaysOutEachCountInFullSets(int kind, int number, int set)
    {
        Saved(("cardSetKind", kind), ("cardSetNumber", number), ("asetofcard", set));
        Scenes.Register();
        Engine.LoadScene(Scenes.Game);
        Engine.Frame();
        var cards = Cards();
        Assert.Equal(24 + 12 * number, cards.Count);
        Assert.All(cards, c => Assert.NotNull(c.CardData));
        // Each face appears a multiple of the set size, index plus two, times; for example count 1
        // and set 1 give 36 cards in groups of three.
        Assert.All(cards.GroupBy(c => c.CardData.JudgeValue), g => Assert.Equal(0, g.Count() % (set + 2)));
    }
}

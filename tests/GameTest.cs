using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host example does: a fresh data folder, the two scenes, typed commands.
/// The engine stand-in is one static world, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "memorycards-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter output = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = dataDir;
        host = new Host(output);
    }

    public virtual void Dispose()
    {
        var errors = Engine.Errors.ToList();
        Engine.Reset();
        Directory.Delete(dataDir, true);
        Assert.Empty(errors);
    }

    /// <summary>Saved settings, as an earlier session would have left them.</summary>
    protected void Saved(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    protected void Run(params string[] commands)
    {
        foreach (var c in commands) host.Execute(c);
    }

    protected string Show()
    {
        output.GetStringBuilder().Clear();
        host.Execute("show");
        return output.ToString();
    }

    /// <summary>A component of an active object, by name or path (as the host finds it).</summary>
    protected static T Get<T>(string name)
    {
        var parts = name.Split(new[] { '/' }, 2);
        var go = GameObject.Find(parts[0]);
        if (parts.Length > 1) go = go.transform.Find(parts[1]).gameObject;
        return go.GetComponent<T>();
    }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static GameManager Game { get { return Get<GameManager>("GameManager"); } }

    /// <summary>Opens the title screen, applies the settings there, starts and waits for "Go!".</summary>
    protected void StartGame(params string[] titleCommands)
    {
        host.Start();
        Run(titleCommands);
        Run("click StartButton");
        Engine.Run(1f);
        Assert.Equal(Scenes.Game, Engine.CurrentScene);
        for (int i = 0; i < 400 && !Game.isGamePlaying; i++) Engine.Frame();
        Assert.True(Game.isGamePlaying);
    }

    protected static List<ACardInfo> Cards()
    {
        return Host.Cards().Select(c => c.GetComponent<ACardInfo>()).ToList();
    }

    protected static int SetSize { get { return (int)CurrentSetting.aSetOfCard + 2; } }

    /// <summary>Taps the given cards, then runs frames until they have settled.</summary>
    protected void Tap(IEnumerable<ACardInfo> cards)
    {
        var list = cards.ToList();
        var all = Cards();
        foreach (var c in list) Run("tap " + all.IndexOf(c));
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            if (list.All(c => c == null || (c.Status == CardStatus.facedown && !Game.cardManager.isDummyAnim && !Game.cardManager.isReposiPhase))) break;
        }
    }

    /// <summary>One full set whose cards match, from the cards still face down.</summary>
    protected static List<ACardInfo> MatchingSet()
    {
        return Cards().Where(c => c.Status == CardStatus.facedown && !c.isDummy)
            .GroupBy(c => c.CardData.JudgeValue).First(g => g.Count() >= SetSize).Take(SetSize).ToList();
    }

    /// <summary>A full set whose cards do not all match.</summary>
    protected static List<ACardInfo> MissingSet()
    {
        var cards = Cards().Where(c => c.Status == CardStatus.facedown && !c.isDummy).ToList();
        var first = cards[0];
        return new[] { first }.Concat(cards.Where(c => c.CardData.JudgeValue != first.CardData.JudgeValue).Take(SetSize - 1)).ToList();
    }

    /// <summary>Matches every set, then waits for the result dialog.</summary>
    protected void PlayToTheEnd()
    {
        for (int guard = 0; Game.isGamePlaying && guard < 30; guard++) Tap(MatchingSet());
        Engine.Run(3f);
    }
}

/*
 * Holds one card's identifiers, image path, texts and counters as settable properties;
 * Animation_DummyAppear overwrites FilePath when a card becomes a dummy.
 */
using UnityEngine;

public class ACardData : ICardData
{
    public int CardId { get; set; }
    public int InfoId { get; set; }
    public int Kind { get; set; }
    public int Group { get; set; }
    public int JudgeValue { get; set; }   
    public string FilePath { get; set; }
    public string DetailText { get; set; }
    public string SummaryText { get; set; }
    public string AddInfoText { get; set; }
    public int TurnedTimes { get; set; }
}

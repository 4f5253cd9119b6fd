/*
 * Holds one kanji entry's character, hiragana reading, stroke count, English text and grade on top
 * of ACardData.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class KanjiData : ACardData{
    public string Kanji { get; set; }
	public string Hiragana { get; set; }
	public int StrokeCount { get; set; }
	public string English { get; set; }
	public int Grade { get; set; }
}

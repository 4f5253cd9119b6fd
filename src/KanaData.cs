/*
 * Holds one kana row's hiragana, katakana, romaji and pronunciation text on top of ACardData.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class KanaData : ACardData {
    public string Hiragana { get; set; }
	public string Katakana { get; set; }
	public string Romaji { get; set; }
	public string Pronunciation { get; set;	}
}

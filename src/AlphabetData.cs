/*
 * Card data holding a letter's upper case, lower case, hiragana and pronunciation.
 */
using UnityEngine;

public class AlphabetData : ACardData {

    public AlphabetData () {}
    
    public string UpperCase { get; set; }
    public string LowerCase { get; set; }
    public string Hiragana { get; set; }
    public string Pronunciation { get; set; }
}

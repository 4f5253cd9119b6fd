/*
 * Builds a flag card's three rich-text strings from its country fields. SetBasicTextData fills
 * templates that hold [[...]] placeholders, swaps in the name, region, capital and extra info of
 * the language the card contents select, then replaces the font-size placeholders: the summary's
 * by the number of cards and the detail's by the length of the chosen name. The detail string
 * starts as the summary template followed by kanji, land area, population and survey year, so it
 * repeats the summary's lines. SetInformationText does the name, region and capital replacements
 * for both strings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#region カードデータ
/// <summary>
/// The texts built here go to SummaryText, DetailText and AddInfoText, which come from the base
/// class.
/// </summary>
public class NationalFlagData : ACardData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NationalFlagData() { }

    /// <summary>
    /// Per-country strings: names in four scripts, abbreviations, regions, capitals, statistics and
    /// extra info, all plain public properties.
    /// </summary>
    public string Japanese { get; set; }
    public string English { get; set; }
    public string Hiragana { get; set; }
    public string Romaji { get; set; }
    public string JapaneseAbbreviation { get; set; }
    public string EnglishAbbreviation { get; set; }
    public string HiraganaAbbreviation { get; set; }
    public string RomajiAbbreviation { get; set; }
    public string Kanji { get; set; }
    public string JapaneseRegion { get; set; }
    public string EnglishRegion { get; set; }
    public string HiraganaRegion { get; set; }
    public string RomajiRegion { get; set; }
    public string JapaneseCapital { get; set; }
    public string EnglishCapital { get; set; }
    public string HiraganaCapital { get; set; }
    public string RomajiCapital { get; set; }
    public string Cordinates { get; set; }
    public string LandArea { get; set; }
    public string Population { get; set; }
    public string SurveyYear { get; set; }
    public string J_addInfo { get; set; }
    public string E_addInfo { get; set; }
    public string H_addInfo { get; set; }


    /// <summary>
    /// Not read by SetBasicTextData, which uses its own parameter of the same name.
    /// </summary>
    public CardContents cardContents { get; set; }

    /// <summary>
    /// 国旗クイズのテキスト処理
    /// </summary>
    /// <param name="maxCardNumber"></param>
    /// <param name="cardContents"></param>
    public void SetBasicTextData(int maxCardNumber, CardContents cardContents)
    {
        bool isUseAbbreviationName = CurrentSetting.isUseAbbreviationName;
        // Template with placeholders: the name at the main size, then the region in parentheses
        // and, after a blank line, the capital at the mini size.
        SummaryText = "<size=[[mainFontSize]]>[[Name]]</size>\n" +
                        "<Size=[[miniFontSize]]>([[Region]])" +
                        "\n\n" + "[[Capital]]</size>";
        // Kanji, area with ㎢ appended, population and the survey year in parentheses are added
        // directly, not through placeholders.
        DetailText = "\n\n" +
                    "<Size=[[miniFontSize]]>" + Kanji + 
                    "\n" + LandArea + "㎢" +
                    "\n" + Population +
                    "\n(" + SurveyYear + ")</size>";
        AddInfoText = "<size=[[mainFontSize]]>[[AddInfo]]</size>";
        // Length of the name put into the detail; it stays 0 if cardContents matches none of the
        // four cases.
        int caseStrLength = 0;
        switch (cardContents)
        {
            // Japanese fields; the detail takes the abbreviation or the full name as the setting
            // says.
            case CardContents.JJ:
            {
                if(isUseAbbreviationName)
                {
                        caseStrLength = JapaneseAbbreviation.Length;
                        // Concatenated while SummaryText still holds its raw placeholders, so the
                        // detail gets its own name choice and, later, its own font sizes.
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            JapaneseAbbreviation,
                                            JapaneseRegion,
                                            JapaneseCapital);
                }
                else
                {
                        caseStrLength = Japanese.Length;
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            Japanese,
                                            JapaneseRegion,
                                            JapaneseCapital);
                }
                    
                // The summary takes the abbreviation field whether the setting is on or off; only
                // the detail follows it.
                SummaryText = SetInformationText(   
                                            SummaryText,
                                            JapaneseAbbreviation,
                                            JapaneseRegion,
                                            JapaneseCapital);
                AddInfoText = AddInfoText.Replace(
                                            "[[AddInfo]]",
                                            J_addInfo);
                break;
            }
            // Same steps as JJ with the English fields.
            case CardContents.EE:
            {

                    if (isUseAbbreviationName)
                    {
                        caseStrLength = EnglishAbbreviation.Length;
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            EnglishAbbreviation,
                                            EnglishRegion,
                                            EnglishCapital);
                    }
                    else
                    {
                        caseStrLength = English.Length;
                        DetailText = SetInformationText(
                                        SummaryText + DetailText,
                                        English,
                                        EnglishRegion,
                                        EnglishCapital);
                    }
                SummaryText = SetInformationText(
                                            SummaryText,
                                            EnglishAbbreviation,
                                            EnglishRegion,
                                            EnglishCapital);
                AddInfoText = AddInfoText.Replace(
                                            "[[AddInfo]]",
                                            E_addInfo);
                break;
            }
            // Same steps with the hiragana fields.
            case CardContents.HH:
            {
                    if (isUseAbbreviationName)
                    {
                        caseStrLength = HiraganaAbbreviation.Length;
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            HiraganaAbbreviation,
                                            HiraganaRegion,
                                            HiraganaCapital);
                    }
                    else
                    {
                        caseStrLength = Hiragana.Length;
                        DetailText = SetInformationText(
                                        SummaryText + DetailText,
                                        Hiragana,
                                        HiraganaRegion,
                                        HiraganaCapital);
                    }
    
                SummaryText = SetInformationText(
                                            SummaryText,
                                            HiraganaAbbreviation,
                                            HiraganaRegion,
                                            HiraganaCapital);
                AddInfoText = AddInfoText.Replace(
                                            "[[AddInfo]]",
                                            H_addInfo);
                break;
            }
            // Same steps with the romaji fields for name, region and capital.
            case CardContents.RR:
            {
                if (isUseAbbreviationName)
                {
                        caseStrLength = RomajiAbbreviation.Length;
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            RomajiAbbreviation,
                                            RomajiRegion,
                                            RomajiCapital);
                }
                else
                {
                        caseStrLength = Romaji.Length;
                        DetailText = SetInformationText(
                                            SummaryText + DetailText,
                                            Romaji,
                                            RomajiRegion,
                                            RomajiCapital);
                }
    
                SummaryText = SetInformationText(
                                            SummaryText,
                                            RomajiAbbreviation,
                                            RomajiRegion,
                                            RomajiCapital);
                AddInfoText = AddInfoText.Replace(
                                            "[[AddInfo]]",
                                            E_addInfo);
                break;
            }
        }

        // Summary sizes depend on the card count: 24 gives 26/20, 36 gives 20/14, 48 gives 15/13;
        // any other count leaves the placeholders in the text.
        switch (maxCardNumber)
        {
            case 24:
                {
                    SummaryText = SummaryText.Replace(
                                            "[[mainFontSize]]",
                                            "26")
                                        .Replace(
                                            "[[miniFontSize]]",
                                            "20");
                    break;
                }
            case 36:
                {
                    SummaryText = SummaryText.Replace(
                                            "[[mainFontSize]]",
                                            "20")
                                        .Replace(
                                            "[[miniFontSize]]",
                                            "14");
                    break;
                }
            case 48:
                {
                    SummaryText = SummaryText.Replace(
                                            "[[mainFontSize]]",
                                            "15")
                                        .Replace(
                                            "[[miniFontSize]]",
                                            "13");
                    break;
                }
        }

        // Detail sizes depend on the name length: a 24-character name gets 32/26, a 10-character
        // one 40/34; because the detail contains the summary lines, these sizes apply to them too.
        if (caseStrLength >= 24)
            {
                DetailText = DetailText.Replace("[[mainFontSize]]", "32")
                                        .Replace("[[miniFontSize]]", "26");
            }
            else
            {
                DetailText = DetailText.Replace("[[mainFontSize]]", "40")
                                        .Replace("[[miniFontSize]]", "34");
            }
            // The extra info always uses 32; its template has no mini placeholder, so the second
            // Replace changes nothing.
            AddInfoText = AddInfoText.Replace(
                                    "[[mainFontSize]]",
                                    "32")
                                .Replace(
                                    "[[miniFontSize]]",
                                    "26");

    }
    /// <summary>
    /// Replaces every occurrence of each placeholder; a null value removes the placeholder, since
    /// String.Replace treats a null replacement as empty.
    /// </summary>
    private string SetInformationText(string targetString,
                                        string name,
                                        string region,
                                        string capital)
    {
        return targetString.Replace("[[Name]]", name)
                            .Replace("[[Region]]", region)
                            .Replace("[[Capital]]", capital);
    }
}
#endregion

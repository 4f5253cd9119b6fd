using UnityEngine;

public class JPNPrefectureData : ACardData
{
    public JPNPrefectureData() { }

    /// <summary>
    /// 日本語で書かれた都道府県名
    /// </summary>
    public string Japanese { get; set; }

    /// <summary>
    /// 英語
    /// </summary>
    public string English { get; set; }

    /// <summary>
    /// ひらがな
    /// </summary>
    public string Hiragana { get; set; }

    /// <summary>
    /// 都道府県 (count: 47)
    /// </summary>
    public string PrefecturalDivisions_JPN { get; set; }
    public string PrefecturalDivisions_ENG { get; set; }
    public string PrefecturalDivisions_HGN { get; set; }

    /// <summary>
    /// 都道府県庁所在地
    /// </summary>
    public string Capital_JPN { get; set; }
    public string Capital_ENG { get; set; }
    public string Capital_HGN { get; set; }

    /// <summary>
    /// 面積 (km2)
    /// </summary>
    public double LandArea { get; set; }

    /// <summary>
    /// 人口 (2020年国勢調査)
    /// </summary>
    public int Population { get; set; }

    /// <summary>
    /// 地方
    /// </summary>
    public string Region_JPN { get; set; }
    public string Region_ENG { get; set; }
    public string Region_HGN { get; set; }

    /// <summary>
    /// 市区町村の数 (東京23区を含む)
    /// </summary>
    public int NumberOfMunicipalities { get; set; }

    /// <summary>
    /// 表示種
    /// </summary>
    public CardContents cardContents { get; set; }
}

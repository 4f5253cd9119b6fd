/*
 * Declares the contract for a set of game cards: choosing a database file and SQL statement,
 * loading and shuffling card data, scoring matches, showing combo messages and card animations,
 * and judging the board.
 */
using DG.Tweening;
using UnityEngine;

public interface ICardSet
{
    /// <summary>
    /// The configuration, loading and shuffling members return an ICardSet so they can be chained
    /// in one expression.
    /// </summary>
    ICardSet LoadCardData();
    ICardSet ShuffleCardData();
    ICardSet SetTargetDB(string DBFileName);
    ICardSet SetSQLStatement(string SQLStatement);

    void SetCardData(GameObject[] Cards);
    void Initialize();

    int GetPointsAndDoMessageAnimation(int comboCount);

    void ExchangeData(ICardData data1, ICardData data2);

    /// <summary>
    /// Overloads score a match of two, three or four cards.
    /// </summary>
    int CalculatePoints(ACardInfo cardInfo1, ACardInfo cardInfo2);
    int CalculatePoints(ACardInfo cardInfo1, ACardInfo cardInfo2, ACardInfo cardInfo3);
    int CalculatePoints(ACardInfo cardInfo1, ACardInfo cardInfo2, ACardInfo cardInfo3, ACardInfo cardInfo4);
    void MakeMessagePrefab(
        int comboCount,
        string text,
        Color color,
        int fontsize,
        int width,
        int height,
        int x,
        int y,
        int scale,
        Color32 outlineColor,
        int outlineDistance,
        float value_01, float value_02, float value_03, float value_04,
        DoTweenMode doTweenMode
        );
    GameObject GetAdditionalInformationObject(GameObject gameObject, ACardData aCardData);
    GameObject InitializeAdditionalInformationObject(GameObject gameObject);
    void CloseAdditionalInformationObject(GameObject gameObject);

    void DoFacingupAnimation(ACardInfo cardInfo);
    void DoFacingDownAnimation(ACardInfo cardInfo);

    /// <summary>
    /// Takes and returns a DOTween Sequence, so one sequence can be passed through the calls for
    /// several cards.
    /// </summary>
    Sequence DoDisappearingAnimation(ACardInfo cardInfo, Sequence sequence, ACardAnimation aCardAnimation);

    bool Judge();
}

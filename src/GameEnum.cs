/*
 * Shared enumerations for sound clips, info set selection and touch states.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SoundClip
{
    /// <summary>
    /// DefaultBGM is pinned at 20, leaving a gap after PerfectSE, which is 13.
    /// </summary>
    StartSE, BingoSE, FlipSE, WrongSE, DisappearSE, CountupSE, ClickSE, FanfareSE, GoodSE, NiceSE, GreatSE, ExcellentSE, AmazingSE, PerfectSE, DefaultBGM = 20
}

public enum InfoSet { all = 0, basic, multi}

/// <summary>
/// Began through Canceled match Unity's TouchPhase values, and None at -1 stays outside that range.
/// </summary>
public enum TouchInfo { None = -1, Began = 0, Moved, Stationary, Ended, Canceled }

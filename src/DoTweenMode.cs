/// <summary>
/// Tween kinds. PointMessageDisplay.Initialize animates only DoMove, DoMoveX, DoMoveY and DoScale.
/// </summary>
public enum DoTweenMode
{
    DoNone,
    DoMove,
    DoMoveX,
    DoMoveY,
    DoScale,
    DoRotate,
    DoLocalJump,
    DoPunchScale,
    DoShakeScale,
    To
}

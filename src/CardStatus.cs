//カードの見た目の状態（うらおもて，表示非表示など）
public enum CardStatus
{
    /// <summary>
    /// Member order fixes the values 0 to 9, so any stored or compared numbers depend on this
    /// order.
    /// </summary>
    faceup,
    facingup,
    facingupAnim,
    facedown,
    facingdown,
    facingdownAnim,
    disappearing,
    disappearingAnim,
    appearing,
    appearingAnim
}

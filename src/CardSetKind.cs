/// <summary>
/// Card set kinds, valued 0 to 6 in declaration order.
/// </summary>
public enum CardSetKind
{
    TrumpCard,
    NationalFlag,
    Kana,
    Alphabet,
    AtomicSymbol,
    Kanji,
    JPref,
}

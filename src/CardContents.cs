/// <summary>
/// Card content codes with explicit gaps: JEHR is 20, KK to AL are 30 to 32, and EA to EZ are 50 to
/// 57.
/// </summary>
public enum CardContents
{
    JJ,
    EE,
    HH,
    RR,
    JE,
    JH,
    JR,
    EH,
    HR,
    HK,
    JEH,
    EHR,
    JEHR = 20,
    KK = 30,
    AU,
    AL,
    EA = 50,
    E1,
    E2,
    E3,
    E4,
    E5,
    E6,
    EZ,
}

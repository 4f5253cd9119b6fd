/*
 * Holds the chosen game settings as shared static state and reloads them from PlayerPrefs in
 * Initialize. Initialize reads the card count index, the game kind, the set size and that kind's
 * saved contents index, and recasts the contents for the kind and set size. It then reads the
 * difficulty and joins a mode key from all of them. Boolean options are stored as integers where
 * -1 means on; any other value, including the default 0 returned for a missing key, means off.
 */
using UnityEngine;

public static class CurrentSetting
{
    /// <summary>
    /// 選択されたカードの種類
    /// </summary>
	public static CardContents cardContents;
    /// <summary>
    /// 選択されたカードの枚数
    /// </summary>
    public static int cardSetNumber;
    /// <summary>
    /// 選択されたカードセット
    /// </summary>
    public static ASetOfCard aSetOfCard;
    /// <summary>
    /// 選択されたゲームの種類
    /// </summary>
    public static CardSetKind cardSetKind = CardSetKind.TrumpCard;
    /// <summary>
    /// 選択された難度
    /// </summary>
    public static Difficulty difficulty;
    /// <summary>
    /// 効果音有無
    /// </summary>
    public static bool isPlaySoundEffect;
    /// <summary>
    /// BGM有無
    /// </summary>
    public static bool isPlayBGM;
    /// <summary>
    /// ペア消去
    /// </summary>
    public static bool isAutoDisappear;
    /// <summary>
    /// カード&画像詳細表示有無
    /// </summary>
    public static bool isDetailDisplay;
    /// <summary>
    /// 表面個別判定
    /// </summary>
    public static bool isBackFaceClassify;
    /// <summary>
    /// 画像付き
    /// </summary>
    public static bool isWithImages;
    /// <summary>
    /// 画像カードのみ
    /// </summary>
    public static bool isImageOnly;
    /// <summary>
    /// 名前略語使用
    /// </summary>
    public static bool isUseAbbreviationName;
    /// <summary>
    /// デバッグ用
    /// </summary>
    public static bool isDebug;
    /// <summary>
    /// 裏面同士は絵柄まで同じ
    /// </summary>
    public static bool isCompletelyVisible;
    /// <summary>
    /// ゲームモード
    /// </summary>
    public static string currentGameMode;
    /// <summary>
    /// 表面で判定する
    /// </summary>
    public static bool isAutoFacedown;
    /// <summary>
    /// 外部ファイル読込、保存
    /// </summary>
    public static bool isUseUserFile;
    /// <summary>
    /// 追加ファイルの読み込みを行う
    /// </summary>
    public static bool isUseAdditionalData;
    /// <summary>
    /// 今後表示しないフラグ
    /// </summary>
    public static bool isDontShowThatFellow;
    /// <summary>
    /// 追加ファイルがある
    /// </summary>
    public static bool hasAdditionalData;
    /// <summary>
    /// メニュー画面が開いている
    /// </summary>
    public static bool isMenuOpened;
    /// <summary>
    /// 詳細画面が開いている
    /// </summary>
    public static bool isCardOpened;
    /// <summary>
    /// 設定を初期化する。
    /// </summary>
    public static void Initialize()
    {
    	// カードの枚数(トランプと同じ、選択項目も同じ設定を使う)。
        cardSetNumber = PlayerPrefs.GetInt( "cardSetNumber", 0 );
        // ゲームの種類
        cardSetKind = (CardSetKind)PlayerPrefs.GetInt( "cardSetKind", (int)CardSetKind.TrumpCard );
        // カードのセット
        aSetOfCard = (ASetOfCard)PlayerPrefs.GetInt( "asetofcard", 0 );
        // カードの種類
        int currentOption = 0;
        // Each game kind keeps its own saved contents index under a separate key, so switching
        // kinds brings back that kind's last choice. A kind not listed here leaves currentOption
        // at 0.
        switch( cardSetKind )
        {
        case CardSetKind.TrumpCard:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_trumpcard", 0);
            break;
        case CardSetKind.NationalFlag:
            // National flags also keep a separate contents choice for each set size. TwoCards and
            // any unrecognised size share the _2 key.
            switch( aSetOfCard )
            {
            case ASetOfCard.ThreeCards:
                currentOption = PlayerPrefs.GetInt( "cardSetContents_nationalflag_3", 0 );
                break;
            case ASetOfCard.FourCards:
                currentOption = PlayerPrefs.GetInt( "cardSetContents_nationalflag_4", 0 );
                break;
            case ASetOfCard.TwoCards:
            default:
                currentOption = PlayerPrefs.GetInt( "cardSetContents_nationalflag_2", 0 );
                break;
            }
            break;
        case CardSetKind.Kana:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_kana", 0);
            break;
        case CardSetKind.Alphabet:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_alphabet", 0);
            break;
        case CardSetKind.AtomicSymbol:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_atomicsymbol", 0);
            break;
        case CardSetKind.Kanji:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_kanji", 0);
            break;
        case CardSetKind.JPref:
            currentOption = PlayerPrefs.GetInt( "cardSetContents_jpref", 0);
            break;
        }
        // カードの種類(3枚組と4枚組は使わないので対策を行う)
        cardContents = (CardContents)currentOption;
        // The raw saved index is recast below into the contents value each kind uses. Kana and
        // Alphabet offer only two choices, picked by whether the index equals EE.
        if( cardSetKind == CardSetKind.Kana )
        {
            // For example, a saved index equal to EE becomes KK; every other index, including 0,
            // becomes HH.
            if( cardContents == CardContents.EE )
            {
                cardContents = CardContents.KK;
            }
            else
            {
                cardContents = CardContents.HH;
            }
        }
        else if( cardSetKind == CardSetKind.Alphabet )
        {
            // Same two-way rule as Kana: an index equal to EE selects AL, anything else selects
            // AU.
            if( cardContents == CardContents.EE )
            {
                cardContents = CardContents.AL;
            }
            else
            {
                cardContents = CardContents.AU;
            }
        }
        else if( cardSetKind == CardSetKind.Kanji )
        {
            // Kanji indexes 0 to 7 map in order to EA, E1 through E6, and EZ. An index outside
            // that range keeps its raw cast value.
            switch( (int)cardContents )
            {
            case 0:
                cardContents = CardContents.EA;
                break;
            case 1:
                cardContents = CardContents.E1;
                break;
            case 2:
                cardContents = CardContents.E2;
                break;
            case 3:
                cardContents = CardContents.E3;
                break;
            case 4:
                cardContents = CardContents.E4;
                break;
            case 5:
                cardContents = CardContents.E5;
                break;
            case 6:
                cardContents = CardContents.E6;
                break;
            case 7:
                cardContents = CardContents.EZ;
                break;
            }
         }
        else
        {
            // All remaining kinds keep two-card contents as saved, while larger sets swap pair
            // choices for wider forms. With three cards JE becomes JEH and JH becomes EHR; with
            // four cards JE becomes JEHR. Other values pass through unchanged.
            switch( aSetOfCard )
            {
            case ASetOfCard.ThreeCards:
                if( cardContents == CardContents.JE )
                {
                    cardContents = CardContents.JEH;
                }
                else if( cardContents == CardContents.JH )
                {
                    cardContents = CardContents.EHR;
                }
                break;
            case ASetOfCard.FourCards:
                if( cardContents == CardContents.JE )
                {
                    cardContents = CardContents.JEHR;
                }
                break;
            case ASetOfCard.TwoCards:
            default:
                break;
            }
        }
        // 難易度
        difficulty = (Difficulty)PlayerPrefs.GetInt( "gamedifficulty", 0 );

        // ゲームモードを設定する(初起動時はトランプ)。
        currentGameMode = string.Empty;
        // The key starts with one letter per game kind. An unlisted kind leaves the key empty
        // here, so it then begins with an underscore.
        switch( cardSetKind )
        {
        case CardSetKind.TrumpCard:
            currentGameMode = "C";
            break;
        case CardSetKind.NationalFlag:
            currentGameMode = "N";
            break;
        case CardSetKind.Kana:
            currentGameMode = "K";
            break;
        case CardSetKind.Alphabet:
            currentGameMode = "A";
            break;
        case CardSetKind.AtomicSymbol:
            currentGameMode = "S";
            break;
        case CardSetKind.Kanji:
            currentGameMode = "J";
            break;
        case CardSetKind.JPref:
            currentGameMode = "P";
            break;
        default:
            break;
        }
        // The saved index is replaced by the real card count: 0, 1 and 2 become 24, 36 and 48 and
        // add the same number to the key. Any other index stays unchanged and adds no count part.
        switch( cardSetNumber )
        {
        case 0:
            cardSetNumber = 24;
            currentGameMode += "_24";
            break;
        case 1:
            cardSetNumber = 36;
            currentGameMode += "_36";
            break;
        case 2:
            cardSetNumber = 48;
            currentGameMode += "_48";
            break;
        }
        // Set size adds _2, _3 or _4; an unlisted value adds nothing.
        switch( aSetOfCard )
        {
        case ASetOfCard.TwoCards:
            currentGameMode += "_2";
            break;
        case ASetOfCard.ThreeCards:
            currentGameMode += "_3";
            break;
        case ASetOfCard.FourCards:
            currentGameMode += "_4";
            break;
        }
        // 一般の場合はモードの種類を追記する。
        if( cardSetKind != CardSetKind.TrumpCard )
        {
            // TrumpCard keys carry no contents part, for example C_24_2_N. The Kanji values EA to
            // EZ are not among these cases, so a Kanji key has no contents part either. Any other
            // unlisted contents value likewise adds nothing.
            switch( cardContents )
            {
            case CardContents.JJ:
                currentGameMode += "_JJ";
                break;
            case CardContents.EE:
                currentGameMode += "_EE";
                break;
            case CardContents.HH:
                currentGameMode += "_HH";
                break;
            case CardContents.RR:
                currentGameMode += "_RR";
                break;
            case CardContents.JE:
                currentGameMode += "_JE";
                break;
            case CardContents.JH:
                currentGameMode += "_JH";
                break;
            case CardContents.JR:
                currentGameMode += "_JR";
                break;
            case CardContents.EH:
                currentGameMode += "_EH";
                break;
            case CardContents.HR:
                currentGameMode += "_HR";
                break;
            case CardContents.HK:
                currentGameMode += "_HK";
                break;
            case CardContents.JEH:
                currentGameMode += "_JEH";
                break;
            case CardContents.EHR:
                currentGameMode += "_EHR";
                break;
            case CardContents.JEHR:
                currentGameMode += "_JEHR";
                break;
            case CardContents.KK:
                currentGameMode += "_KK";
                break;
            case CardContents.AU:
                currentGameMode += "_AU";
                break;
            case CardContents.AL:
                currentGameMode += "_AL";
                break;
            }
        }
        // Difficulty closes the main key. Worked example: count index 1, kind Kana, a saved
        // contents index equal to EE, TwoCards and Normal give cardSetNumber 36, cardContents KK
        // and the key K_36_2_KK_N, with _C and _V appended after it when those flags are set.
        switch( difficulty )
        {
        case Difficulty.Normal:
            currentGameMode += "_N";
            break;
        case Difficulty.Dummy:
            currentGameMode += "_D";
            break;
        case Difficulty.Reposition:
            currentGameMode += "_R";
            break;
        case Difficulty.DumAndRepo:
            currentGameMode += "_DR";
            break;
        }
        // 表面個別判定
        isBackFaceClassify = PlayerPrefs.GetInt( "backFaceClassify" ) == -1 ? true : false; 
        // 裏面同士の絵柄も同じ
        isCompletelyVisible = PlayerPrefs.GetInt( "marumie" ) == -1 ? true : false; 
        if( isBackFaceClassify )
        {
            currentGameMode += "_C";
        }
        if( isCompletelyVisible )
        {
            currentGameMode += "_V";
        }

        // 効果音有無
        isPlaySoundEffect = PlayerPrefs.GetInt( "playSoundEffect" ) == -1 ? true : false; 
        // BGM
        isPlayBGM = PlayerPrefs.GetInt( "playBGM" ) == -1 ? true : false; 
        // ペア消去
        isAutoDisappear = PlayerPrefs.GetInt( "autoDisappear" ) == -1 ? true : false; 
        // カード&画像詳細表示
        isDetailDisplay = PlayerPrefs.GetInt( "detailDisplay" ) == -1 ? true : false; 
        // 画像付
        isWithImages = PlayerPrefs.GetInt( "withimages" ) == -1 ? true : false; 
        // 画像カードのみ
        isImageOnly = PlayerPrefs.GetInt( "imageonly" ) == -1 ? true : false; 
        // 名前略語使用
        isUseAbbreviationName = PlayerPrefs.GetInt( "abbreviation" ) == -1 ? true : false; 
        // デバッグ
        isDebug = PlayerPrefs.GetInt( "debug" ) == -1 ? true : false; 
        // 表面でソートする
        isAutoFacedown = PlayerPrefs.GetInt( "autofacedown" ) == -1 ? true : false; 
        // 外部ファイルを使用する
        isUseUserFile = PlayerPrefs.GetInt( "userspecifiedfile" ) == -1 ? true : false; 
        // 追加ファイルの読み込みを行う
        isUseAdditionalData = PlayerPrefs.GetInt( "additionaldata" ) == -1 ? true : false; 
        // 今後表示しないフラグ
        isDontShowThatFellow = PlayerPrefs.GetInt( "dontshowthatfellow" ) == -1 ? true : false; 
    }
}

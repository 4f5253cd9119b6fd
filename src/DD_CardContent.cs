/*
 * Fills the card-content dropdown with localized options that depend on CurrentSetting.cardSetKind
 * and, for the default kinds, on CurrentSetting.aSetOfCard. It then selects the index saved in
 * PlayerPrefs under a key that also depends on those settings. Initialize clears the options and
 * rebuilds them on every call. Calling it again after CurrentSetting changes therefore gives the
 * list and saved choice for the new settings. Start calls it once when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DD_CardContent : MonoBehaviour {
    public Dropdown dropDown;
    private LocalizedLanguageManager LLM;

    // Use this for initialization
    void Start () {
        // Start only delegates, so the first build follows whatever CurrentSetting holds at that
        // moment.
        Initialize();
    }

    /// <summary>
    /// Each call first empties the option list. Repeated calls never stack duplicate entries.
    /// </summary>
    public void Initialize() {
        // Without an assigned Dropdown the method returns without touching settings.
        if (dropDown) {
            // Needs an object named GameManager with a LocalizedLanguageManager in the scene;
            // every option label is fetched through it.
            LLM = GameObject.Find("GameManager").GetComponent<LocalizedLanguageManager>();
            dropDown.options.Clear();

            // This first switch decides how many options exist and in what order. The second
            // switch below decides which saved index is applied to them.
            switch (CurrentSetting.cardSetKind) {
                case CardSetKind.Kana:
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HH")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("KK")));
                    break;
                case CardSetKind.Alphabet:
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("AU")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("AL")));
                    break;
                // AtomicSymbol has no body of its own and falls through to the JPref case. Both
                // kinds get the same three options.
                case CardSetKind.AtomicSymbol:
                case CardSetKind.JPref:
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JJ")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EE")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HH")));
                    break;
                // Kanji is the longest fixed list, with eight entries (indices 0 to 7).
                case CardSetKind.Kanji:
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EA")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E1")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E2")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E3")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E4")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E5")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("E6")));
                    dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EZ")));
                    break;
                default:    // その他の場合。TrumpCardとNationalFlag用
                    // Here the list length depends on the set size. ThreeCards gives six entries,
                    // FourCards gives five, and TwoCards gives nine. Any other value also gives
                    // the nine-entry list.
                    switch (CurrentSetting.aSetOfCard) {
                        case ASetOfCard.ThreeCards:
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JJ")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EE")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("RR")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JEH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EHR")));
                            break;
                        case ASetOfCard.FourCards:
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JJ")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EE")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("RR")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JEHR")));
                            break;
                        // The default label shares the TwoCards list, so an unexpected set-size
                        // value still yields a usable list.
                        case ASetOfCard.TwoCards:
                        default:
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JJ")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EE")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("RR")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JE")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("JR")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("EH")));
                            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("HR")));
                            break;
                    }
                    break;
            }

            // Starts at 0, so any card kind not matched below selects the first option.
            int playerPref_i = 0;
            switch (CurrentSetting.cardSetKind) {
                // TrumpCard reads one key whatever the set size. For example, with ThreeCards it
                // shows six options but reuses the index saved for any size.
                case CardSetKind.TrumpCard:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_trumpcard", 0);
                    break;
                // NationalFlag keeps a separate saved index per set size: _2, _3 and _4. A choice
                // made for one size does not leak into a list of a different length.
                case CardSetKind.NationalFlag:
                    switch (CurrentSetting.aSetOfCard) {
                        case ASetOfCard.ThreeCards:
                            playerPref_i = PlayerPrefs.GetInt("cardSetContents_nationalflag_3", 0);
                            break;
                        case ASetOfCard.FourCards:
                            playerPref_i = PlayerPrefs.GetInt("cardSetContents_nationalflag_4", 0);
                            break;
                        // As in the options switch above, an unknown set size is treated as
                        // TwoCards.
                        case ASetOfCard.TwoCards:
                        default:
                            playerPref_i = PlayerPrefs.GetInt("cardSetContents_nationalflag_2", 0);
                            break;
                    }
                    break;
                case CardSetKind.Kana:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_kana", 0);
                    break;
                case CardSetKind.Alphabet:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_alphabet", 0);
                    break;
                case CardSetKind.AtomicSymbol:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_atomicsymbol", 0);
                    break;
                case CardSetKind.Kanji:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_kanji", 0);
                    break;
                case CardSetKind.JPref:
                    playerPref_i = PlayerPrefs.GetInt("cardSetContents_jpref", 0);
                    break;
            }
            // The saved number is applied as a position in the list just rebuilt. It only makes
            // sense when it was saved against the same list layout.
            dropDown.value = playerPref_i;

            // Updates the caption after the options were replaced.
            dropDown.RefreshShownValue();
        }
    }
    
}

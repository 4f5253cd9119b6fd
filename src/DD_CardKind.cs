/*
 * Builds the card-kind dropdown from seven localized labels and selects the position saved under
 * the PlayerPrefs key "cardSetKind" (default 0). The saved number is applied directly as a list
 * position. The order of the seven Add calls therefore defines what each stored value means.
 */
using UnityEngine;
using UnityEngine.UI;

public class DD_CardKind : MonoBehaviour {
    public Dropdown dropDown;
    private LocalizedLanguageManager LLM;

    // Use this for initialization
    void Start () {
        // Skips everything when no Dropdown is assigned.
        if (dropDown) {
            // Depends on a scene object named GameManager carrying a LocalizedLanguageManager.
            LLM = GameObject.Find("GameManager").GetComponent<LocalizedLanguageManager>();
            dropDown.options.Clear();
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("card")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("countries")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("kana")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("alph")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("atomicsymbol")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("kanji")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("jpref")));

            // With no saved key this selects index 0, the first label added above.
            int playerPref_i = PlayerPrefs.GetInt("cardSetKind", 0);
            dropDown.value = playerPref_i;

            // Refreshes the caption so the selection shows after the option rebuild.
            dropDown.RefreshShownValue();
        }
    }
    
}

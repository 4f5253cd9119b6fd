/*
 * Builds the set-size dropdown from three localized entries and selects the entry whose position
 * is stored under the PlayerPrefs key "asetofcard", or the first entry when the key is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DD_ASetOfCard : MonoBehaviour {
    public Dropdown dropDown;
    private LocalizedLanguageManager LLM;
    // Use this for initialization
    void Start () {
        // With no Dropdown assigned, Start does nothing.
        if (dropDown) {
            // The scene must hold an object named GameManager with a LocalizedLanguageManager, or
            // this lookup leaves nothing to call.
            LLM = GameObject.Find("GameManager").GetComponent<LocalizedLanguageManager>();
            dropDown.options.Clear();
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("asetof2cards")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("asetof3cards")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("asetof4cards")));

            // The stored value is a position in the list built above, so entry order fixes the
            // meaning of each saved number.
            int playerPref_i = PlayerPrefs.GetInt("asetofcard", 0);
            dropDown.value = playerPref_i;

            // Redraws the caption so it shows the newly selected option text.
            dropDown.RefreshShownValue();
        }
    }
    
}

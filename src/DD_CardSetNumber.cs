/*
 * Fills the set-size dropdown with the fixed, unlocalized labels 24, 36 and 48, and selects the
 * position saved under "cardSetNumber".
 */
using UnityEngine;
using UnityEngine.UI;

public class DD_CardSetNumber : MonoBehaviour {
    public Dropdown dropDown;

    // Use this for initialization
    void Start () {
        if (dropDown) {
            dropDown.options.Clear();
            dropDown.options.Add (new Dropdown.OptionData ("24"));
            dropDown.options.Add (new Dropdown.OptionData ("36"));
            dropDown.options.Add (new Dropdown.OptionData ("48"));

            // Saved value 0 selects "24", 1 selects "36" and 2 selects "48"; 0 is used when the
            // key is absent.
            int playerPref_i = PlayerPrefs.GetInt("cardSetNumber", 0);
            dropDown.value = playerPref_i;

            dropDown.RefreshShownValue();
        }
    }
    
}

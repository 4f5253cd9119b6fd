/*
 * Builds the difficulty dropdown from four localized labels and selects the position saved under
 * "gamedifficulty" (default 0). Start is empty, so the options exist only after some caller
 * invokes initialize.
 */
using UnityEngine;
using UnityEngine.UI;

public class DD_GameDifficulty : MonoBehaviour {
    public Dropdown dropDown;
    private LocalizedLanguageManager LLM;
    
    /// <summary>
    /// Clears and rebuilds the options each call, so it can be called repeatedly without
    /// duplicating entries. It does nothing when no Dropdown is assigned.
    /// </summary>
    public void initialize() {
        // Use this for initialization
        if (dropDown) {
            // Requires a scene object named GameManager with a LocalizedLanguageManager.
            LLM = GameObject.Find("GameManager").GetComponent<LocalizedLanguageManager>();
            dropDown.options.Clear();
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("gradenormal")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("gradeadddummy")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("gradeaddreposition")));
            dropDown.options.Add (new Dropdown.OptionData (LLM.GetLocalizedString("gradeaddmodummyandreposition")));

            // Index 0 to 3 maps to the four labels in the order added above.
            int playerPref_i = PlayerPrefs.GetInt("gamedifficulty", 0);
            dropDown.value = playerPref_i;

            dropDown.RefreshShownValue();
        }
    }

    void Start () {
    }
}

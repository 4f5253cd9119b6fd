using UnityEngine;
using UnityEngine.UI;

public class CreditViewManager : MonoBehaviour {
    public Button CloseButton;


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void PushCloseButton(){
        gameObject.SetActive(false);
    }
}

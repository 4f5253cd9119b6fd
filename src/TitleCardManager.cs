/*
 * Animates a title-logo card in an endless flip loop. Initialize stores the card's face image path
 * and target rotation, then starts FaceUpAnime. FaceUpAnime shows the face image and rotates to
 * (x, y, z); its completion starts FaceDownAnime. FaceDownAnime shows the back image op01_s and
 * rotates to (-x, -y, z), then starts FaceUpAnime again. ForcedFaceup stops this loop for every
 * card at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TitleCardManager : MonoBehaviour {
    private float duration;
    public int CardNumber{ get; set;}
    public float rotationX{ get; set;}
    public float rotationY{ get; set;}
    public float rotationZ{ get; set;}
    public string FilePath{ get; set;}
    private static bool isStopped;

    public void Initialize(int cardNumber, float x, float y, float z, string filePath) {
        CardNumber = cardNumber;
        // Even card numbers flip every 2 s and odd ones every 4 s, so neighbouring cards fall out
        // of step.
        if(CardNumber % 2 == 0){
            duration = 2f;
        }else{
            duration = 4f;
        }
        rotationX = x;
        rotationY = y;
        rotationZ = z;
        FilePath = filePath;
        FaceUpAnime();
    }

    //アニメーションを止めて強制的に表向きにする
    public static void ForcedFaceup() {
        // Kills every DOTween tween in the program without running completion callbacks. Those
        // callbacks are what keep the flip loop going, so none of the loops restart.
        DOTween.KillAll(false);
        //TitleCard
        GameObject[] Cards = GameObject.FindGameObjectsWithTag("TitleLogoCard");
        foreach(GameObject card in Cards){
            // Each card keeps its own face image path in FilePath, set by Initialize.
            Sprite sprite = Resources.Load<Sprite>("images/title/" + card.GetComponent<TitleCardManager>().FilePath);
            card.GetComponent<Image>().sprite = sprite;
            // All cards end at the same fixed 15-degree Z tilt, whatever rotation they had when
            // stopped.
            card.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,15);
        }
    }

    private void FaceUpAnime() {
        Sprite sprite = Resources.Load<Sprite>("images/title/" + FilePath);
        GetComponent<Image>().sprite = sprite;
        gameObject.GetComponent<RectTransform>().DORotate(new Vector3(rotationX, rotationY, rotationZ), duration, RotateMode.Fast).OnComplete(() => {
            FaceDownAnime();
        });
    }

    private void FaceDownAnime() {
        // The {0:D2} format pads 1 to "01", giving the path images/title/op01_s.
        Sprite sprite = Resources.Load<Sprite>("images/title/op" + string.Format("{0:D2}", 01) + "_s");
        gameObject.GetComponent<Image>().sprite = sprite;
        // X and Y are negated while Z is kept, so the card swings to the mirror pose before
        // turning face up again.
        gameObject.GetComponent<RectTransform>().DORotate(new Vector3(-rotationX, -rotationY, rotationZ), duration, RotateMode.Fast).OnComplete(() => {
            FaceUpAnime();  // アニメーション終了時にまたFaceUpAnimeを呼ぶ
        });
    }
}

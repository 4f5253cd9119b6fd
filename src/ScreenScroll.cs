/*
 * Lets touch drags pan the main camera. Start snaps the camera to the origin. Each Moved frame
 * takes the finger's movement since the previous frame, negates it, scales it by moveSpeed and
 * Time.deltaTime, and adds it to the camera position. The result is clamped to x between -2 and 2
 * and y between -3 and 4, with z kept at 0.
 */
using UnityEngine;
public class ScreenScroll : MonoBehaviour
{
    Camera mainCamera;
    /// <summary>
    /// Multiplied by the touch movement and by Time.deltaTime each frame. The clamps bound the
    /// camera no matter how large the product gets.
    /// </summary>
    public float moveSpeed = 450000;
    float horizontalPosition;
    float verticalPosition;
    Vector2 beforePoint;
    Vector2 nowPoint;

    void Start()
    {
        mainCamera = Camera.main;
        mainCamera.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
    }

    void Update()
    {
        switch (AppUtil.GetTouch())
        {
            case TouchInfo.Began:
                // Records a baseline, so the first Moved frame measures movement from where the
                // touch began.
                beforePoint = AppUtil.GetTouchPosition();
                break;
            case TouchInfo.Moved:
                nowPoint = AppUtil.GetTouchPosition();
                if ((nowPoint.x - beforePoint.x) != 0)
                {
                    // The sign is flipped, so the camera moves against the drag and the view
                    // appears to follow the finger.
                    horizontalPosition = (nowPoint.x - beforePoint.x) * -1;
                    horizontalPosition *= moveSpeed * Time.deltaTime;
                    mainCamera.transform.position = new Vector3
                        (Mathf.Clamp(mainCamera.transform.position.x + horizontalPosition,
                    -2.0f, 2.0f),  //画面で2.0fだから横が2，縦は余裕(ｶﾒﾗ上では左右に移動しているが端末だと上下に移動する)
                    mainCamera.transform.position.y, 0.0f);
                }
                if ((nowPoint.y - beforePoint.y) != 0)
                {
                    verticalPosition = (nowPoint.y - beforePoint.y) * -1;
                    verticalPosition *= moveSpeed * Time.deltaTime;
                    mainCamera.transform.position = new Vector3(
                        mainCamera.transform.position.x,
                       (Mathf.Clamp(mainCamera.transform.position.y + verticalPosition,
                        -3.0f, 4.0f)), //6くらい移動できるように，縦が中央に揃える4
                        0.0f);
                }
                // Moving the baseline up means each frame applies only the movement since the last
                // frame, not the total since the touch began.
                beforePoint = nowPoint;
                break;
            case TouchInfo.Ended:
                break;
        }
    }
}

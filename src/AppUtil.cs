/*
 * Reads single-pointer input, from the left mouse button in the editor or the first touch on a
 * device, and reports its phase, screen position, movement since the last call and world position.
 * Position and movement share PreviousPosition, so the order of calls within a frame changes the
 * results.
 */
using UnityEngine;

public static class AppUtil
{
	static Vector3		TouchPosition		= Vector3.zero;			// タッチ座標計算用

	/// <summary>
	/// タッチ状態を調べる
	/// </summary>
	/// <returns>タッチ状態</returns>
	public static TouchInfo GetTouch()
	{
		if(Application.isEditor)
		{
			if(Input.GetMouseButtonDown(0))
			{
				return(TouchInfo.Began);
			}
			else if(Input.GetMouseButton(0))
			{
				return(TouchInfo.Moved);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				return(TouchInfo.Ended);
			}
		}
		else
		{
			if (0 < Input.touchCount)
			{
				// The touch phase is cast by number onto TouchInfo, so the two enums' values must
				// line up one to one.
				return((TouchInfo)Input.GetTouch(0).phase );
			}
		}
		return(TouchInfo.None);
	}

	static Vector3		PreviousPosition	= Vector3.zero;

	/// <summary>
	/// タッチの座標を取得する（スクリーン座標）
	/// </summary>
	/// <returns>タッチ座標</returns>
	public static Vector3 GetTouchPosition()
	{
		if(Application.isEditor)
		{
			TouchInfo info = GetTouch();
			if(info != TouchInfo.None)
			{
				PreviousPosition = Input.mousePosition;
				return(PreviousPosition);
			}
		}
		else
		{
			if(0 < Input.touchCount)
			{
				Touch touch = Input.GetTouch(0);
				TouchPosition.x = touch.position.x;
				TouchPosition.y = touch.position.y;
				return(TouchPosition);
			}
		}
		return(Vector3.zero);
	}

	/// <summary>
	/// タッチ移動量を取得
	/// </summary>
	/// <returns>移動量</returns>
	public static Vector3 GetDeltaPosition()
	{
		if(Application.isEditor)
		{
			TouchInfo info = GetTouch();
			if(info != TouchInfo.None)
			{
				Vector3 mousePosition = Input.mousePosition;
				// Movement is measured against PreviousPosition, which GetTouchPosition also sets;
				// calling GetTouchPosition first in the same frame makes this delta zero. A new press
				// starts with no movement.
				Vector3 delta = (info == TouchInfo.Began) ? Vector3.zero : mousePosition - PreviousPosition;
				PreviousPosition = mousePosition;
				return(delta);
			}
		}
		else
		{
			if(0 < Input.touchCount)
			{
				Touch touch = Input.GetTouch(0);
				// On a device PreviousPosition only stores the latest touch delta, not a position.
				PreviousPosition.x = touch.deltaPosition.x;
				PreviousPosition.y = touch.deltaPosition.y;
				return(PreviousPosition);
			}
		}
		return(Vector3.zero);
	}

	/// <summary>
	/// タッチの位置を取得する（ワールド座標）
	/// </summary>
	/// <returns>タッチ座標</returns>
	/// <param name="camera">座標計算で使用するカメラ</param>
	public static Vector3 GetTouchWorldPosition(Camera camera)
	{
		return(camera.ScreenToWorldPoint(GetTouchPosition()));
	}
}

// Stand-in for the EasyTouch gesture plug-in, written from the game's calls: a component the scene holds
// that reads Input.touches each frame and turns a moving finger into swipe events.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public enum SwipeType { None, Left, Right, Up, Down }

	public delegate void SwipeHandler(Gesture gesture);

	public static event SwipeHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeHandler On_SwipeEnd;

	readonly Dictionary<int, Gesture> fingers = new Dictionary<int, Gesture>();

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				fingers[touch.fingerId] = new Gesture { fingerIndex = touch.fingerId, startPosition = touch.position, position = touch.position, startTime = Time.time };
				continue;
			}
			if (!fingers.TryGetValue(touch.fingerId, out Gesture gesture)) continue;
			bool moved = (touch.position - gesture.position).magnitude > 0;
			gesture.Track(touch.position);
			if (touch.phase == TouchPhase.Moved && moved)
			{
				if (!gesture.swiping) On_SwipeStart?.Invoke(gesture);
				gesture.swiping = true;
				On_Swipe?.Invoke(gesture);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingers.Remove(touch.fingerId);
				if (gesture.swiping) On_SwipeEnd?.Invoke(gesture);
			}
		}
	}
}

public class Gesture
{
	public int fingerIndex;
	public Vector2 position, startPosition, swipeVector;

	/// <summary>In pixels.</summary>
	public float swipeLength;

	/// <summary>Seconds since the touch began.</summary>
	public float actionTime;

	public EasyTouch.SwipeType swipe;

	internal float startTime;
	internal bool swiping;

	internal void Track(Vector2 now)
	{
		position = now;
		swipeVector = now - startPosition;
		swipeLength = swipeVector.magnitude;
		actionTime = Time.time - startTime;
		float x = swipeVector.x, y = swipeVector.y;
		if (swipeLength == 0) swipe = EasyTouch.SwipeType.None;
		else if (System.Math.Abs(x) > System.Math.Abs(y)) swipe = x > 0 ? EasyTouch.SwipeType.Right : EasyTouch.SwipeType.Left;
		else swipe = y > 0 ? EasyTouch.SwipeType.Up : EasyTouch.SwipeType.Down;
	}

	/// <summary>The main camera's world point under the finger, z units in front of it.</summary>
	public Vector3 GetTouchToWordlPoint(float z) => Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
}

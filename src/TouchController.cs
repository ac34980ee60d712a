/*
 * Turns EasyTouch swipe gestures into shots of the ball selected in GameLogic. In test mode it
 * also drags a trail object under the finger. Handlers are attached while the component is enabled
 * and removed on disable or destroy.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
	
	public bool b_is_test;
	private GameObject trail;
	
	void OnEnable(){
		// Subscribe to all events

		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		
	}
	
	
	void OnDisable(){
		// Removing a handler that is no longer attached leaves the event unchanged, so the repeat
		// call from OnDestroy has no effect.
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	
	public void On_SwipeStart( Gesture gesture){		
		Vector3 p_position = gesture.GetTouchToWordlPoint(13);
		if(gesture.fingerIndex == 0){
			// Only the first finger creates the trail, and only while none exists, so at most one
			// trail is alive.
			if(trail == null && b_is_test){
				trail = Instantiate(Resources.Load("Trail"), p_position, Quaternion.identity) as GameObject;
			}
		}
	}
	
	public void On_Swipe( Gesture gesture){
		Vector3 p_position = gesture.GetTouchToWordlPoint(13);
		if(trail != null && b_is_test){
			trail.transform.position = p_position;
		}
		
		// A slow, short swipe (actionTime above 0.3 and swipeLength under 0.4) shoots during the
		// gesture without waiting for release.
		if(gesture.actionTime > 0.3f
		   && gesture.swipeLength < 0.4f
		   && GameLogic.instance.obj_selected_ball != null)
		{
			GameLogic.instance.obj_selected_ball.GetComponent<DragBall>().ShootMe(p_position, gesture.swipeLength, gesture.swipeVector);
		}
	}	

	public void On_SwipeEnd( Gesture gesture){
		Vector3 p_position = gesture.GetTouchToWordlPoint(13);
		if(trail != null && b_is_test){
			Destroy(trail);
		}
		// On release, the selected ball is shot unless no balls remain or the swipe points down.
		if(GameLogic.instance.l_balls.Count > 0
		   && GameLogic.instance.obj_selected_ball != null
		   && gesture.swipe != EasyTouch.SwipeType.Down)
		{
			GameLogic.instance.obj_selected_ball.GetComponent<DragBall>().ShootMe(p_position, gesture.swipeLength, gesture.swipeVector);
		}
	}
}

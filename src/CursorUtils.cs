/*
 * Turns mouse input in the editor or web player, and touch input elsewhere, into one static
 * cursor: a screen position plus a four-value press state that the static methods read. Down and
 * Up last for a single frame and decay to DownNoChange or UpNoChange on the next Update. Scripts
 * reading in the same frame see the new state only if they run after this Update. Because the
 * state is static, a second active instance would advance it twice per frame.
 */
using System;
using UnityEngine;

public enum HitState
{
    Down,
    DownNoChange,
    Up,
    UpNoChange
}

[Serializable]
public class CursorUtils : MonoBehaviour
{
    [NonSerialized]
	static HitState cursorState  = HitState.UpNoChange; // accepts the values HitState.Down | HitState.DownNoChange | HitState.Up | HitState.UpNoChange
	
    [NonSerialized]
	static Vector3 cursorPosition= Vector3.zero;
    
    [NonSerialized]
	static object mRay;

    [NonSerialized]
	static Vector2 deltaPos;
    
    [NonSerialized]
	static float deltaT;
    
    int lastTouchId;

	public void  Update ()
	{
		if ( Application.isEditor || Application.isWebPlayer )
		{// mouse input
			cursorPosition = Input.mousePosition;
			if ( Input.GetButtonDown("Fire1") ) cursorState = HitState.Down;
			else if ( Input.GetButtonUp("Fire1") ) cursorState = HitState.Up;
			else if ( cursorState == HitState.Down ) cursorState = HitState.DownNoChange;
			else if ( cursorState == HitState.Up ) cursorState = HitState.UpNoChange;
		}
		else
		{
		    if( Input.touchCount > 0 )
		    {// touch input
		    	// Follows the finger tracked last frame while it is still down, and otherwise
		    	// falls back to the first touch. For example, with touches 2 and 5 and lastTouchId
		    	// 5, finger 5 is kept; once 5 lifts, finger 2 at index 0 takes over.
		    	Touch touch = new Touch();
		    	foreach( Touch t in Input.touches )
		    	{
		    		if( t.fingerId == lastTouchId )
		    		{
		    			touch = t;
		    			break;
		    		}
		    		else
		    		{
		    			touch = Input.GetTouch(0);
		    		}
		    	}
		    	
		    	lastTouchId = touch.fingerId;
		    	
				cursorPosition = new Vector3( touch.position.x,touch.position.y,0 );
				if( touch.phase == TouchPhase.Began ) cursorState = HitState.Down;
				else if( touch.phase == TouchPhase.Moved )
				{
		    		if (cursorState == HitState.Down) cursorState = HitState.DownNoChange;
					else if ( cursorState == HitState.Up ) cursorState = HitState.UpNoChange;
					// Drag deltas are set only on Moved frames and cleared only once released, so
					// between moves they keep the last move's values. The mouse branch never sets
					// them.
					deltaPos = touch.deltaPosition;
					deltaT = touch.deltaTime;
				}
				else if( touch.phase == TouchPhase.Stationary )
				{
		    		if (cursorState == HitState.Down) cursorState = HitState.DownNoChange;
					else if ( cursorState == HitState.Up ) cursorState = HitState.UpNoChange;
				}
				else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) cursorState = HitState.Up;
			}
			else
			{
		    	if (cursorState == HitState.Down) cursorState = HitState.DownNoChange;
				else if ( cursorState == HitState.Up ) 
				{
					cursorState = HitState.UpNoChange;
					deltaPos = Vector2.zero;
					deltaT = 0;
				}
			}
		}
	}
	
    public static Vector2 deltaPosition() { return deltaPos; }
    public static float deltaTime() { return deltaT; }
	
	/// <summary>
	/// Returns a boxed Ray while pressed and null otherwise, so callers must null-check and cast. A
	/// null camera falls back to Camera.main.
	/// </summary>
	public static object ray ( Camera cam )
	{
		if( cursorState == HitState.Down || cursorState == HitState.DownNoChange ) 
		{
			if( cam == null) cam = Camera.main;
			return cam.ScreenPointToRay( cursorPosition );
		}
		else return null;
	} 
	public static object ray () { return ray( Camera.main ); }

	public static HitState hitState() { return cursorState; }

	public static Vector3 cursorPositionPx() { return cursorPosition; }

	public static Vector3 cursorPosition3D( float distFromCam, Camera cam) { return cam.ScreenToWorldPoint( new Vector3(cursorPosition.x, cursorPosition.y, distFromCam) ); }
	public static Vector3 cursorPosition3D( float distFromCam ) { return Camera.main.ScreenToWorldPoint( new Vector3(cursorPosition.x, cursorPosition.y, distFromCam) ); }
	
	/// <summary>
	/// The depth is the straight-line distance between the object and the camera. For example, for
	/// an object 10 units straight ahead, the cursor maps onto a point 10 units in front of the
	/// camera.
	/// </summary>
	public static Vector3 cursorPosition3D( GameObject gameObject, Camera cam ) { return cam.ScreenToWorldPoint( new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam( gameObject, cam )) ); }
	public static Vector3 cursorPosition3D( GameObject gameObject ) { return Camera.main.ScreenToWorldPoint( new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam( gameObject, Camera.main )) ); }

	public static float distanceFromCam( GameObject gameObject, Camera cam ) { return Vector3.Distance( gameObject.transform.position, cam.transform.position ); }
	public static float distanceFromCam( GameObject gameObject ) { return Vector3.Distance( gameObject.transform.position, Camera.main.transform.position ); }
}

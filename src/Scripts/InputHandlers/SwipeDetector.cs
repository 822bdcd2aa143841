/*
 * Turns a pointer press and release on this UI element into one of four swipe directions and
 * reports it through onSwipe. In the editor, the down arrow key sends a down swipe.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeDetector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public Vector2 swipe;

	public enum SwipeDirection
	{
		up,
		down,
		left,
		right,
	}

	public SwipeDirection dir;

	/// <summary>
	/// Starts as an empty lambda, so calling it needs no null check even with no subscribers.
	/// </summary>
	public Action< SwipeDirection > onSwipe = ( SwipeDirection a ) => { };

	int pointerID;
	Vector2 startPos;
	Vector2 endPos;

	void Start()
	{
		
	}

	void Update()
	{
		if( UnityEngine.Application.isEditor )
		{
			if( Input.GetKeyDown( KeyCode.DownArrow ) )
			{
				onSwipe( SwipeDirection.down );
			}
		}
	}

	public void OnPointerDown( PointerEventData eventData )
	{
		pointerID = eventData.pointerId;
		startPos = eventData.position;
	}
	public void OnPointerUp( PointerEventData eventData )
	{
		// Only the release of the pointer that last went down counts; releases from other pointers
		// are ignored.
		if( eventData.pointerId == pointerID )
		{
			endPos = eventData.position;
		}
		else
		{
			return;
		}

		swipe = endPos - startPos;

		// Releases under 10 pixels from the press count as taps and raise no event.
		if( swipe.magnitude < 10 )
		{
			return;
		}
		else
		{

			float horizontal = Math.Abs( swipe.x );
			float vertical = Math.Abs( swipe.y );

			// The larger axis wins, and ties go to the vertical axis: a swipe of (30, -30) gives
			// down.
			if( horizontal > vertical )
			{
				if( swipe.x > 0 )
				{
					// right
					dir = SwipeDirection.right;
				}
				else
				{
					// left
					dir = SwipeDirection.left;
				}
			}
			else
			{
				if( swipe.y > 0 )
				{
					// up
					dir = SwipeDirection.up;
				}
				else
				{
					// down
					dir = SwipeDirection.down;
				}
			}

			onSwipe( dir );
		}
	}
}

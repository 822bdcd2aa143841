/*
 * Fires onDrag every frame that a pointer held down on this UI element stays nearly still, so
 * press-and-hold acts as a continuous input. One frame of movement beyond the threshold stops it
 * until the next press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BlockHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent onDrag = new UnityEvent();

	bool isDragging;

	float threshold = 13;
	float relativeThreshold;

	Vector3 lastMousePosition;

	void Start()
	{
		RecalculateRelativeThreshold();
	}

	void Update()
	{
		if( isDragging )
		{
			// Compares the mouse position with the one from the previous frame, not with the press
			// position.
			var delta = Input.mousePosition - lastMousePosition;
			
			if( delta.magnitude < relativeThreshold )
			{
				onDrag.Invoke();
			}
			else
			{
				isDragging = false;
			}

			lastMousePosition = Input.mousePosition;
		}
	}

	void RecalculateRelativeThreshold()
	{
		float min = Mathf.Min( Screen.width, Screen.height );
		// Scales the threshold by the shorter screen side against a 900-pixel reference: on a
		// 1080-pixel-high landscape screen, 13 / 900 * 1080 = 15.6 pixels per frame.
		relativeThreshold = threshold / 900.0f * min;
	}

	public void OnPointerDown( PointerEventData eventData )
	{
		isDragging = true;
		lastMousePosition = Input.mousePosition;
	}
	public void OnPointerUp( PointerEventData eventData )
	{
		isDragging = false;
	}
}

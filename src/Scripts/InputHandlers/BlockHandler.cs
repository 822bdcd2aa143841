using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BlockHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent onDrag = new UnityEvent();

	bool isDragging;

	float trashHold = 13;
	float relativeTrashhold;

	Vector3 lastMousePosition;

	void Start()
	{
		RecalculateRelativeTrashHold();
	}

	void Update()
	{
		if( isDragging )
		{
			var delta = Input.mousePosition - lastMousePosition;
			
			if( delta.magnitude < relativeTrashhold )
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

	void RecalculateRelativeTrashHold()
	{
		float min = Mathf.Min( Screen.width, Screen.height );
		relativeTrashhold = trashHold / 900.0f * min;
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

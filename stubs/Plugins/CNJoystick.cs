// Stand-in for CNJoystick, the CNControls plug-in's on-screen joystick (not the plug-in's code).
// Area: a circle of `radius` world units around the joystick's transform position (x, y), the
// finger's screen point converted by Camera.main. A finger (touch 0) that begins inside the area
// is tracked while held: each frame JoystickMovedEvent gets (finger - centre) / radius, at most 1
// long; when it ends, FingerLiftedEvent.
using UnityEngine;

public delegate void JoystickMoveEventHandler(Vector3 relativeVector);
public delegate void FingerLiftedEventHandler();

public class CNJoystick : MonoBehaviour
{
	public float radius = 1f;

	public event JoystickMoveEventHandler JoystickMovedEvent;
	public event FingerLiftedEventHandler FingerLiftedEvent;

	private bool tracking;

	private void Update()
	{
		if (Input.touchCount == 0)
		{
			if (tracking)
			{
				Lift();
			}
			return;
		}
		Touch touch = Input.GetTouch(0);
		Vector3 drag = Drag(touch.position);
		if (touch.phase == TouchPhase.Began)
		{
			// The rim is inside, float rounding aside.
			tracking = drag.magnitude <= 1.0001f;
		}
		if (!tracking)
		{
			return;
		}
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			Lift();
			return;
		}
		if (drag.magnitude > 1f)
		{
			drag = drag.normalized;
		}
		if (JoystickMovedEvent != null)
		{
			JoystickMovedEvent(drag);
		}
	}

	private void OnDisable()
	{
		tracking = false;
	}

	private Vector3 Drag(Vector2 screenPoint)
	{
		Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
		Vector3 centre = transform.position;
		return new Vector3(world.x - centre.x, world.y - centre.y, 0f) / radius;
	}

	private void Lift()
	{
		tracking = false;
		if (FingerLiftedEvent != null)
		{
			FingerLiftedEvent();
		}
	}
}

/*
 * Turns the first touch into messages. A touch whose ray hits an action-layer object within 10
 * units sends that object down, up, stay or exit messages by phase. A touch over empty space is a
 * swipe: its start and end points become a direction sent to inputProcess. Objects hit last frame
 * but not this one get an exit message, and two Escape presses within DOUBLE_TOUCH_SPEED quit.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchManager : MonoBehaviour
{
    public Camera mainCamera;
    public LayerMask actionLayer;
    public GameObject inputProcess;
    private List<GameObject> _newTouchList = new List<GameObject>();
    private GameObject[] _oldTouchList;
    private RaycastHit _hit;

	private Vector3 touchedPosition;
	private bool dragAndDrop;

    // Detect double touch quit app
    float prevTime;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// The first press only stores the time; a second press inside the window quits.
			float curTime = Time.time;
			if (curTime - prevTime < Constant.DOUBLE_TOUCH_SPEED)
				Application.Quit();
			else
				prevTime = curTime;
        }

        if (Input.touchCount > 0)
        {
            // Keeps last frame's hits to compare against this frame's.
            _oldTouchList = new GameObject[_newTouchList.Count];
            _newTouchList.CopyTo(_oldTouchList);
            _newTouchList.Clear();

            Touch touch = Input.touches[0];
            Ray ray = mainCamera.ScreenPointToRay(touch.position);

            if (Physics.Raycast(ray, out _hit, 10, actionLayer))
            {
                GameObject hitObject = _hit.transform.gameObject;
                _newTouchList.Add(hitObject);
                if (touch.phase == TouchPhase.Began) 
				{
					hitObject.SendMessage(Constant.TOUCH_DOWN_TRIGGER, hitObject, SendMessageOptions.DontRequireReceiver);
				}
                if (touch.phase == TouchPhase.Ended) 
				{
					hitObject.SendMessage(Constant.TOUCH_UP_TRIGGER, hitObject, SendMessageOptions.DontRequireReceiver);
				}
                if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) 
				{
					hitObject.SendMessage(Constant.TOUCH_STAY_TRIGGER, hitObject, SendMessageOptions.DontRequireReceiver);
				}
                if (touch.phase == TouchPhase.Canceled) 
				{
					hitObject.SendMessage(Constant.TOUCH_EXIT_TRIGGER, hitObject, SendMessageOptions.DontRequireReceiver);
				}
            } else {
				if(touch.phase == TouchPhase.Began)
				{
					// A swipe starts only from a Began touch over empty space.
					touchedPosition = touch.position;
				} else if(touch.phase == TouchPhase.Ended)
				{
					forwardAction(touchedPosition, touch.position);
				}
			}

            foreach (GameObject obj in _oldTouchList) {
                if (!_newTouchList.Contains(obj))
				{
                    // This exit message carries the last hit point, while the others carry the
                    // object.
                    obj.SendMessage(Constant.TOUCH_EXIT_TRIGGER, _hit.point, SendMessageOptions.DontRequireReceiver);
				}
            }
        }
    }

	// Enforce moving direction from gesture to target
	private void forwardAction(Vector3 firstPos, Vector3 secondPos)
	{
		// The axis with the larger change wins, and ties go vertical. A swipe from (100,200) to
		// (180,230) changes x by 80 and y by 30, so it sends Right. Screen y grows upward, so a
		// rising swipe is Up.
		bool isXAxis = (Mathf.Abs(firstPos.x - secondPos.x) > Mathf.Abs(firstPos.y - secondPos.y));

		EDirection direction = EDirection.Right;
		if(isXAxis)
		{
			if(firstPos.x < secondPos.x)
			{
				direction = EDirection.Right;
			} else {
				direction = EDirection.Left;
			}
		} else {
			if(firstPos.y < secondPos.y)
			{
				direction = EDirection.Up;
			} else {
				direction = EDirection.Down;
			}
		}

		inputProcess.SendMessage(Constant.MOVE_ACTION_TRIGGER, direction, SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Share button placed in the slot just left of centre. Pressing enlarges it by 5%, and releasing
 * restores its scale, plays a tap and sends a screenshot-share message to the object named
 * FacebookManager.
 */
using UnityEngine;

public class ShareBtnCtrl : MonoBehaviour {

	private Vector3 os;

	void Awake() {
		float height = Screen.height;
		float width = Screen.width;
		float orthographicHeight = Camera.main.orthographicSize * 2f;
		float orthographicWidth = orthographicHeight * width / height;
		
		float pad = (orthographicWidth - transform.localScale.x * 4) / 4;
		// This is the negative of ResetBtnCtrl's x, so with the same numbers it sits at -1.25,
		// mirrored across the centre.
		transform.position = new Vector3 (- (pad + transform.localScale.x) / 2, transform.position.y, transform.position.z);
	}

	public void OnTouchDown(GameObject obj) {
		os = transform.localScale;
		this.transform.localScale *= 1.05f;
	}

	public void OnTouchUp(GameObject button) {
		this.transform.localScale = os;
		// SendMessage dispatches by method name, and DontRequireReceiver lets it pass silently
		// when no component has that method.
		GameObject.Find ("AudioManager").SendMessage ("PlaySound", "au_tap", 
		                                              SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("FacebookManager").SendMessage ("FBTakeScreenshotShare",
		                                              SendMessageOptions.DontRequireReceiver);
	}
}

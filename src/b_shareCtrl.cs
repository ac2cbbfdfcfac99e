/*
 * Share button on an overlay panel. Pressing enlarges it by 5%, and releasing restores its scale,
 * plays a tap and sends a screenshot-share message, both by object name.
 */
using UnityEngine;

public class b_shareCtrl : MonoBehaviour {

	private Vector3 os;

	public void OnTouchDown(GameObject obj) {
		os = transform.localScale;
		this.transform.localScale *= 1.05f;
	}

	public void OnTouchUp(GameObject button) {
		this.transform.localScale = os;
		GameObject.Find ("AudioManager").SendMessage ("PlaySound", "au_tap", 
		                                              SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("FacebookManager").SendMessage ("FBTakeScreenshotShare",
		                                              SendMessageOptions.DontRequireReceiver);
	}
}

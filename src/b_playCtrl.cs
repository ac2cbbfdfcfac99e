/*
 * Play button on an overlay panel. Pressing enlarges it by 5%. Releasing restores its scale, moves
 * the panel, plays a tap through AudioManager, and asks GameManager to prepareGame(true) through
 * name-based SendMessage.
 */
using UnityEngine;

public class b_playCtrl : MonoBehaviour {

	private Vector3 os;

	public void OnTouchDown(GameObject obj) {
		os = transform.localScale;
		this.transform.localScale *= 1.05f;
	}

	public void OnTouchUp(GameObject button) {
		this.transform.localScale = os;

		// Shifting transform.root by 20 on z moves the whole panel, not just this button.
		this.transform.root.localPosition += new Vector3(0, 0, 20);
		GameObject.Find ("AudioManager").SendMessage ("PlaySound", "au_tap", 
		                                              SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("GameManager").SendMessage("prepareGame", true, 
		                                            SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Pressing enlarges the button by 5%; releasing restores its scale and opens
 * Constant.MARKET_LINK_PLAY.
 */
using UnityEngine;

public class b_voteCtrl : MonoBehaviour {

	private Vector3 os;
	
	public void OnTouchDown(GameObject obj) {
		os = transform.localScale;
		this.transform.localScale *= 1.05f;
	}
	
	public void OnTouchUp(GameObject button) {
		this.transform.localScale = os;

		Application.OpenURL (Constant.MARKET_LINK_PLAY);
	}
}

/*
 * Reset button: on press it grows by 5% unless disabled. On release it restores its size, plays a
 * tap, tells GameManager to reset the level, and shows an interstitial every time.
 */
using UnityEngine;

using DORDAVIO.Draw;
using Framework.Util;

public class ResetBtnCtrl : MonoBehaviour {

	private Vector3 os;
	private GameManager manager;
	private AdsManager adManager;

	void Awake() {
		float height = Screen.height;
		float width = Screen.width;
		float orthographicHeight = Camera.main.orthographicSize * 2f;
		float orthographicWidth = orthographicHeight * width / height;
		
		// pad is the width left over after four buttons of this size, split four ways. For
		// example, a visible width of 10 and a scale of 1.5 give pad 1 and x = 1.25, the slot just
		// right of centre.
		float pad = (orthographicWidth - transform.localScale.x * 4) / 4;
		transform.position = new Vector3 ((pad + transform.localScale.x) / 2, transform.position.y, transform.position.z);
		manager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		adManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
	}

	public void OnTouchDown(GameObject button) {
		// The scale is stored on each press so that release can undo the 5% enlargement.
		os = transform.localScale;

		ButtonUV btnUV = button.GetComponent<ButtonUV> ();
		if (btnUV.State != ButtonStatus.Disable) {
			this.transform.localScale *= 1.05f;
		}
	}

	public void OnTouchUp(GameObject button) {
		ButtonUV btnUV = button.GetComponent<ButtonUV> ();
		if (btnUV.State != ButtonStatus.Disable) {
			this.transform.localScale = os;
			manager.PlaySound ("au_tap");
			manager.doReset ();
			adManager.ShowInterstitial ();
		}
	}
}

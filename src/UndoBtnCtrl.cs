/*
 * Undo button placed in the rightmost of four slots. Pressing enlarges it by 5% unless disabled.
 * Releasing restores its scale, plays a tap and calls GameManager.Undo.
 */
using UnityEngine;

using DORDAVIO.Draw;
using Framework.Util;

public class UndoBtnCtrl : MonoBehaviour {

	private int count = 0;
	private Vector3 os;
	private GameManager manager;
	private AdsManager adManager;

	void Awake() {
		float height = Screen.height;
		float width = Screen.width;
		float orthographicHeight = Camera.main.orthographicSize * 2f;
		float orthographicWidth = orthographicHeight * width / height;
		
		float pad = (orthographicWidth - transform.localScale.x * 4) / 4;
		// With a visible width of 10, a scale of 1.5 and pad 1, x = 3.75, one slot (pad + scale =
		// 2.5) right of ResetBtnCtrl's 1.25.
		transform.position = new Vector3 ((orthographicWidth - pad - transform.localScale.x) / 2, transform.position.y, transform.position.z);
		manager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		adManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
	}

	public void OnTouchDown(GameObject button) {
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
			manager.Undo ();

			if (count % 2 == 1) {
				adManager.ShowInterstitial ();
			}
			// count cycles 0, 1, 2, 1, 2, so an interstitial appears on every second accepted
			// undo, starting with the second.
			count = count % 2 + 1;
		}
	}
}

/*
 * Moves to the next level when its button is released: it plays a tap, increments
 * GameManager.Level, saves the level, clears the saved board config so the level starts fresh, and
 * rebuilds the game. Nothing happens while GameState is locked or the button is disabled.
 */
using UnityEngine;

using DORDAVIO;
using DORDAVIO.Utils;
using DORDAVIO.Draw;
using Framework.Util;

public class NextBtnCtrl : MonoBehaviour {

	private int count = 0;
	private GameManager manager;
	private AdsManager adManager;

	void Start() {
		manager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		adManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
	}

	public void OnTouchUp(GameObject button) {
		if (GameState.Instance.Lock) {
			return;
		}
		
		ButtonUV btnUV = button.GetComponent<ButtonUV> ();
		if (btnUV.State != ButtonStatus.Disable) {
			manager.PlaySound ("au_tap");
			
			manager.Level++;
			PlayerPrefs.SetInt(Constant.PREFS_SAVED_LEVEL, manager.Level);
			PlayerPrefs.SetString(Constant.PREFS_CONFIG_KEY, null);
			manager.prepareGame (true);
			if (count % 2 == 1) {
				adManager.ShowInterstitial ();
			}
			// count cycles 0, 1, 2, 1, 2, so an interstitial appears on every second accepted tap,
			// starting with the second.
			count = count % 2 + 1;
		}
	}
}

/*
 * Solve button that positions itself on Start and, on release, asks GameManager to run doSolve,
 * but only for levels with a nonzero flag stored in PlayerPrefs.
 */
using UnityEngine;

using DORDAVIO.Draw;
using DORDAVIO.Utils;

public class SolveBtnCtrl : MonoBehaviour {
	
	void Start () {
		float height = Screen.height;
		float width = Screen.width;
		float orthographicHeight = Camera.main.orthographicSize * 2f;
		float orthographicWidth = orthographicHeight * width / height;

		// With a visible width of 10, x = (2 - 10) / 6 ≈ -1.33.
		this.gameObject.transform.position = new Vector3 ((2f - orthographicWidth) / 6, 
		                                                  this.gameObject.transform.position.y, 
		                                                  this.gameObject.transform.position.z);
	}

	public void OnTouchUp(GameObject button) {
		int level = PlayerPrefs.GetInt (Constant.PREFS_SAVED_LEVEL, 1);
		// The key is what Md5Encoder.Instance.Encode returns for the level and MD5_BILL. A missing
		// key reads as 0, so doSolve runs only after a nonzero value has been stored for this
		// level.
		int solveLevel = PlayerPrefs.GetInt(Md5Encoder.Instance.Encode (level, Constant.MD5_BILL));
		if (solveLevel == 0) {
			return;
		}

		GameObject.Find ("GameManager").SendMessage ("doSolve", 
		                                             SendMessageOptions.DontRequireReceiver);
	}
}

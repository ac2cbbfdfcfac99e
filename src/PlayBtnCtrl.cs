/*
 * Start-screen button: pressing sets its toggle graphic, and releasing clears it and loads the
 * Game scene. Pressing Escape in this scene quits the application.
 */
using UnityEngine;

using DORDAVIO.Draw;

public class PlayBtnCtrl : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	public void OnTouchUp(GameObject button) {
		ToggleUV btnUV = button.GetComponent<ToggleUV> ();
		btnUV.Toggle = false;

		Application.LoadLevel ("Game");
	}

	public void OnTouchDown(GameObject btn) {
		ToggleUV btnUV = btn.GetComponent<ToggleUV> ();
		btnUV.Toggle = true;
	}
}

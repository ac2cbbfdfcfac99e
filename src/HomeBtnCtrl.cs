/*
 * Places a home button in the first of four equal slots across an orthographic camera's width,
 * enlarges it while pressed, and on release saves and loads the Home scene.
 */
using UnityEngine;

public class HomeBtnCtrl : MonoBehaviour 
{
	Vector3 oldScale;
	
	void Awake()
	{
		float screenH = Screen.height;
		float screenW = Screen.width;
		
		float cameraH = Camera.main.orthographicSize * 2;
		float cameraW = cameraH * screenW / screenH;
		
		// Room left after four button widths, split into four gaps. For example size 5 at 16:9
		// gives width 17.78; scale 2 gives padding 2.44 and x -6.67, half a gap plus half a button
		// in from the left edge at -8.89.
		float padding = (cameraW - transform.localScale.x * 4.0f) / 4.0f;
		
		transform.position = new Vector3((padding + transform.localScale.x - cameraW)/ 2,transform.position.y, transform.position.z);
	}
	
	public void OnTouchDown(GameObject obj)
	{
		oldScale = transform.localScale;
		transform.localScale *= 1.05f;
	}
	
	public void OnTouchUp(GameObject button)
	{
		transform.localScale = oldScale;
		GameObject.Find("AudioManager").SendMessage("PlaySound", "au_tap", SendMessageOptions.DontRequireReceiver);
		// SendMessage runs synchronously, so saving finishes before LoadLevel changes the scene.
		GameObject.Find("GameManager").SendMessage("saveData", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel("Home");
	}
}

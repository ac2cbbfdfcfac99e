/*
 * Loads an ad at start; on Escape it quits unless the ad wrapper handles the press.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start()
	{
		StartApp.StartAppWrapper.loadAd();
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			{
				exit();
			}
		}
	}
	
	private void exit()
	{
		Application.Quit();
	}
}

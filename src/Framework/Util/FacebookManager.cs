using UnityEngine;
using System.Collections;
using System.IO;

using Facebook;

namespace Framework.Util
{
	/// <summary>
	/// Posts a screenshot of the game on Facebook; the share buttons send it FBTakeScreenshotShare.
	/// </summary>
	public class FacebookManager : MonoBehaviour
	{
		private string SCREENSHOT_NAME = "screenshot.png";

		public void FBTakeScreenshotShare() {
			StartCoroutine (ieTakeScreenshotShare ());
		}

		IEnumerator ieTakeScreenshotShare() {
			Application.CaptureScreenshot (SCREENSHOT_NAME);
			// The screenshot is written once the frame has been drawn.
			yield return null;

			WWWForm form = new WWWForm ();
			form.AddBinaryData ("image", File.ReadAllBytes (Application.persistentDataPath + "/" + SCREENSHOT_NAME), SCREENSHOT_NAME);
			FB.API ("me/photos", HttpMethod.POST, OnShared, form);
		}

		private void OnShared(FBResult result) {
			if (result.Error != null) {
				Debug.Log ("ERR: " + result.Error);
			}
		}
	}
}

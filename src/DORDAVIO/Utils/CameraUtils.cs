/*
 * Lazily created shared helper that reads screen proportions and the main camera's visible width.
 */
using UnityEngine;

namespace DORDAVIO.Utils {
    public class CameraUtils {
public CameraUtils() {
}

private static CameraUtils _instance = null;
public static CameraUtils Instance {
            get {
	        _instance = (_instance == null) ? new CameraUtils() : _instance;
	        return _instance;
	}
}

        public float getDisplayAspectRatio() {
            return ((float)Screen.width) / Screen.height;
        }
        
        /// <summary>
        /// For an orthographic main camera, the visible height is twice orthographicSize, scaled by
        /// the screen aspect. Size 5 on a 1920x1080 screen gives about 17.8 units.
        /// </summary>
        public float getCameraWidth() {
            float h = Camera.main.orthographicSize*2;
            return h * Screen.width / Screen.height;
        }
    }
}

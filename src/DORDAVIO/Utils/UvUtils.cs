/*
 * Converts a pixel rectangle on a texture, measured from the top-left, into a UVZone measured from
 * the bottom-left in 0-to-1 units, and from there into corner points. The Material overloads take
 * the size from the material's main texture. The point methods return null whenever getUvZone
 * does.
 */
using UnityEngine;
using DORDAVIO.Entity;

namespace DORDAVIO.Utils {
    public class UvUtils {
public UvUtils() {}
        private static UvUtils _instance;
public static UvUtils Instance
        {
        	get {
        		if (_instance == null) {
        		    _instance = new UvUtils();
        		}
                    	return _instance;
        	}
	}

        /// <summary>
        /// Returns null for a non-positive texture size or a top-left corner outside the texture. A
        /// rectangle running past the right or bottom edge is cut at that edge. Example: a 256x128
        /// texture with top-left (64, 32) and size 64x32 gives bottom-left (0.25, 1 - 64/128 = 0.5)
        /// and size 0.25 by 0.25.
        /// </summary>
        public UVZone getUvZone(ImageZone imgRect, Vector2 texSize) {
            if (texSize.x <= 0 || texSize.y <= 0 || imgRect.topLeftPosition.x > texSize.x || imgRect.topLeftPosition.y > texSize.y) {
                return null;
            }

            float height = (imgRect.topLeftPosition.y + imgRect.height) > texSize.y ? (texSize.y - imgRect.topLeftPosition.y) : imgRect.height;
            float width = (imgRect.topLeftPosition.x + imgRect.width) > texSize.x ? (texSize.x - imgRect.topLeftPosition.x) : imgRect.width;
            // The y axis is flipped: the rectangle's bottom edge in pixels is top-left y plus
            // height, measured from the top, and its UV is 1 minus that fraction.
            Vector2 bottomLeftPoint = new Vector2(imgRect.topLeftPosition.x / texSize.x,
                                                  1 - (imgRect.topLeftPosition.y + height) / texSize.y);

            return new UVZone(bottomLeftPoint, width / texSize.x, height / texSize.y);
        }

        public UVZone getUvZone(ImageZone imgRect, Material material) {
            Vector2 texSize = new Vector2(material.mainTexture.width, material.mainTexture.height);
            return getUvZone(imgRect, texSize);
        }

        public Vector2[] getUvPoints(ImageZone imgRec, Vector2 texSize) {
            UVZone UVRect = getUvZone(imgRec, texSize);
            if (UVRect != null) {
                return UVRect.getUVPoints();
            } else {
                return null;
            }
        }

        public Vector2[] getUvPoints(ImageZone imgRec, Material material) {
            UVZone UVRect = getUvZone(imgRec, material);
            if (UVRect != null) {
                return UVRect.getUVPoints();
            } else {
                return null;
            }
        }
    }
}

/*
 * Holds a rectangle in normalised texture coordinates as its bottom-left point and size, and
 * returns its four corners with the far edges clipped at 1.
 */
using UnityEngine;

namespace DORDAVIO.Entity {
    [System.Serializable]
    public class UVZone {
        public float width;
        public float height;
        public Vector2 bottomLeftPoint = Vector2.zero;
        
        public UVZone(Vector2 bottomLeftPoint, float width, float height) {
            this.bottomLeftPoint = bottomLeftPoint;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Corners come out as bottom-left, top-right, bottom-right, top-left. An edge running past
        /// 1 is shortened to end at 1: bottomLeftPoint.x of 0.8 with width 0.4 gives an x extent of
        /// 0.2.
        /// </summary>
        public Vector2[] getUVPoints() {
            Vector2[] points = new Vector2[4];

            points[0] = bottomLeftPoint;

            float x = (bottomLeftPoint.x + width) > 1 ? (1 - bottomLeftPoint.x) : width;
            float y = (bottomLeftPoint.y + height) > 1 ? (1 - bottomLeftPoint.y) : height;

            points[1] = points[0] + new Vector2(x, y);
            points[2] = points[0] + new Vector2(x, 0);
            points[3] = points[0] + new Vector2(0, y);

            return points;
        }

        /// <summary>
        /// Returns one corner, in the same order as getUVPoints; any index outside 0 to 3 gives
        /// Vector2.zero.
        /// </summary>
        public Vector2 getUVPoint(int i) {
            float x = (bottomLeftPoint.x + width) > 1 ? (1 - bottomLeftPoint.x) : width;
            float y = (bottomLeftPoint.y + height) > 1 ? (1 - bottomLeftPoint.y) : height;

            switch(i) {
                case 0:
                    return bottomLeftPoint;
                case 1:
                    return bottomLeftPoint + new Vector2(x, y);
                case 2:
                    return bottomLeftPoint + new Vector2(x, 0);
                case 3:
                    return bottomLeftPoint + new Vector2(0, y);
                default:
                    return Vector2.zero;
            }
        }
    }
}

/*
 * Holds an integer pixel rectangle as its top-left corner, width and height, built either from a
 * corner and a size or from two opposite corners.
 */
using UnityEngine;

namespace DORDAVIO.Entity {
    [System.Serializable]
    public class ImageZone {
        public int width;
        public int height;
        public Vector2 topLeftPosition = Vector2.zero;
        
        public ImageZone(Vector2 TopLeftPoint, int width, int height) {
            topLeftPosition = TopLeftPoint;
            this.width = width;
            this.height = height;
        }

        public ImageZone(int topLeftPointX, int topLeftPointY, int width, int height) {
            topLeftPosition = new Vector2(topLeftPointX, topLeftPointY);
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Fills the fields only when the points differ on both axes; otherwise the zone stays at
        /// zero size at the origin. Example: (10, 20) and (4, 30) give width 6, height 10 and
        /// top-left (4, 20); sizes are truncated to int.
        /// </summary>
        public ImageZone(Vector2 firstPoint, Vector2 oppositePoint) {
            if (firstPoint.x != oppositePoint.x && firstPoint.y != oppositePoint.y) {
                width = (int)Mathf.Abs(firstPoint.x - oppositePoint.x);
                height = (int)Mathf.Abs(firstPoint.y - oppositePoint.y);

                topLeftPosition = new Vector2(Mathf.Min(firstPoint.x, oppositePoint.x),
                                              Mathf.Min(firstPoint.y, oppositePoint.y));
            }
        }
    }
}

// Stand-in for the engine's RectTransform (not the real engine): a screen rectangle in pixels whose position is its pivot point.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        // (0.5, 0.5) puts position at the centre; (1, 0) at the bottom-right corner.
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        // Offset from the parent, kept as localPosition x and y.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public static class RectTransformUtility
    {
        // A screen-space rectangle: always hit; local is the point relative to the pivot, in the rect's own units.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            Vector2 p;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
            float x = p.x / rect.sizeDelta.x + rect.pivot.x, y = p.y / rect.sizeDelta.y + rect.pivot.y;
            return x >= 0f && x <= 1f && y >= 0f && y <= 1f;
        }
    }
}

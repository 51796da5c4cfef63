// Stand-in for the Unity engine: RectTransform, a plain holder of the UI layout values.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition, sizeDelta = new Vector2(100f, 100f);

		public Vector2 offsetMin
		{
			get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
			set
			{
				Vector2 o = offsetMin, d = new Vector2(value.x - o.x, value.y - o.y);
				sizeDelta = new Vector2(sizeDelta.x - d.x, sizeDelta.y - d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * (1f - pivot.x), anchoredPosition.y + d.y * (1f - pivot.y));
			}
		}
		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y)); }
			set
			{
				Vector2 o = offsetMax, d = new Vector2(value.x - o.x, value.y - o.y);
				sizeDelta = new Vector2(sizeDelta.x + d.x, sizeDelta.y + d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * pivot.x, anchoredPosition.y + d.y * pivot.y);
			}
		}
		public Rect rect
		{
			get
			{
				RectTransform p = parent as RectTransform;
				float pw = p == null ? Screen.width : p.rect.width, ph = p == null ? Screen.height : p.rect.height;
				float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pw, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ph;
				return new Rect(w, h);
			}
		}
	}
}

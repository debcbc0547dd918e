using UnityEngine;

public class UIFitToChildren : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// GetComponentsInChildren also returns this object's own RectTransform and deeper
		// descendants; only the direct children's heights are summed.
		RectTransform[] rects = GetComponentsInChildren<RectTransform> ();

		float totalHeight = 0;

		foreach (RectTransform rect in rects) {
			if (rect.parent == transform) {
				totalHeight += rect.sizeDelta.y;
			}
		}

		RectTransform rt = GetComponent<RectTransform> ();
		// Only the height changes; the width is kept. Example: children 40 and 60 give 100,
		// whatever the own height was.
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, totalHeight);
	}
}

using UnityEngine;

public class UIFitToChildren : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// GetComponentsInChildren also returns this object's own RectTransform, so its current
		// height is part of the sum.
		RectTransform[] rects = GetComponentsInChildren<RectTransform> ();

		float totalHeight = 0;

		foreach (RectTransform rect in rects) {
			totalHeight += rect.sizeDelta.y;
		}

		RectTransform rt = GetComponent<RectTransform> ();
		// Only the height changes; the width is kept. Example: own 100 plus children 40 and 60
		// gives 200, so the height is set to 100.
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, totalHeight / 2 );
	}
}

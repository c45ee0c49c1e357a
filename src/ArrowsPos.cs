using UnityEngine;

// The arrow drawn on the bow.
public class ArrowsPos : MonoBehaviour {

	public static ArrowsPos arPos;

	void Awake() {
		arPos = this;
	}

	public void hideArrow() {
		GetComponent<SpriteRenderer>().enabled = false;
	}
}

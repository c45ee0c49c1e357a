/*
 * Activates the assigned stories popup on request, through the static Instance set in Awake.
 */
using UnityEngine;

public class StoriesMenu : MonoBehaviour {

	public static StoriesMenu Instance;

	public GameObject storiesPopup;

	void Awake() {
		Instance = this;
	}

	public void showStoriesPopup() {
		storiesPopup.SetActive(true);
	}
}

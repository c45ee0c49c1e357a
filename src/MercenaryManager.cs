/*
 * Activates the assigned mercenary object on request, through the static Instance set in Awake.
 */
using UnityEngine;

public class MercenaryManager : MonoBehaviour {

	public static MercenaryManager Instance;

	public GameObject mercenary;

	void Awake() {
		Instance = this;
	}

	public void selectMercenary() {
		mercenary.SetActive(true);
	}
}

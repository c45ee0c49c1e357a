/*
 * Shows one of two promotion popups, picked by the type last passed to setPromoType.
 */
using UnityEngine;

public class PromotionManager : MonoBehaviour {

	public static PromotionManager Instance;

	public int TYPE_A = 1;
	public int TYPE_B = 2;

	public GameObject promoPopupA;
	public GameObject promoPopupB;

	private int promoType; // none until GameCenter sets it

	void Awake() {
		Instance = this;
	}

	public void setPromoType(int _type) {
		promoType = _type;
	}

	public void showPromotion() {
		// A type matching neither field, such as the initial 0 with the default values, shows
		// nothing.
		if(promoType == TYPE_A) {
			promoPopupA.SetActive(true);
		} else if(promoType == TYPE_B) {
			promoPopupB.SetActive(true);
		}
	}
}

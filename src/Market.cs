using UnityEngine;

public class Market : MonoBehaviour {

	public static Market Instance;

	public Canvas spShopCanvas;

	void Awake() {
		Instance = this;
	}

	// Too few soul points to pay: open the soul-point shop.
	public void paymentCallToSpShop() {
		spShopCanvas.enabled = true;
	}
}

/*
 * Found by tag; while isShopOpen is true, movers such as Advance hold still.
 */
using UnityEngine;

public class IngameShop : MonoBehaviour {

	public bool isShopOpen;
}

/*
 * Sets the menu subtitle from the localization table: 1 gives the game modes text, 2 the vault
 * text, and any other number leaves it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationMainMenu : MonoBehaviour {

	public Text subTitle;

	// 1 = game modes, 2 = vault.
	public void setSubTitleLang(int _type) {
		if(_type == 1) {
			subTitle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MainMenu.GameModes");
		} else if(_type == 2) {
			subTitle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MainMenu.Vault");
		}
	}
}

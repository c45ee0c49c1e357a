using UnityEngine;

public class LifeManager : MonoBehaviour {

	public static LifeManager lifeMngr;

	public int lives = 3;
	public int maxLives; // the full count, taken from lives at Start (Coronya refills to it)

	private Hero hero;

	void Awake() {
		lifeMngr = this;
	}

	void Start() {
		maxLives = lives;
		hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
	}

	// At no lives the hero dies once and the revive dialog opens with its countdown.
	public void decreaseLife() {
		if(hero.isDead) {
			return;
		}
		lives--;
		if(lives > 0) {
			return;
		}

		hero.isDead = true;
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			Knight.knight.hasDied();
		}
		PauseManager.pauseMngr.gameOverText.enabled = true;

		AdvertisementManager.Instance.showAdDialog(AdvertisementManager.TYPE_REVIVE, AdvertisementManager.TYPE_AD_VIDEO,
												   AdvertisementManager.TYPE_SP, AdvertisementManager.Instance.spReviveCost);
		AdvertisementManager.Instance.InvokeRepeating("decreaseTime", 1f, 1f);
	}
}

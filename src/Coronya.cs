/*
 * Revives the hero after an ad. It refills LifeManager's lives to maxLives, clears isDead and sets
 * idle, then plays the knight or archer idle animation according to the selected character.
 */
using UnityEngine;

public class Coronya : MonoBehaviour {

	public static Coronya Instance;

	void Awake() {
		Instance = this;
	}

	// Stands the hero up again with full lives.
	public void reviveByAd() {
		Hero hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
		LifeManager.lifeMngr.lives = LifeManager.lifeMngr.maxLives;
		hero.isDead = false;
		hero.setIdle();
		if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			hero.playAnim("knightIdle1");
		} else {
			hero.playAnim("idle");
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

public class BossLifeManager : MonoBehaviour {

	public static BossLifeManager Instance;

	public int maxLife = 12;
	public Image lifeBar;

	void Awake() {
		Instance = this;
	}

	public int getMaxLife() {
		return maxLife;
	}

	public void getReady() {
		lifeBar.gameObject.SetActive(true);
		lifeBar.fillAmount = 1;
	}

	// Lowers the bar by one point from the life the boss had before the hit.
	public void decreaseLife(int _lifeBeforeHit) {
		lifeBar.fillAmount = (_lifeBeforeHit - 1) / (float)maxLife;
	}
}

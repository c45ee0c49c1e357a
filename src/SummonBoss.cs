using UnityEngine;

// The bosses hit by summons only; one life point per BossLifeManager.decreaseLife, as BossBigBat.
public class SummonBoss : MonoBehaviour {

	private int life;
	private bool isDead;

	protected void Start() {
		life = BossLifeManager.Instance.getMaxLife();
	}

	public void hitBossWithSummon(int _damage) {
		for(int i = 0; i < _damage && !isDead; i++) {
			BossLifeManager.Instance.decreaseLife(life);
			life--;
			if(life <= 0) {
				isDead = true;
				GetComponent<Boss>().bossDead();
			}
		}
	}
}

/*
 * Plays sound effects for other scripts through the static Instance, which Awake sets, so it
 * points at the last copy to wake. Each method calls Play on one AudioSource assigned in the
 * inspector. Play restarts a clip that is already playing, so an effect never overlaps itself,
 * while separate sources such as damage and damage2 can sound together. A source left unassigned
 * makes its method throw.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

	public static SoundEffects Instance;

	public AudioSource achievement;
	public AudioSource bossThrow;
	public AudioSource buttonAction;
	public AudioSource damage;
	public AudioSource damage2;
	public AudioSource itemBuy;
	public AudioSource shoot;
	public AudioSource trollRock;
	public AudioSource bossDead;
	public AudioSource bossReflect;
	public AudioSource kinaPower;
	public AudioSource knightAttack;
	public AudioSource mageAtk;
	public AudioSource mainTitleSlash;
	public AudioSource soulCaught;

	void Awake() {
		Instance = this;
	}

	public void PlayAchievement() {
		achievement.Play();
	}

	public void PlayBossThrow() {
		bossThrow.Play();
	}

	public void PlayButtonAction() {
		buttonAction.Play();
	}

	public void PlayDamage() {
		damage.Play();
	}

	public void PlayDamage2() {
		damage2.Play();
	}

	public void PlayItemBuy() {
		itemBuy.Play();
	}

	public void PlayShoot() {
		shoot.Play();
	}

	public void PlayTrollRock() {
		trollRock.Play();
	}

	public void playBossDead() {
		bossDead.Play();
	}

	public void playBossReflect() {
		bossReflect.Play();
	}

	public void playKinaPowerSound() {
		kinaPower.Play();
	}

	public void playKnightAttack() {
		knightAttack.Play();
	}

	public void playMageAtk() {
		mageAtk.Play();
	}

	public void playMainTitleSlash() {
		mainTitleSlash.Play();
	}

	public void playSoulCaught() {
		soulCaught.Play();
	}
}

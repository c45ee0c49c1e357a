/*
 * Swaps the sprite on the hero's child tagged "Weapon" between idle, attack and air images, and
 * clears it each frame while the hero is defeated, dead, victorious, drinking, doing SS or getting
 * ready. When the selected character is the knight, setIdle and hide also show or hide the
 * knight's shield.
 */
using UnityEngine;

public class HeroWeapon : MonoBehaviour {

	private Hero hero;
	public Sprite idle, atk, air;
	private SpriteRenderer sprFace;

    void Awake () {
		hero = GetComponent<Hero>();
		Transform[] allTransforms = this.gameObject.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes this object itself; the first transform tagged "Weapon"
		// wins and the search stops there.
		foreach(Transform trans in allTransforms){
			if(trans.gameObject.tag == "Weapon"){
				sprFace = trans.gameObject.GetComponent<SpriteRenderer>();
				break;
			}
		}
    }

    void Start () {
		setIdle();
    }

    public void setIdle(){
		sprFace.sprite = idle;
        if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
            Knight.knight.showShield();
        }
	}

	public void setAtk(){
		sprFace.sprite = atk;
	}

	public void setAir(){
		sprFace.sprite = air;
	}

	public void hide(){
		sprFace.sprite = null;
        if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
            Knight.knight.hideShield();
        }
    }

    void Update () {
		if(hero.isDefeated || hero.isDead || hero.isVictory) {
			hide();
		} else if(hero.isDrinking || hero.isDoingSS || hero.isGettingReady) {
			hide();
		}
	}
}

/*
 * Drives the knight's melee combat through the static Knight.knight instance. Start finds the nine
 * weapon children, fills weaponList, shows only the weapon matching WarcherGame.currentWeaponId
 * and equips the shield chosen by WarcherGame.currentShieldId. Input is expected to call
 * prepareAttack and then attack. Each call routes by weapon ID to that weapon's KnightWeapon,
 * while attack also enforces the cooldown, fires a KnightPowerShooter power during a full combo
 * and plays combo particles. The shield keeps a block percentage, and shieldHit swaps in a hit
 * sprite that Update restores after hitTimeShield seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Knight : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts such as HeroWeapon and KnightPowerShooter can only reach the
    /// knight after this Awake has run.
    /// </summary>
    public static Knight knight;
    private Hero hero;

    /// <summary>
    /// Grows by Time.deltaTime in Update and is reset to zero by each successful attack.
    /// </summary>
    public float timePassedAfterAtk;

    private Transform groundDetector;
    [Header("Weapon Cooldown")]
    public float cooldown = 0.15f;
    public Animator anim;

    /// <summary>
    /// Set by prepareAttack and cleared by attack, so an attack without a prior prepare does
    /// nothing.
    /// </summary>
    private bool isAttackPrepared;

    /// <summary>
    /// Toggled by fullCombo and stopFullCombo; while true each attack also shoots a power.
    /// </summary>
    private bool canShootPower = false;

    private Transform weapon;
    private Transform weaponAxe; //metralhadora
    private Transform weaponSpear; //lanca
    private Transform weaponShovel; //pa
    private Transform weaponLongSword; //espada 3 metros
    private Transform weaponScimitar; //facao arabe
    private Transform weaponHalberd; //machado longo
    private Transform weaponDoubleAxe; //machado de 2 gumes
    private Transform weaponKatana; //katana de ninja
    
    private Transform shield;
    public bool hittedShield = false;
    private float lastHitTimeShield;
    public float hitTimeShield = 0.2f;

    public bool haveShield = false;
    public int shieldType = 0; //1 - wood, 2 - steel, 3 - imperial
    /// <summary>
    /// Percent chance, 0 to 100, that shieldBlock returns true; set by activateSield to 25, 50 or
    /// 75.
    /// </summary>
    private int blockChance = 0;

    public Sprite woodShield, woodShieldHit, steelShield, steelShieldHit, imperialShield, imperialShieldHit;

    public Transform cmbParticlesL1;
    public Transform cmbParticlesL2;

    /// <summary>
    /// Filled in Start in the same order as the weapon fields; deactivateWeapons walks it, so it
    /// must be filled before changeWeapon runs.
    /// </summary>
    public List<Transform> weaponList;

    public Animator spikes;
    public bool canShowSpikes = true;

    void Awake(){
        knight = this;
        anim = gameObject.GetComponent<Animator>();
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
    }

    void Start () {
        // Both trail particle systems start stopped and only play from attack during a full combo.
        cmbParticlesL1 = transform.Find("KnightTrailParticles");
        cmbParticlesL1.GetComponent<ParticleSystem>().Stop();
        cmbParticlesL2 = transform.Find("KnightTrailParticles2");
        cmbParticlesL2.GetComponent<ParticleSystem>().Stop();

        // On the first level the weapon ID is reset to the default before any weapon is chosen
        // below.
        if(WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
            WarcherGame.currentWeaponId = WarcherGame.WEAPON_DEFA; //coloca weapon defa se comeco o jogo
        }

		weapon = transform.Find("knightWeapon");
		weaponAxe = transform.Find("knightWeaponAxe");
		weaponSpear = transform.Find("knightWeaponSpear");
		weaponShovel = transform.Find("knightWeaponShovel");
		weaponLongSword = transform.Find("knightWeaponLongSword");
		weaponScimitar = transform.Find("knightWeaponScimitar");
		weaponHalberd = transform.Find("knightWeaponHalberd");
		weaponDoubleAxe = transform.Find("knightWeaponDoubleAxe");
		weaponKatana = transform.Find("knightWeaponKatana");

        shield = transform.Find("Shield");
        // The shield stays inactive unless activateSield finds a matching shield ID.
        shield.gameObject.SetActive(false);

        // Order matters: changeWeapon calls deactivateWeapons, which needs the filled list.
        weaponList = new List<Transform>();
        fillWeaponList();
		changeWeapon();
        activateSield();
    }

    public void fillWeaponList() {
        weaponList.Add(weapon);
        weaponList.Add(weaponAxe);
        weaponList.Add(weaponSpear);
        weaponList.Add(weaponShovel);
        weaponList.Add(weaponLongSword);
        weaponList.Add(weaponScimitar);
        weaponList.Add(weaponHalberd);
        weaponList.Add(weaponDoubleAxe);
        weaponList.Add(weaponKatana);
    }

    /// <summary>
    /// Deactivates whole GameObjects, unlike KnightWeapon.deactivateWeapon, which only disables the
    /// renderer and colliders.
    /// </summary>
    public void deactivateWeapons() {
        for(int i = 0; i < weaponList.Count; i++) {
            weaponList[i].gameObject.SetActive(false);
        }
    }

    public void activateWeapon(int _number) {
    }

    /// <summary>
    /// Spawns the power one world unit to the right, e.g. a knight at (2, 0.5) gives (3, 0.5).
    /// </summary>
    public Vector2 getPowerPosition() {
        Vector2 powerPos = transform.position;
        powerPos.x++;
        return powerPos;
    }

    /// <summary>
    /// An attack needs the cooldown to have elapsed, a prepareAttack first (isAttackPrepared) and an
    /// unpaused game. It clears isAttackPrepared, so each prepare allows one attack.
    /// </summary>
    public void attack() {        
        // With cooldown 0.15, an attack 0.1 s after the last one is ignored and the pending
        // prepare stays armed.
        if(timePassedAfterAtk < cooldown) {
            return;
        }        
        if(!isAttackPrepared) {
            return; //nao ta preparado ainda para atacar
        }
        if(PauseManager.isGamePaused) {
            return; //para os ataques par ao jogador nao atacar com o cliquee de pause
        }

        // The cooldown restarts only once every guard has passed.
        timePassedAfterAtk = 0.0f;

        KnightPowerShooter.shtr.afterShoot();
        
        if(canShootPower) {
            SoundEffects.Instance.playKinaPowerSound();
            KnightPowerShooter.shtr.shoot();
        }

        //gera particulas de combo se estiver no combo
        if(ComboManager.Instance.isFullCombo() && isActiveAndEnabled) {
            switch(ComboManager.Instance.comboLevel) {
                case 2:
                    cmbParticlesL1.GetComponent<ParticleSystem>().Play();
                    break;
                case 3:
                    cmbParticlesL2.GetComponent<ParticleSystem>().Play();
                    break;
            }
        }

        SoundEffects.Instance.playKnightAttack();
        isAttackPrepared = false;
        // Routes to the KnightWeapon of the current weapon ID; any unmatched ID falls back to the
        // default weapon.
        if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_AXE) {
            weaponAxe.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SPEAR) {
            weaponSpear.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SHOVEL) {
            weaponShovel.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_LONG_SWORD) {
            weaponLongSword.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SCIMITAR) {
            weaponScimitar.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_HALBERD) {
            weaponHalberd.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DOUBLE_AXE) {
            weaponDoubleAxe.GetComponent<KnightWeapon>().attack();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_KATANA) {
            weaponKatana.GetComponent<KnightWeapon>().attack();
        } else {
            weapon.GetComponent<KnightWeapon>().attack();
        }
    }
    
    /// <summary>
    /// Refuses while the hero is dead or defeated, or while the power shooter is still in its
    /// post-shot delay, leaving isAttackPrepared unchanged.
    /// </summary>
    public void prepareAttack() {

        if(hero.isDead || hero.isDefeated) {
            return;
        }

        if(KnightPowerShooter.shtr.isDelay) {
            return;
        }

        // Same ID-to-weapon routing as attack, so both calls reach the same KnightWeapon.
        if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_AXE) {
            weaponAxe.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SPEAR) {
            weaponSpear.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SHOVEL) {
            weaponShovel.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_LONG_SWORD) {
            weaponLongSword.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SCIMITAR) {
            weaponScimitar.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_HALBERD) {
            weaponHalberd.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DOUBLE_AXE) {
            weaponDoubleAxe.GetComponent<KnightWeapon>().prepareWeapon();
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_KATANA) {
            weaponKatana.GetComponent<KnightWeapon>().prepareWeapon();
        } else {
            weapon.GetComponent<KnightWeapon>().prepareWeapon();
        }		

		hero.setAtkPos();
        // isAttackPrepared is set only after the weapon is prepared, which arms the next attack.
        isAttackPrepared = true;
    }

    /// <summary>
    /// Hides every weapon and then activates one. In the else branch the default weapon is shown
    /// only when currentWeaponId equals WarcherGame.ARROW_DEFA; any other unmatched ID leaves all
    /// weapons inactive.
    /// </summary>
    public void changeWeapon() {
        
        deactivateWeapons();
        if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_AXE) {
            weaponAxe.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SPEAR) {
            weaponSpear.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SHOVEL) {
            weaponShovel.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_LONG_SWORD) {
            weaponLongSword.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_SCIMITAR) {
            weaponScimitar.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_HALBERD) {
            weaponHalberd.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DOUBLE_AXE) {
            weaponDoubleAxe.gameObject.SetActive(true);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_KATANA) {
            weaponKatana.gameObject.SetActive(true);
        } else {
            if(WarcherGame.currentWeaponId == WarcherGame.ARROW_DEFA) {
                weapon.gameObject.SetActive(true);
            }
        }
    }

    public void hasDied() {
        anim.Play("knightDead1");
    }

    public void WizardDefeated() {
        anim.Play("knightDefeat1");
    }
    
    public void fullCombo(){
        canShootPower = true;
    }

    /// <summary>
    /// Acts only on the default weapon, whatever weapon is current.
    /// </summary>
    public void hideWeapon() {
        weapon.GetComponent<KnightWeapon>().hideWeapon();
    }

    public void stopFullCombo() {
        canShootPower = false;
    }


    /// <summary>
    /// Blocks player control through LevelManager until deactivateSoulStrike clears the flag.
    /// </summary>
    public void activateSoulStrike() {
        anim.Play("knightSoulStrike1");
        LevelManager.Instance.isControlBlocked = true;
    }

    public void deactivateSoulStrike() {
        anim.Play("knightIdle1");
        LevelManager.Instance.isControlBlocked = false;
    }

    /// <summary>
    /// A shield hit at Time.time 10.0 with hitTimeShield 0.2 is restored on the first frame after
    /// 10.2.
    /// </summary>
    void Update () {

        if(hittedShield) {
            if(Time.time > lastHitTimeShield + hitTimeShield) {
                stopShieldHit();
            }
        }
        
        timePassedAfterAtk += Time.deltaTime;
    }
    

    /// <summary>
    /// If currentShieldId matches none of the three shields, nothing changes: the shield stays
    /// inactive, haveShield stays false and blockChance stays 0.
    /// </summary>
    public void activateSield() {
        if(WarcherGame.currentShieldId == WarcherGame.SHIELD_WOODEN) { //escudo de madeira
            shield.gameObject.SetActive(true);
            haveShield = true;
            shieldType = 1;
            blockChance = 25;
            shield.GetComponent<SpriteRenderer>().sprite = woodShield;
        } else if(WarcherGame.currentShieldId == WarcherGame.SHIELD_STEEL) { //escudo de acoo
            shield.gameObject.SetActive(true);
            haveShield = true;
            shieldType = 2;
            blockChance = 50;
            shield.GetComponent<SpriteRenderer>().sprite = steelShield;
        } else if(WarcherGame.currentShieldId == WarcherGame.SHIELD_IMPERIAL) { //escudo imperial
            shield.gameObject.SetActive(true);
            haveShield = true;
            shieldType = 3;
            blockChance = 75;
            shield.GetComponent<SpriteRenderer>().sprite = imperialShield;
        }
    }

    public bool shieldBlock() {
        if(hero.isDead || hero.isDefeated) {
            return false;
        }
        if(!haveShield) {
            return false; //nao tem escudo
        }

        // Random.Range with ints excludes the upper bound, so this draws 1 to 100; with
        // blockChance 50, draws 1 to 50 block, which is a 50% chance.
        if(Random.Range(1,101) <= blockChance) {
            return true; //blocou com o escudo
        }
        
        return false;
    }

    /// <summary>
    /// Swaps in the hit sprite and stamps the time for Update to restore it. With shieldType 0 only
    /// the flag and time change.
    /// </summary>
    public void shieldHit() {
        hittedShield = true;
        lastHitTimeShield = Time.time;
        switch(shieldType) {
            case 1: //madeira
                shield.GetComponent<SpriteRenderer>().sprite = woodShieldHit;
                break;
            case 2: //aco
                shield.GetComponent<SpriteRenderer>().sprite = steelShieldHit;
                break;
            case 3: //imperial
                shield.GetComponent<SpriteRenderer>().sprite = imperialShieldHit;
                break;
        }
    }

    /// <summary>
    /// Called from Update once the hit time has passed; restores the normal sprite for the current
    /// shield type.
    /// </summary>
    public void stopShieldHit() {
        hittedShield = false;
        switch(shieldType) {
            case 1: //madeira
                shield.GetComponent<SpriteRenderer>().sprite = woodShield;
                break;
            case 2: //aco
                shield.GetComponent<SpriteRenderer>().sprite = steelShield;
                break;
            case 3: //imperial
                shield.GetComponent<SpriteRenderer>().sprite = imperialShield;
                break;
        }
    }

    /// <summary>
    /// Toggles only the renderer, not the GameObject, and does nothing when no shield is equipped.
    /// </summary>
    public void hideShield() {
        if(haveShield) {
            shield.GetComponent<SpriteRenderer>().enabled = false;
        }        
    }

    public void showShield() {
        if(haveShield) {
            shield.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Plays the spikes once; later calls are ignored until allowSpikes re-enables them.
    /// </summary>
    public void callSpikes() {
        if(canShowSpikes) {
            canShowSpikes = false;
            spikes.Play("KinaSpikes");
        }        
    }

    public void allowSpikes() {
        canShowSpikes = true;
    }
}

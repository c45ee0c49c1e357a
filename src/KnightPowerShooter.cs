/*
 * Fires the knight's ranged power from the pool in KnightThrowPool and enforces a delay between
 * shots. Knight.attack calls afterShoot and, during a full combo, shoot. Knight.prepareAttack
 * refuses while isDelay is set. KnightWeapon.hideWeapon calls toIdle to return the hero to idle.
 */
using UnityEngine;

public class KnightPowerShooter : MonoBehaviour {
    
    public static KnightPowerShooter shtr;

    private Hero hero;

    public bool shooting;
    private float lastFireTime;

    public Vector2 startPos;

    public float shootDelay = 0.5f;
    public float afterShootDelay = 0.2f;

    public bool isDelay;

    void Awake(){
        shtr = this;
        hero = this.GetComponent<Hero>();
    }

    void OnDestroy () {
        shtr = null;
    }

    void Update(){
        // Tracked every frame so Power.toStartPos can place a new power at the hero's current
        // position.
        startPos = this.transform.position;    
        
    }

    /// <summary>
    /// If every pooled power is active, nothing fires and no delay starts.
    /// </summary>
    public void shoot() {

        GameObject power = KnightThrowPool.spPool.getPooledPower();

        if(power == null) {
            return;
        }

        power.SetActive(true);
        SoundEffects.Instance.playMageAtk();
        power.transform.position = Knight.knight.getPowerPosition();

        lastFireTime = Time.time;
        isDelay = true;
        shooting = false;
    }
    
    /// <summary>
    /// A shot at Time.time 4.0 with shootDelay 0.5 clears isDelay on the first physics step after
    /// 4.5.
    /// </summary>
    void FixedUpdate () {

        if(isDelay) {
            if(Time.time > lastFireTime + shootDelay) {
                isDelay = false;
            }
        }        
    }

    public void toIdle() {
        hero.setIdle();
    }

    public void afterShoot() {
    }
}

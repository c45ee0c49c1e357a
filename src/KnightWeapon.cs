/*
 * Each KnightWeapon hides its renderer at Start. prepareWeapon shows the idle sprite with
 * colliders off, and attack turns the colliders on and starts the move sequence that Update
 * advances. Update also hides the weapon when the hero dies or is defeated, or when it sits idle
 * without attacking. Ending the sequence calls KnightPowerShooter.shtr.toIdle, so that shooter
 * must exist.
 */
using UnityEngine;

/// <summary>
/// One melee weapon, ready while canAttack. attack clears it and steps through maxMovements
/// moves, attackTimer seconds apart, until hideWeapon re-arms it.
/// </summary>
public class KnightWeapon : MonoBehaviour {

    private Hero hero;

    /// <summary>
    /// Cleared by attack and set again only by hideWeapon, so prepare and attack calls during a
    /// swing are ignored.
    /// </summary>
    private bool canAttack = true;

    public Sprite spriteIdle, spriteAttack;

    public float attackTime;
    public int maxMovements = 2;
    public int movements;
    private float lastAttackTimer;
    public float attackTimer = 0.1f;
    /// <summary>
    /// True while a swing is in progress; Update uses it to schedule the next move.
    /// </summary>
    private bool isAnimEnd;

    /// <summary>
    /// A horizontal weapon thrusts to attackDistance on x; otherwise it rotates by 90 degrees per
    /// move, with direction 0 rotating clockwise.
    /// </summary>
    public bool isHorizontal;
    public float attackDistance;
    public int direction;

    void Start () {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
        GetComponent<SpriteRenderer>().enabled = false;
    }

    void Update () {

        // With attackTimer 0.1 and maxMovements 2: attack at t makes move 1, after t+0.1 move 2,
        // and after t+0.2 movements is 2, so attackAnim calls hideWeapon.
        if(isAnimEnd){
            if(Time.time > lastAttackTimer + attackTimer) {
                attackAnim();
            }
        }

        // Only renderer and colliders go off; canAttack and movements are kept.
        if(hero.isDead || hero.isDefeated) {
            deactivateWeapon();
        }
        // Hides a prepared but unused weapon once the hero is idle again. deactivateWeapon leaves
        // canAttack and movements untouched.
        if(canAttack && hero.idle && !hero.isPreparing && !hero.isAttacking) {
            deactivateWeapon();
        }
    }

    /// <summary>
    /// Colliders stay off so a raised weapon cannot hit before attack.
    /// </summary>
    public void prepareWeapon() {
        if(!canAttack) {
            return;
        }
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<SpriteRenderer>().sprite = spriteIdle;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
    }
    
    public void attack() {
        if(!canAttack) {
            return;
        }
        // The colliders turn on with the attack sprite, and the first move happens right away.
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().sprite = spriteAttack;
        canAttack = false;
        attackAnim();
    }

    public void attackAnim() {
        if(movements >= maxMovements) {
            hideWeapon();
            return;
        }
        GetComponent<SpriteRenderer>().enabled = true;
        isAnimEnd = true;
        lastAttackTimer = Time.time;
        movements++;

        // x is set to attackDistance rather than offset by it, so repeated moves stay at the same
        // position. Rotations add up, e.g. two moves with direction 0 total -180 degrees.
        if(isHorizontal) {
            Vector3 posToMove = transform.localPosition;
            posToMove.x = attackDistance;
            transform.localPosition = posToMove;
        } else {
            Vector3 rotationToAdd = new Vector3(); //rotacao no eixo z
            if(direction == 0) {
                rotationToAdd.z += -90; //direita
            } else { //esquerda
                rotationToAdd.z += 90;
            }
            transform.Rotate(rotationToAdd);
        }        
    }

    /// <summary>
    /// Resets the move count, colliders and canAttack, and undoes the thrust or rotation. Rotation
    /// is reset to world identity, not to a stored start rotation.
    /// </summary>
    public void hideWeapon() {
        movements = 0;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        isAnimEnd = false;
        canAttack = true;
        KnightPowerShooter.shtr.toIdle(); //fim do ataque

        if(isHorizontal) {
            Vector3 posToMove = transform.localPosition;
            posToMove.x = 0;
            transform.localPosition = posToMove;
        } else {
            transform.rotation = Quaternion.identity;
        }   
    }

    /// <summary>
    /// Disables only the box collider; the circle collider and sprite stay as they are.
    /// </summary>
    public void hideAfterAttack() {
        GetComponent<BoxCollider2D>().enabled = false; //desabilita o painel de colisao
    }

    public void deactivateWeapon() {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
    }

    /// <summary>
    /// Every branch, and the initial value, gives offset (0, 0) and size (1, 1).
    /// </summary>
    public void setColliderSize() {
        Vector2 pos = new Vector2(0, 0);
        Vector2 size = new Vector2(1, 1);

        if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DEFA) { //defa machado
            pos = new Vector2(0.0f,0.0f);
            size = new Vector2(1f,1f);
        } else if(WarcherGame.currentWeaponId == WarcherGame.WEAPON_DEFA) { //defa machado
            pos = new Vector2(0.0f, 0.0f);
            size = new Vector2(1f, 1f);
        }

        GetComponent<BoxCollider2D>().offset = pos;
        GetComponent<BoxCollider2D>().size = size;
    }
}

/*
 * A pooled knight power extending Spell. When enabled it jumps to KnightPowerShooter.shtr.startPos
 * with gravity off and is pushed right by xForce. After disappearTime seconds, or on a hit, it
 * stops and plays its "end" animation. deleteAfterAnim deactivates it so the pool can reuse it,
 * and that also happens once it passes x 3.5.
 */
using UnityEngine;

public class Power : Spell {

    private Animator anim;
    public float disappearTime = 3.0f;

    public float hitPower = 1.0f;

    public float xForce = 5;
    public Transform cmbParticles;

    public int spellTypeId = 1;

    void OnEnable () {
        // fire runs before anim is fetched; Delete is only scheduled later, by which point anim is
        // set.
        fire();
        anim = GetComponent<Animator>();
        Invoke("Delete", disappearTime);
        GetComponent<BoxCollider2D>().enabled = true;
    }

    void OnDisable() {
        // Cancels the pending Delete so a power returned to the pool early is not stopped after
        // reuse.
        CancelInvoke();
    }

    public void fire() {
        toStartPos();
        // Force is added, not set, so velocity left over from a previous use would add to it;
        // Delete zeroes velocity first.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, 0));
    }

    void toStartPos() {
        transform.position = new Vector2(KnightPowerShooter.shtr.startPos.x, KnightPowerShooter.shtr.startPos.y);
        GetComponent<Rigidbody2D>().freezeRotation = true;
        GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    public override void afterHit() {
        // Disabling the collider stops one power from hitting twice while its end animation plays.
        GetComponent<BoxCollider2D>().enabled = false;
        Delete();
    }

    /// <summary>
    /// Does not deactivate the object; that comes from deleteAfterAnim or from the x limit in
    /// Update.
    /// </summary>
    public void Delete() {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        anim.Play("end");
    }

    void Update () {
        if(transform.position.x >= 3.5f) { //limite de enimacao de acordo com a tela
            deleteAfterAnim();
        }

        Vector3 auxPos = transform.position; //deixa ela sempre ali na frente na camera pra nao ser destruida antes da animackao
        auxPos.z = -3;
        transform.position = auxPos;
    }

    public void deleteAfterAnim() {
        gameObject.SetActive(false);
    }
}

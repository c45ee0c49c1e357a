using UnityEngine;
using System.Collections;

public class MovementArrowRain : MonoBehaviour {

    public bool dontRemove;
    private float speed = 10;
    
    void OnEnable() {//quando o objeto é instanciado ele começa a se mover
        // A hit on the ground left the body kinematic; it moves and collides again.
        GetComponent<Rigidbody2D>().isKinematic = false;
        Move();
        // Every enable schedules a deactivation after 2 s, even with dontRemove set.
        StartCoroutine(KillOnAnimationEnd());
    }
    
    void Update() {
        
    }

    public void Move() { //tambem poderia ter colocado posicao 0 mais dai nao existiriam efeitos realistas
        // Moves diagonally down-right at 10 units per second on each axis, about 14.1 overall.
        Vector2 v = new Vector2(speed, -speed);
        GetComponent<Rigidbody2D>().velocity = v;
    }

    void Delete() {
        if(dontRemove)
            return;
        else
            gameObject.SetActive(false); //desativa o objeto
    }

    void OnCollisionEnter2D(Collision2D _col) {
        // Only objects tagged "ArrowHit" stop the arrow; other collisions are ignored.
        if(_col.gameObject.tag != "ArrowHit") return;
        GetComponent<Rigidbody2D>().freezeRotation = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
        Delete();
    }

    IEnumerator KillOnAnimationEnd() {
        yield return new WaitForSeconds(2.0f);
        gameObject.SetActive(false);
    }
}

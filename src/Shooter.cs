/*
 * Reads fire input for the archer and launches pooled arrows through the static shtr instance.
 * Each frame Update tracks startPos and, on Fire1, Fire2 or Jump, passes the mouse height to
 * shoot. shoot rejects clicks near the top or bottom edge, derives xForce and yForce from the
 * height, activates an arrow from ArrowPool and starts the shot delay. With the double arrow
 * selected, a second arrow follows 0.2 s later. FixedUpdate ends the delay and, after afterShoot
 * is called, keeps playing the attack animation until afterShootDelay has passed.
 */
using UnityEngine;
using System.Collections;

public class Shooter : MonoBehaviour {

    public static Shooter shtr;

    private Hero hero;
    
    public Vector2 screenPos;
    public Vector3 startPos;
    public Quaternion startRot;

    /// <summary>
    /// When false, Update ignores fire input.
    /// </summary>
    public bool tryShoot = true;

    public float gravScale = 1;
    public float totForce = 300;
    public float comboTotForce = 350;

    public float extraYForce = 50;
    public float xForce = 300;
    public float yForce = 300;
    
    /// <summary>
    /// Base force split between the two axes by calcForcesWY; switched by applyComboForce and
    /// defaultForce.
    /// </summary>
    private float shootForce = 300;

    public float shootDelay = 0.5f;
    public float afterShootDelay = 0.2f;

    public float screenHBorder = 0.05f; //evita tocar em cima para nao gerar flechas que saem por cima do arco

    public bool isDelay;
    private Camera cam;
    private bool isAfterShoot;

    public bool shooting;
    private float lastFireTime;

    void Awake () {
        shtr = this;
        hero = this.GetComponent<Hero>();
    }

    void Start () {
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        startRot = transform.rotation;

        defaultForce();
        screenPos = cam.WorldToScreenPoint(startPos);
    }
    
    void Update () {

        // Refreshed every frame, so screenPos, computed once in Start, does not follow it.
        startPos = transform.position;

        if(!shooting) {
            ArrowsPos.arPos.hideArrow();
        }

        if(tryShoot) {

            float y;
            // Any of the three buttons fires, but only on the frame it goes down.
            bool doShoot = Input.GetButtonDown("Fire1");
            doShoot |= Input.GetButtonDown("Fire2");
            doShoot |= Input.GetButtonDown("Jump");
            y = Input.mousePosition.y;

            if(doShoot) {
                shoot(y);
            }
        }
    }

    /// <summary>
    /// Plays the air or ground attack animation until afterShootDelay has passed, then calls
    /// toIdle. While the hero is doing SS, neither happens.
    /// </summary>
    void FixedUpdate () {        

        if(isDelay) {
            if(Time.time > lastFireTime + shootDelay) {
                isDelay = false;
            }
        }

        if(isAfterShoot && !hero.isDoingSS) {
            if(Time.time > lastFireTime + afterShootDelay) {
                toIdle();
            } else {
                if(hero.isOnAir()) {
                    hero.playAnim("airAttk");
                } else {
                    hero.playAnim("attackSpr");
                }
            }
        }
    }

    void OnDestroy () {
        shtr = null;
    }

    public bool GetTryShoot() {
        return tryShoot;
    }

    public void applyComboForce() {
        shootForce = comboTotForce;
    }

    public void defaultForce() {
        shootForce = totForce;
    }

	/// <summary>
	/// The rejected-click check runs before anything else, so an edge click uses no arrow and
	/// starts no delay.
	/// </summary>
	public void shoot(float _mouseY) {
        if(!isValidClick(_mouseY)) {//evitar tocar em cima para nao gerar flechas que saem por cima do arco
            return;
        }

        calcForcesWY(_mouseY);
        
	    GameObject arrow = ArrowPool.arrPool.getPooledArrow(); //pega uma flecha do array deixa ela initiv e add a forca

        if(arrow == null) {
            return;
        }

        arrow.SetActive(true);
        SoundEffects.Instance.PlayShoot();

        lastFireTime = Time.time;
        isDelay = true;
        shooting = false;

        // The second arrow is taken from the pool separately and is skipped if the pool is empty
        // by then.
        if(WarcherGame.currentArrowId == WarcherGame.ARROW_DOUBLE) {
            StartCoroutine(shootDoubleArrow());
        }
	}

    public IEnumerator shootDoubleArrow() {
        yield return new WaitForSeconds(0.2f); //espera dar o tempo do projetil anterior sair
        GameObject arrow = ArrowPool.arrPool.getPooledArrow();
        if(arrow != null) {
            arrow.SetActive(true);
            SoundEffects.Instance.PlayShoot();
        }
    }
    
    public void toIdle() {
        hero.setIdle();
        isAfterShoot = false;
    }

    public void afterShoot() {
        isAfterShoot = true;
    }

    public void toShooting(float _mouseY) {
        shooting = true;
    }

    /// <summary>
    /// With Screen.height 1000 and screenHBorder 0.05, heights from 50 to 950 are accepted.
    /// </summary>
    private bool isValidClick(float _mouseY) {
        if(_mouseY < Screen.height * screenHBorder) {
            return false;
        }
        if(_mouseY > Screen.height * (1 - screenHBorder)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// With Screen.height 1000, shootForce 300 and extraYForce 50, a click at height 750 gives x =
    /// 500, yForce = 150, xForce = 150, then yForce = 200. A click at height 500 gives xForce 300
    /// and yForce 50.
    /// </summary>
    private void calcForcesWY(float _mouseY) {
        float x = (Screen.height / 2f) - _mouseY;
        x *= -2;
        
        yForce = x * shootForce / Screen.height;
        xForce = shootForce - Mathf.Abs(yForce);

        yForce += extraYForce;
    }

    private void calcForces( float _mouseX, float _mouseY) {
        float calc = _mouseX - screenPos.x + Mathf.Abs(_mouseY - screenPos.y);
        float squareX = calc / (_mouseX - screenPos.x);
        float squareY = calc / (_mouseY - screenPos.y);

        xForce = shootForce / squareX;
        yForce = shootForce / squareY;
    }
}

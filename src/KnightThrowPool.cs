/*
 * Keeps a fixed pool of inactive clones of the spell prefab for the knight's powers, reached
 * through the static spPool. Start sizes the pool from totPowersDef and resets the spell ID on the
 * first level. getPooledPower hands out the first inactive clone. changeArrowType destroys and
 * rebuilds the whole pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnightThrowPool : MonoBehaviour {

    public static KnightThrowPool spPool;

    public GameObject spell;

    public List<GameObject> powerList;

    public int totPowersDef = 5; //melhoria de inventario
    private int totPowers = 5; //melhoria de inventario

    void Awake () {
        spPool = this;
    }

    void Start () {
        powerList = new List<GameObject>();
        totPowers = totPowersDef;
        if(WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
            WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA; //coloca spell defa ser for 1 level
        }
        fillList();
    }

    void OnDestroy () {
        spPool = null;
    }

    /// <summary>
    /// Creates totPowers inactive clones of spell, e.g. 5 with the default setting.
    /// </summary>
    void fillList() { //precisa respeitar o tipo da flecha atual
        for (int i = 0; i < totPowers; i++) {
            totPowers = totPowersDef; //inventory
            GameObject obj = Instantiate(spell);
            obj.SetActive(false);
            powerList.Add(obj);
        }
    }

    void clearList() {
        // Destroys every clone, including ones in flight, before the list is emptied.
        foreach (GameObject obj in powerList) Destroy(obj);
        powerList.Clear();
    }

    /// <summary>
    /// Records the new spell ID between the clear and the refill, so the pool is rebuilt after the
    /// ID changes.
    /// </summary>
    public void changeArrowType(int _spellType) {
        clearList();
        WarcherGame.currentSpellId = _spellType;
        fillList();
    }

    /// <summary>
    /// Returns the first clone not active in the hierarchy, or null when all are in use; callers
    /// must check for null.
    /// </summary>
    public GameObject getPooledPower() {
        for (int i = 0; i < powerList.Count; i++) {
            if (!powerList[i].activeInHierarchy) {
                return powerList[i];
            }
        }

        return null;
    }
}

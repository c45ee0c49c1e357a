/*
 * Pools coin, scroll and treasure pickups and places them in the world. Start creates the lists
 * and fills them with inactive instances; each drop method takes the first inactive instance from
 * a pool, activates it and moves it into place. dropLoot runs per kill and depends on the luck
 * roll and the combo level, dropGoldChest releases chest coins in a fixed order, and
 * dropTreasureScore places a single treasure pickup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldDrop : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the last GoldDrop instance that woke.
    /// </summary>
    public static GoldDrop goldDrop;
    
    [Space(20)]
    public GameObject goldCoin;
    public GameObject silverCoin;
    public GameObject copperCoin;
    public GameObject scoreDrop;
    public GameObject treasureDrop;

    public List<GameObject> copperList;
    public List<GameObject> silverList;
    public List<GameObject> goldList;
    public List<GameObject> treasureList;
    public List<GameObject> scoreList;

    [Header("Chest coins to drop")]
    public int copperCoins = 2;
    public int silverCoins = 2;
    public int goldCoins = 2;
    
    /// <summary>
    /// The number of instances made per coin type and for scrolls; treasure uses a fixed 18.
    /// </summary>
    public int totalIndDrops = 6; // Per lvl

    void Awake() {
        goldDrop = this; 
    }

    void Start () {
        // Start replaces whatever lists were set in the inspector, so the pools hold only the
        // instances created by fillList.
        copperList = new List<GameObject>();
        silverList = new List<GameObject>();
        goldList = new List<GameObject>();
        scoreList = new List<GameObject>();
        treasureList = new List<GameObject>();
        fillList();
    }
	
	void Update () {

	}

    public void dropLoot(Vector2 _position) {
        // On exactly the third kill in story mode level 1, a gold coin drops whether or not the
        // luck roll succeeds. Both pool calls return the same first inactive coin because nothing
        // changes between them.
        if (EnemyCreator.EnemiesKilled == 3 && WarcherGame.currentMode == WarcherGame.STORY_MODE
            && WarcherGame.currentLevel == WarcherGame.LEVEL_1 && getPooledGoldCoin() != null) {
            //Drop Gold
            GameObject _goldCoin = getPooledGoldCoin();
            _goldCoin.SetActive(true);
            _goldCoin.transform.position = _position;
        }

        // Every drop below requires a successful luck roll.
        if(!isBlessed()) { return; }

        // The integer overload of Random.Range excludes its maximum, so the roll is 1 to 100 and
        // scrolls drop 30% of the time. The other 70% depend on the combo level, and a level other
        // than 1, 2 or 3 drops nothing.
        if(Random.Range(1,101) <= 30) { // Drop Scrolls
            GameObject _scoreDrop = getPooledScoreDrop();
            if (_scoreDrop == null) { return; }
            _scoreDrop.SetActive(true);
            _scoreDrop.transform.position = _position;
        } else if (ComboManager.Instance.comboLevel == 1) { // 2x Combo level
                                                            //Drop Copper
            GameObject _cpCoin = getPooledCopperCoin();
            if (_cpCoin == null) { return; }
            _cpCoin.SetActive(true);
            _cpCoin.transform.position = _position;
        } else if (ComboManager.Instance.comboLevel == 2) { // 3x Combo Level
                                                            //Drop Silver
            GameObject _silverCoin = getPooledSilverCoin();
            if (_silverCoin == null) { return; }
            _silverCoin.SetActive(true);
            _silverCoin.transform.position = _position;
        } else if (ComboManager.Instance.comboLevel == 3) { // 4x Combo Level
                                                            //Drop Gold
            GameObject _goldCoin = getPooledGoldCoin();
            if (_goldCoin == null) { return; }
            _goldCoin.SetActive(true);
            _goldCoin.transform.position = _position;
        }
    }

    public void dropGoldChest(Vector3 _position) {
        // Vector3 is a struct, so lowering z changes only this copy and leaves the caller's
        // position untouched.
        _position.z -= 2;

        // Each call drops at most one coin, in order: copper until its count is used up, then
        // silver, then gold. With the defaults of 2/2/2, six calls give copper, copper, silver,
        // silver, gold, gold, and a seventh drops nothing.
        if (copperCoins > 0) {
            copperCoins--;
            GameObject _cpCoin = getPooledCopperCoin();
            if (_cpCoin == null) { return; }
            _cpCoin.SetActive(true);
            _cpCoin.transform.position = _position;
        } else if (silverCoins > 0) {
            silverCoins--;
            GameObject _silverCoin = getPooledSilverCoin();
            if (_silverCoin == null) { return; }
            _silverCoin.SetActive(true);
            _silverCoin.transform.position = _position;
        } else if(goldCoins > 0) {
            goldCoins--;
            GameObject _goldCoin = getPooledGoldCoin();
            if (_goldCoin == null) { return; }
            _goldCoin.SetActive(true);
            _goldCoin.transform.position = _position;
        }
    }

    public void dropTreasureScore(Vector3 _position) {
        _position.z -= 2;
        GameObject _scoreDrop = getPooledTreasureDrop();
        if (_scoreDrop == null) { return; }
        _scoreDrop.SetActive(true);
        _scoreDrop.transform.position = _position;
    }

    public bool isBlessed() {
        // An active soul strike always counts as blessed.
        if (SoulStrike.soulStrk.isActive) { return true; }
        float _random;

        // Example: luck 10 plus a combo bonus of 5 plus level 3 * 2 gives 21, a 21% chance. A
        // total of 100 or more always succeeds, and a total of 0 or less never does.
        int _luck = LuckManager.Instance.getLuck() +
                    ComboManager.Instance.comboLuckMultiplier + 
                    LvLManager.currentLvL * 2;

        // The integer overload gives a whole number from 1 to 100, which is stored in the float.
        _random = Random.Range(1, 101);
        if(_luck > 100) {
            _luck = 100;
        }
        if (_random <= _luck) { return true; }
        return false;
    }

    public void fillList() {
        // Each pass adds one inactive copper, silver, gold and scroll instance, so the default of
        // 6 gives six of each.
        for (int i = 0; i < totalIndDrops; i++) {
            GameObject newCop = Instantiate(copperCoin);
            newCop.SetActive(false);
            copperList.Add(newCop);

            GameObject newSilver = Instantiate(silverCoin);
            newSilver.SetActive(false);
            silverList.Add(newSilver);

            GameObject newGold = Instantiate(goldCoin);
            newGold.SetActive(false);
            goldList.Add(newGold);

            GameObject newScrolls = Instantiate(scoreDrop);
            newScrolls.SetActive(false);
            scoreList.Add(newScrolls);
        }

        for (int i = 0; i < 18; i++) {
            GameObject newTreasure= Instantiate(treasureDrop);
            newTreasure.SetActive(false);
            treasureList.Add(newTreasure);
        }
    }

    /// <summary>
    /// Returns the first inactive pooled object; pickups go back to the pool by being deactivated.
    /// While none is free, the drop that asked for it drops nothing.
    /// </summary>
    public GameObject getPooledCopperCoin() {

        for (int i = 0; i < copperList.Count; i++) {
            if (!copperList[i].activeInHierarchy) {
                return copperList[i];
            }
        }

        return null;
    }

    public GameObject getPooledSilverCoin() {

        for (int i = 0; i < silverList.Count; i++) {
            if (!silverList[i].activeInHierarchy) {
                return silverList[i];
            }
        }

        return null;
    }

    public GameObject getPooledGoldCoin() {

        for (int i = 0; i < goldList.Count; i++) {
            if (!goldList[i].activeInHierarchy) {
                return goldList[i];
            }
        }

        return null;
    }

    public GameObject getPooledScoreDrop() {

        for (int i = 0; i < scoreList.Count; i++) {
            if (!scoreList[i].activeInHierarchy) {
                return scoreList[i];
            }
        }

        return null;
    }

    public GameObject getPooledTreasureDrop() {

        for (int i = 0; i < treasureList.Count; i++) {
            if (!treasureList[i].activeInHierarchy) {
                return treasureList[i];
            }
        }

        return null;
    }
}

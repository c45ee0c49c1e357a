using UnityEngine;
using System.Collections.Generic;

// Fixed pool of inactive clones, as KnightThrowPool does it.
public class ObjectPool : MonoBehaviour {

	public GameObject pooledObj;
	public int totObjs = 5;

	private List<GameObject> objList = new List<GameObject>();

	protected void Start() {
		for (int i = 0; i < totObjs; i++) {
			GameObject obj = Instantiate(pooledObj);
			obj.SetActive(false);
			objList.Add(obj);
		}
	}

	// The first free object, or null when all are in use.
	public GameObject getPooledObj() {
		for (int i = 0; i < objList.Count; i++) {
			if (!objList[i].activeInHierarchy) {
				return objList[i];
			}
		}
		return null;
	}
}

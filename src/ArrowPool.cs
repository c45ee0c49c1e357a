/*
 * Publishes the pool as ArrowPool.arrPool; getPooledArrow just forwards to
 * ObjectPool.getPooledObj.
 */
using UnityEngine;

public class ArrowPool : ObjectPool {

	public static ArrowPool arrPool;

	void Awake() {
		arrPool = this;
	}

	public GameObject getPooledArrow() {
		return getPooledObj();
	}
}

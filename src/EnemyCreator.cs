/*
 * Static kill and destroy counters. EnemyLoot.giveLoot adds one to EnemiesKilled.
 */
using UnityEngine;

public class EnemyCreator : MonoBehaviour {

	public static int EnemiesKilled;
	public static int EnemiesDestroyed;
}

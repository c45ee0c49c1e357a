/*
 * When an enemy dies, counts the kill and drops gold at its position.
 */
using UnityEngine;

public class EnemyLoot : MonoBehaviour {

	public void giveLoot() {
		EnemyCreator.EnemiesKilled++;
		GoldDrop.goldDrop.dropLoot(transform.position);
	}
}

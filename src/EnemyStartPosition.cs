using UnityEngine;

// Marks where an enemy starts; MovementWavy reads its transform.
public class EnemyStartPosition : MonoBehaviour {
}

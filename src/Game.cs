/*
 * Awake stores the most recently awakened Game component in a static field so other code can reach
 * it; Update does nothing.
 */
using UnityEngine;

public class Game : MonoBehaviour {
    public static Game game;

    void Awake() {
        game = this;
    }

	void Update () {
        
    }
}

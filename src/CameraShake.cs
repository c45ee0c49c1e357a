using UnityEngine;

// On the camera: shakes it while enabled, puts it back in place when disabled.
public class CameraShake : MonoBehaviour {

	public static CameraShake camShk;

	public float magnitude = 0.1f;

	private Vector3 originalPos;

	void Awake() {
		camShk = this;
		originalPos = transform.position;
		enabled = false; // still until start2Shake
	}

	public void start2Shake() {
		originalPos = transform.position;
		enabled = true;
	}

	void Update() {
		transform.position = originalPos + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
	}

	void OnDisable() {
		transform.position = originalPos;
	}
}

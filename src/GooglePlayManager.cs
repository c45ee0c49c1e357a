/*
 * Tracks whether authentication with the platform has succeeded and starts a sign-in attempt when
 * it has not.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : MonoBehaviour {

    private bool isConnectedToGooglePlayServices = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   /// <summary>
   /// Returns the flag as it stands at return time. Only the Authenticate callback changes it, so
   /// the result reflects an attempt whose callback has already run, and a call made while not
   /// connected starts a new attempt.
   /// </summary>
   public bool connectToGooglePlayServices() {
        if (!isConnectedToGooglePlayServices) {
            Social.localUser.Authenticate((bool success) => {
                isConnectedToGooglePlayServices = success;
            });
        }

        return isConnectedToGooglePlayServices;
    }
}

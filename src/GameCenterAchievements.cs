/*
 * Configures the Game Center achievement banner, signs the user in, and offers to open the
 * achievements UI. Start shows the default completion banner and starts authentication with an
 * empty callback; openGooglePlayAchievements does nothing unless the user is already signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterAchievements : MonoBehaviour {

    private static Action<bool> ReportAchievementCallback;
    private static Action<bool> ShowAchievementCallback;

    void Start() {

        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

        Social.localUser.Authenticate(success => {
        });
    }

    void ReportAchievement() {
        // Reports full completion for a fixed id and ignores the result.
        Social.ReportProgress("Achievement01", 100, result => {
        });
    }

    public void openGooglePlayAchievements() {
        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        }
    }
}

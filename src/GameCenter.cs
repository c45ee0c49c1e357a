/*
 * Connects the game to the social platform and reports progress to it. In the scene named
 * "MenuScene", Start sets up and activates Play Games, then authenticates; a successful sign-in in
 * a menu scene reads the player's stats and picks a promotion type from their spend percentile.
 * reportGameCenterInfo reports leaderboard scores and then calls reportAchievements, which loads
 * the platform's completed achievements before compareGameCenterAch re-reports any that are
 * unlocked locally but missing remotely. The three name-mapping methods translate internal
 * achievement names to platform ids and back.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;

public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it holds the last GameCenter instance to wake.
	/// </summary>
	public static GameCenter Instance;

    private static Action<bool> AuthCallbackAction;
    private static Action<bool> ReportAchievementCallback;
    private static Action<bool> ShowAchievementCallback;
    private static Action<bool> ShowLeaderboardCallback;

    #region IOS_STRINGS
    public string leaderBossRushId = "bossRushTime";
    public string leaderArcadeId = "leaderWaves";
    #endregion

    #region ANDROID_STRINGS
    /// <summary>
    /// reportGameCenterInfo passes these Android ids, not the iOS ones above, to reportLeaderScore.
    /// </summary>
    public string android_leaderBossRushId = "ANDROID_LEADERBOARD_ID_BOSS_RUSH";
    public string android_leaderArcadeId = "ANDROID_LEADERBOARD_ID_ARCADE";

    /// <summary>
    /// Filled by reportAchievements with platform achievement ids, not internal names, so
    /// compareGameCenterAch must look entries up through getAndroidAchId.
    /// </summary>
    private List<string> unlockedAchList = new List<string>();
    #endregion

    /// <summary>
    /// Internal achievement names that serve both as DataManager keys and as inputs to
    /// getAndroidAchId; a DataManager value of 1 means the achievement is unlocked locally.
    /// </summary>
    public List<string> achList = new List<string>();

    private void Awake() {
        Instance = this;
    }

    void Start () {
        // Only an exact "MenuScene" match initialises the platform here, while checkAuthentication
        // and compareGameCenterAch accept any scene name that contains it.
        if (SceneManager.GetActiveScene().name != "MenuScene") { return; }
            Debug.Log("Checking Loging to platform");
            // InitializeInstance has to run before Activate so that the Social API is routed to
            // Play Games with this default configuration.
            PlayGamesClientConfiguration _config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(_config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

        // Runs after Activate, so Social.localUser is the Play Games user; the cast in the sign-in
        // callback depends on that.
        checkAuthentication();
    }

    public void reportAchievements() {
        if(!Social.localUser.authenticated) {
            return;
        }

        // Asynchronous: unlockedAchList fills in later, so the comparison runs once it has. Only
        // completed achievements count as unlocked. Ids are added again on every call, so
        // duplicates build up.
        Social.LoadAchievements((IAchievement[] achievements) => {
            if (achievements.Length > 0) {
                foreach (IAchievement _ach in achievements) {
                    if (_ach.completed) unlockedAchList.Add(_ach.id);
                }
            }
            compareGameCenterAch();
        });
    }

    /// <summary>
    /// Returns true at once when already signed in; otherwise it starts Authenticate and returns
    /// the captured _result as it stands at that moment, which the callback can only have changed
    /// if it has already run.
    /// </summary>
    public bool checkAuthentication() {
        bool _result = false;
        Debug.Log("Promo Test -1");

        if (Social.localUser.authenticated) {
            return true;
        }
        Debug.Log("Promo Test 0");

        Social.localUser.Authenticate(success => {
            _result = success;
            if (_result) {
                if (SceneManager.GetActiveScene().name.Contains("MenuScene")) {
                    ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).GetStats((rc, stats) => {
                        Debug.Log(stats.NumberOfPurchases + " Number of purchases");
                        // A status code at or below Success counts as success. A spend percentile
                        // above 0.7 selects TYPE_B, so 0.75 gives TYPE_B and exactly 0.7 gives
                        // TYPE_A; a missing percentile or a failed call also gives TYPE_A.
                        if (rc <= CommonStatusCodes.Success && stats.HasSpendPercentile()) {
                            if (stats.SpendPercentile > 0.7) {
                                Debug.Log("Promo Test 1");
                                PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_B);
                            } else {
                                Debug.Log("Promo Test 2");
                                PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_A);
                            }
                        } else {
                            Debug.Log("Promo Test 3");
                            PromotionManager.Instance.setPromoType(PromotionManager.Instance.TYPE_A);
                        }
                    });
                }
            }
        });
        return _result;
    }

    public void reportGameCenterInfo() {
        if (!Social.localUser.authenticated) {
            return;
        }

        reportAchievements();

        #region BOSS_RUSH_REPORT

        // The best boss rush time is stored as minutes, seconds and hundredths, which are combined
        // into hundredths of a second.
        int _min = DataManager.Instance.getData(DataManager.BOSH_RUSH_MIN);
        int _sec = DataManager.Instance.getData(DataManager.BOSH_RUSH_SEC);
        int _hun = DataManager.Instance.getData(DataManager.BOSH_RUSH_HUN);

        // Example: 1 min 23 s 45 gives 1*6000 + 23*100 + 45 = 8345.
        int _totalB = _min * 60 * 100 + _sec * 100 + _hun;

        // A total of zero means no run has been recorded, so no score is reported.
        if (_totalB > 0) {
            reportLeaderScore(_totalB, android_leaderBossRushId);
        }
        #endregion

        #region ARCADE_REPORT

        int _waves = DataManager.Instance.getData(DataManager.MAX_WAVE);

        if (_waves > 0) {
            reportLeaderScore(_waves, android_leaderArcadeId);
        }
        #endregion

        // Set without waiting for the report callbacks. UIManagerScript.Update calls this method
        // every frame until the flag is true, and while the user is signed out the early return
        // keeps it false.
        WarcherGame.gameCenterReported = true;
    }

    public void reportAchievement(string _name, int _val, int _maxVal) {
        // Returning on a non-positive maximum keeps getAchPercent from dividing by zero.
        if(_maxVal <= 0) { return; }
        float _percent = getAchPercent(_val,_maxVal);

        // Reports progress only when signed in, when the achievement is not yet unlocked locally
        // (value 0) and when the percentage is above zero. For example, 3 of 10 gives 30.
        if (Social.localUser.authenticated && DataManager.Instance.getData(_name) == 0 && _percent > 0) {
            Social.ReportProgress(getAndroidAchId(_name), _percent, (bool result) => {
            });
        }
    }

    public void showAchievementsUI() {
        Social.ShowAchievementsUI();
    }

    public void showLeadersUI(int _type) {
        Social.ShowLeaderboardUI();
    }

    public void reportLeaderScore(long _score, string _id) {
        if (Social.localUser.authenticated) {
            Social.ReportScore(_score, _id, (bool success) => {
            });
        }
    }

    public void resetAchievements() {
        // Calls the Game Center platform API directly rather than going through Social, and
        // ignores the result.
        GameCenterPlatform.ResetAllAchievements((bool resetResult) => {

        });
    }

    /// <summary>
    /// Maps internal names to iOS achievement ids; getAchName performs the reverse lookup. Any name
    /// not listed gives "undefined".
    /// </summary>
    public string getIphoneAchId(string _name) {
        if(_name.Equals("CompleteLevel1")) { return "achBaiart"; }
        if (_name.Equals("CompleteLevel2")) { return "achMaroke"; }
        if (_name.Equals("CompleteLevel3")) { return "achGhlem"; }
        if (_name.Equals("CompleteLevel4")) { return "achStorne"; }
        if (_name.Equals("CompleteLevel5")) { return "achTalany"; }
        if (_name.Equals("CompleteLevel6")) { return "achEletell"; }
        if (_name.Equals("CompleteLevel7")) { return "achNebun"; }
        if (_name.Equals("CompleteLevel8")) { return "achStory"; }
        if (_name.Equals("CompleteBossRush")) { return "achBRush"; }
        if (_name.Equals("CompleteArcadeWaves")) { return "achArcade"; }
        if (_name.Equals("UnlockSoundTest")) { return "achSong"; }
        if (_name.Equals("ReadIntroStory")) { return "achRead"; }
        if (_name.Equals("CastSS")) { return "achSS6"; }
        if (_name.Equals("UsePotions")) { return "achPotion"; }
        if (_name.Equals("UseElvishPotions")) { return "achEPotion"; }
        if (_name.Equals("Combo")) { return "achCombo"; }
        if (_name.Equals("Flawless")) { return "achBFlawless"; }
        if (_name.Equals("FlawlessTower")) { return "achTPerfect"; }
        if (_name.Equals("SoulOrb")) { return "achOrbs"; }
        if (_name.Equals("SSLevel3")) { return "ach3SS"; }
        return "undefined";
    }

    /// <summary>
    /// Used by reportAchievement and compareGameCenterAch. An unknown name returns "undefined",
    /// which those callers hand to ReportProgress unchanged.
    /// </summary>
    public string getAndroidAchId(string _name) {
        if (_name.Equals("CompleteLevel1")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_1"; }
        if (_name.Equals("CompleteLevel2")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_2"; }
        if (_name.Equals("CompleteLevel3")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_3"; }
        if (_name.Equals("CompleteLevel4")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_4"; }
        if (_name.Equals("CompleteLevel5")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_5"; }
        if (_name.Equals("CompleteLevel6")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_6"; }
        if (_name.Equals("CompleteLevel7")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_7"; }
        if (_name.Equals("CompleteLevel8")) { return "ANDROID_ACH_ID_COMPLETE_LEVEL_8"; }
        if (_name.Equals("CompleteBossRush")) { return "ANDROID_ACH_ID_COMPLETE_BOSS_RUSH"; }
        if (_name.Equals("CompleteArcadeWaves")) { return "ANDROID_ACH_ID_COMPLETE_ARCADE_WAVES"; }
        if (_name.Equals("UnlockSoundTest")) { return "ANDROID_ACH_ID_UNLOCK_SOUND_TEST"; }
        if (_name.Equals("ReadIntroStory")) { return "ANDROID_ACH_ID_READ_INTRO_STORY"; }
        if (_name.Equals("CastSS")) { return "ANDROID_ACH_ID_CAST_SS"; }
        if (_name.Equals("UsePotions")) { return "ANDROID_ACH_ID_USE_POTIONS"; }
        if (_name.Equals("UseElvishPotions")) { return "ANDROID_ACH_ID_USE_ELVISH_POTIONS"; }
        if (_name.Equals("Combo")) { return "ANDROID_ACH_ID_COMBO"; }
        if (_name.Equals("Flawless")) { return "ANDROID_ACH_ID_FLAWLESS"; }
        if (_name.Equals("FlawlessTower")) { return "ANDROID_ACH_ID_FLAWLESS_TOWER"; }
        if (_name.Equals("SoulOrb")) { return "ANDROID_ACH_ID_SOUL_ORB"; }
        if (_name.Equals("SSLevel3")) { return "ANDROID_ACH_ID_SS_LEVEL_3"; }
        return "undefined";
    }

    /// <summary>
    /// Recognises only the ids from getIphoneAchId; Android ids fall through to "undefined".
    /// </summary>
    public string getAchName(string _name) {
        if (_name.Equals("achBaiart")) { return "CompleteLevel1"; }
        if (_name.Equals("achMaroke")) { return "CompleteLevel2"; }
        if (_name.Equals("achGhlem")) { return "CompleteLevel3"; }
        if (_name.Equals("achStorne")) { return "CompleteLevel4"; }
        if (_name.Equals("achTalany")) { return "CompleteLevel5"; }
        if (_name.Equals("achEletell")) { return "CompleteLevel6"; }
        if (_name.Equals("achNebun")) { return "CompleteLevel7"; }
        if (_name.Equals("achStory")) { return "CompleteLevel8"; }
        if (_name.Equals("achBRush")) { return "CompleteBossRush"; }
        if (_name.Equals("achArcade")) { return "CompleteArcadeWaves"; }
        if (_name.Equals("achSong")) { return "UnlockSoundTest"; }
        if (_name.Equals("achRead")) { return "ReadIntroStory"; }
        if (_name.Equals("achSS6")) { return "CastSS"; }
        if (_name.Equals("achPotion")) { return "UsePotions"; }
        if (_name.Equals("achEPotion")) { return "UseElvishPotions"; }
        if (_name.Equals("achCombo")) { return "Combo"; }
        if (_name.Equals("achBFlawless")) { return "Flawless"; }
        if (_name.Equals("achTPerfect")) { return "FlawlessTower"; }
        if (_name.Equals("achOrbs")) { return "SoulOrb"; }
        if (_name.Equals("ach3SS")) { return "SSLevel3"; }
        return "undefined";
    }

    public long getAchPercent(int _currVal, int _totalVal) {
        // Integer arithmetic truncates the result: 2 of 3 gives 66, and a current value above the
        // total gives more than 100.
        return (_currVal * 100) / _totalVal;
    }

    /// <summary>
    /// Runs from the LoadAchievements callback, after unlockedAchList has been filled, and acts
    /// only in menu scenes.
    /// </summary>
    public void compareGameCenterAch() {
        if (SceneManager.GetActiveScene().name.Contains("MenuScene")) {
            int _totalAch = 0;
            foreach (string _achId in achList) {
                _totalAch++;

                // Skips achievements whose local value is not 1 (not yet unlocked in local data).
                if (DataManager.Instance.getData(_achId) != 1) {
                    continue;
                }

                if (unlockedAchList.Contains(getAndroidAchId(_achId))) {
                    // Achievement already unlocked in Google Game Services, ignore.
                    continue;
                } else {
                    if (!Social.localUser.authenticated) {
                        continue;
                    } else {
                        // A progress of 100 marks the achievement complete on the platform.
                        Social.ReportProgress(getAndroidAchId(_achId), 100, (bool result) => {
                        });
                    }
                }
            }
        }
    }
}

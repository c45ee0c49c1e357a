/*
 * Controls the main menu. Start initialises achievements, resets the canvases to the start menu,
 * syncs the tutorial toggle and then shows the title by one of three paths. The menu buttons
 * switch which canvas is enabled and record the current menu in CurrentMenu, and Escape goes
 * through onBackPressed. Scene changes hide the menu canvases behind a loading screen and load the
 * next scene asynchronously, while Update keeps asking GameCenter to report until
 * WarcherGame.gameCenterReported becomes true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;


public class UIManagerScript : MonoBehaviour {

    [Header("Canvas")]
    public Canvas SettingsCanvas;
    public Canvas StartButtons;
    public Canvas ChooseModeButtons;
    public Canvas VaultButtons;
    public Canvas MarketMenu;
    public Canvas LeaveMenu;
    public Canvas CreditsMenu;
    public GameObject loadingCanvas;
    public GameObject loadingCoronya;

    [Header("Music")]
    public Toggle musicT;
    public AudioSource music;

    int isMusicOn;
    int isSFXOn;
    public Toggle tutoToggle;
    public AudioSource guiSound;

    [Header("Animated Intro")]
    public RectTransform starButtonsPanel;
    public RectTransform mainTitle;
    public Image gameModeTitle;
    public Image vaultTitle;
    public GameObject mainPanelFade;
    
    [Header("Overlay")]
    public Text bestScoreLabel;
    public Text bestScoreNumbers;
    public GameObject backButon;
    public Image settingsButon;
    public Image twitterButon;
    public Image facebookButon;
    public Text bribeRioLabel;

    public RectTransform starButtonsPos;
    public CanvasGroup fadeCanvasGroup;

    public LocalizationMainMenu localization;

    public List<GameObject> canvasMM;

    /// <summary>
    /// Static, so it survives scene loads until Start shows the start menu again; onBackPressed
    /// branches on these exact strings, so a new menu value must be added there too.
    /// </summary>
    public static string CurrentMenu = "MainMenu";

    // Use this for initialization
    void Start () {
        // Achievement data is initialised before any menu setup.
        AchievementManager.Instance.initAchievements();

        SettingsCanvas.enabled = false;
        StartButtons.enabled = true;
        CurrentMenu = "MainMenu";
        ChooseModeButtons.enabled = false;
        VaultButtons.enabled = false;
        LeaveMenu.enabled = false;
        CreditsMenu.enabled = false;
        
        gameModeTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        gameModeTitle.gameObject.SetActive(false);
        vaultTitle.gameObject.SetActive(false);

        checkTuto();

        // The animated intro takes precedence over the return-from-stories path; when neither flag
        // is set, the title shows at once.
        if(WarcherGame.showAnimIntro) {
            StartCoroutine("showTitle");
        } else if(WarcherGame.backFromStories) {
            showTitleOnStories();
        } else {
            showTitleNormal();
        }
    }

    // Update is called once per frame
    void Update () {
        //Back button
        if (Input.GetKeyDown(KeyCode.Escape)) {
            onBackPressed();
        }

        // Calls the report every frame until GameCenter sets the flag, which it does only while
        // the user is signed in.
        if (!WarcherGame.gameCenterReported) {
            GameCenter.Instance.reportGameCenterInfo();
        }
    }

    public void checkTuto() {
        DataManager.Instance.initTutorialData();

        // A tutorial state of 1 turns the toggle on; any other value turns it off.
        if (DataManager.Instance.getTutorialState() == 1) {
            tutoToggle.isOn = true;
        } else {
            tutoToggle.isOn = false;
        }
    }

    public void activateTutorial() {
        if (tutoToggle.isOn) {
            // Saves the toggle state directly to PlayerPrefs as 1 or 0.
            PlayerPrefs.SetInt("TutorialActive", 1);
        } else {
            PlayerPrefs.SetInt("TutorialActive", 0);
        }
    }

    public void ShowChooseButtons() {
        // An alpha of 0 hides the main title image while the submenu title is shown;
        // ShowStartButtons restores it.
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        gameModeTitle.gameObject.SetActive(true);
        localization.setSubTitleLang(1);
        StartButtons.enabled = false;
        ChooseModeButtons.enabled = true;
        CurrentMenu = "ChooseModeMenu";
    }

    public void ShowVaultButtons() {
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        vaultTitle.gameObject.SetActive(true);
        localization.setSubTitleLang(2);
        StartButtons.enabled = false;
        VaultButtons.enabled = true;
        CurrentMenu = "VaultMenu";
    }

    public void ShowStartButtons() {
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        gameModeTitle.gameObject.SetActive(false);
        vaultTitle.gameObject.SetActive(false);
        ChooseModeButtons.enabled = false;
        StartButtons.enabled = true;
        VaultButtons.enabled = false;
        CurrentMenu = "MainMenu";
    }

    public void StartGame(int _type) {
        // A type other than 1, 2 or 3 keeps the previous mode but still loads character selection.
        if (_type == 1) { // Story Mode
            WarcherGame.currentMode = WarcherGame.STORY_MODE;
        } else if (_type == 2) { // Arcade Mode
            WarcherGame.currentMode = WarcherGame.ARCADE_MODE;
        } else if (_type == 3) { // Boss Rush Mode
            WarcherGame.currentMode = WarcherGame.BOSS_RUSH_MODE;
        }
        StartCoroutine(LoadSceneAsync("CharacterSelection"));
    }

    public void loadMarket() {
        StartCoroutine(LoadSceneAsync("Market"));
    }

    public void loadCredits() {
        StartCoroutine(LoadSceneAsync("Credits"));
    }

    public IEnumerator LoadSceneAsync(string _scene) {
        // The loading screen appears before the load starts; the coroutine then yields once per
        // frame until the new scene replaces this one.
        ShowLoading();

        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_scene);

        // Wait until the asynchronous scene fully loads
        while (!async.isDone) {
            yield return 0;
        }
    }

    public void ShowLoading() {
        // Every menu canvas is deactivated so that only the loading visuals remain.
        foreach (GameObject canvas in canvasMM) {
            canvas.SetActive(false);
        }

        loadingCoronya.SetActive(true);
        loadingCanvas.SetActive(true);
    }

    public void ShowSettings() {
        MusicManager.musicMngr.checkSFX();
        // This toggles the settings canvas, so a second press closes it.
        SettingsCanvas.enabled = !SettingsCanvas.enabled;
        SettingsWarcher.Instance.checkControlsType();
    }

    public void CloseSettings() {
        SettingsCanvas.enabled = false;
    }

    public void ShowMarket() {
        MarketMenu.enabled = true;
    }

    public void AskToLeave(int answer) {
        // An answer of 1 quits the application; any other answer just hides the leave dialog.
        if (answer == 1) {
            Application.Quit();
        } else {
            LeaveMenu.enabled = false;
        }
    }

    public void ToggleCredits() {
        CreditsMenu.enabled = !CreditsMenu.enabled;
    }

    public void onBackPressed() {
        // Open settings take priority over everything else. In the main menu, back asks whether to
        // leave; in the two submenus it returns to the start buttons; any other CurrentMenu value
        // does nothing.
        if (SettingsCanvas.enabled) {
            CloseSettings();
        } else if(CurrentMenu == "MainMenu") {
            LeaveMenu.enabled = true;
        } else if (CurrentMenu == "ChooseModeMenu") {
            ShowStartButtons();
        } else if (CurrentMenu == "VaultMenu") {
            ShowStartButtons();
        }
    }

    public void openFacebook() {
        Application.OpenURL("https://www.facebook.com/BribeRio?fref=ts");
    }

    public void openTwitter() {
        Application.OpenURL("https://twitter.com/BribeRio");
    }

    public void openMoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    #region ANIM_INTRO
    public void showTitleOnStories() {
        // The flag is cleared first so that the next Start takes the normal path, and then the
        // vault menu opens with the stories popup.
        WarcherGame.backFromStories = false;
        showTitleNormal();
        ShowVaultButtons();
        StoriesMenu.Instance.showStoriesPopup();
    }

    public void showTitleNormal() {
        mainPanelFade.SetActive(false);
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        // A move time of zero places the button panel at its final position immediately.
        iTween.MoveTo(starButtonsPanel.gameObject,starButtonsPos.position, 0f);
        fadeCanvasGroup.alpha = 1f;
    }

    /// <summary>
    /// Animated timeline: after 2.5 s the title appears and the camera shakes for 0.2 s; 0.5 s
    /// later the buttons slide in over 0.5 s; after another 0.5 s the overlay fades in.
    /// </summary>
    public IEnumerator showTitle() {
        yield return new WaitForSeconds(2.5f);
        mainPanelFade.SetActive(false);
        LevelUpBackground.lvlUpBack.activate();
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        // The coroutines are started by name, so renaming a method stops its step from running.
        StartCoroutine("showStartButtons");
        CameraShake.camShk.start2Shake();
        StartCoroutine("stopShake");
        SoundEffects.Instance.playMainTitleSlash();
    }

    public IEnumerator showStartButtons() {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(starButtonsPanel.gameObject, starButtonsPos.position, 0.5f);
        StartCoroutine("showOverlay");
    }

    public IEnumerator stopShake() {
        yield return new WaitForSeconds(0.2f);
        CameraShake.camShk.enabled = false;
    }

    public IEnumerator showOverlay() {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(FadeToBlack(5f));
    }

    public IEnumerator FadeToBlack(float speed) {
        // Alpha rises by speed * deltaTime each frame, so at speed 5 it goes from 0 to 1 in about
        // 0.2 s; if alpha already starts at 1, the loop is skipped.
        while (fadeCanvasGroup.alpha < 1.0f) {
            fadeCanvasGroup.alpha += speed * Time.deltaTime;
            yield return null;
        }

        // The rating and promotion popups are shown only at the end of the animated intro.
        RateThisGame.Instance.checkPopup();
        PromotionManager.Instance.showPromotion();
    }
    #endregion
}

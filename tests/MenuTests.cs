/*
 * Drives the main menu: the intro, navigation with Escape, the settings and tutorial toggles, the
 * external links and the soul point label. The intro animation runs only when showAnimIntro is
 * set. Otherwise the panels start in their final places. Back closes the innermost open screen
 * first and, from the start buttons, asks to leave. Leaving and opening links show up as Host log
 * entries.
 */
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play {

	/// <summary>
	/// Looks the menu script up on every read, so it follows each fresh load.
	/// </summary>
	static UIManagerScript menu { get { return find<UIManagerScript>("UIManager"); } }

	/// <summary>
	/// Presses Escape and runs one frame so the key is seen.
	/// </summary>
	static void back() {
		Host.press(KeyCode.Escape);
		Host.step();
	}

	[Fact]
	public void theIntroLeadsToAModeAndItsLevel() {
		WarcherGame.showAnimIntro = true;
		load("MenuScene");
		// The main panel fade is gone by 2.6 seconds. The camera shakes until somewhere between
		// 2.6 and 4.0 seconds, after which the start buttons are in place, fully faded in, with
		// the rating and promotion popups open.
		Host.wait(2.6f);
		Assert.False(menu.mainPanelFade.activeSelf);
		Assert.True(CameraShake.camShk.enabled);
		Host.wait(1.4f);
		Assert.False(CameraShake.camShk.enabled);
		Assert.Equal(menu.starButtonsPos.position, menu.starButtonsPanel.position);
		Assert.True(menu.fadeCanvasGroup.alpha >= 1);
		Assert.True(RateThisGame.Instance.ratePopup.activeSelf);
		Assert.True(PromotionManager.Instance.promoPopupA.activeSelf);

		menu.ShowChooseButtons();
		Assert.True(menu.ChooseModeButtons.enabled);
		back();
		Assert.True(menu.StartButtons.enabled);
		menu.ShowChooseButtons();
		// Choice 2 selects arcade mode, shows the loading canvas and hides the mode buttons.
		// Within 0.05 seconds the character selection scene is active.
		menu.StartGame(2);
		Assert.Equal(WarcherGame.ARCADE_MODE, WarcherGame.currentMode);
		Assert.True(menu.loadingCanvas.activeSelf);
		Assert.False(menu.ChooseModeButtons.gameObject.activeSelf);
		Host.wait(0.05f);
		Assert.Equal("CharacterSelection", SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("Hero"));
	}

	[Fact]
	public void backClosesSettingsThenMenusThenAsksToLeave() {
		load("MenuScene");
		UIManagerScript ui = menu;
		ui.ShowChooseButtons();
		ui.ShowSettings();
		// Back closes settings first, then the mode buttons, then the vault. Only from the start
		// buttons does it open the leave prompt.
		back();
		Assert.False(ui.SettingsCanvas.enabled);
		Assert.True(ui.ChooseModeButtons.enabled);
		back();
		ui.ShowVaultButtons();
		back();
		Assert.True(ui.StartButtons.enabled);
		Assert.False(ui.VaultButtons.enabled);
		Assert.False(ui.LeaveMenu.enabled);
		back();
		Assert.True(ui.LeaveMenu.enabled);
		// Answer 0 closes the prompt, and answer 1 quits, which is logged as application quit.
		ui.AskToLeave(0);
		Assert.False(ui.LeaveMenu.enabled);
		ui.AskToLeave(1);
		Assert.Contains("application quit", Host.log);
	}

	[Fact]
	public void introPathsWithoutAnimation() {
		// The backFromStories flag is consumed on load, which opens the vault buttons and the
		// stories popup.
		WarcherGame.backFromStories = true;
		load("MenuScene");
		Assert.False(WarcherGame.backFromStories);
		Assert.True(menu.VaultButtons.enabled);
		Assert.True(StoriesMenu.Instance.storiesPopup.activeSelf);

		// A plain load opens neither and places the panels at their final position and full alpha,
		// with no shake.
		load("MenuScene");
		Assert.False(menu.VaultButtons.enabled);
		Assert.False(StoriesMenu.Instance.storiesPopup.activeSelf);
		Assert.False(menu.mainPanelFade.activeSelf);
		Assert.Equal(menu.starButtonsPos.position, menu.starButtonsPanel.position);
		Assert.Equal(1, menu.fadeCanvasGroup.alpha);
		Assert.False(CameraShake.camShk.enabled);
	}

	[Fact]
	public void settingsAndTutorialFollowTheSaves() {
		// A saved SFXState of 0 turns the sound toggle off, and a ControlsType of 1 turns the
		// controls toggle on. With empty saves, the tutorial toggle starts on.
		PlayerPrefs.SetInt("SFXState", 0);
		PlayerPrefs.SetInt("ControlsType", 1);
		load("MenuScene");
		UIManagerScript ui = menu;
		Assert.True(ui.tutoToggle.isOn);
		ui.ShowSettings();
		Assert.True(ui.SettingsCanvas.enabled);
		Assert.False(MusicManager.musicMngr.sfxToggle.isOn);
		Assert.True(SettingsWarcher.Instance.controlsToggle.isOn);
		// ShowSettings toggles the canvas, so a second call closes it.
		ui.ShowSettings();
		Assert.False(ui.SettingsCanvas.enabled);
		ui.tutoToggle.isOn = false;
		// activateTutorial saves the toggle as TutorialActive. checkTuto reads the save back into
		// the toggle, so 0 turns it off.
		ui.activateTutorial();
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialActive"));
		ui.tutoToggle.isOn = true;
		ui.checkTuto();
		Assert.False(ui.tutoToggle.isOn);
		ui.tutoToggle.isOn = true;
		ui.activateTutorial();
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialActive"));
	}

	[Fact]
	public void linksAndSoulPointsLabel() {
		PlayerPrefs.SetInt(DataManager.SOUL_POINTS, 42);
		load("MenuScene");
		// The soul point count is zero-padded to five digits: 42 becomes "00042".
		Assert.Equal("00042", find<UnityEngine.UI.Text>("SoulPointsLabel").text);
		// Each link call logs an open URL entry with its address.
		menu.openFacebook();
		menu.openTwitter();
		menu.openMoreGames();
		Assert.Contains("open URL https://www.facebook.com/BribeRio?fref=ts", Host.log);
		Assert.Contains("open URL https://twitter.com/BribeRio", Host.log);
		Assert.Contains("open URL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Host.log);
	}
}

using System.IO;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run of the game: empty saves, the clock running, quiet output.</summary>
public abstract class Play {
	protected Play() {
		Host.output = null;
		Host.log.Clear();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "warcher-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		LocalPlatform.progress.Clear();
		LocalPlatform.scores.Clear();
		Time.timeScale = 1;
		PauseManager.isGamePaused = false;
		EnemyCreator.EnemiesKilled = 0;
		UnityEngine.Random.InitState(1);
		WarcherGame.currentLevel = WarcherGame.LEVEL_1;
		WarcherGame.currentMode = WarcherGame.STORY_MODE;
		WarcherGame.characterSelected = WarcherGame.KNIGHT;
		WarcherGame.gameCenterReported = false;
		WarcherGame.showAnimIntro = false;
		WarcherGame.backFromStories = false;
		Scenes.register();
	}

	/// <summary>Loads the scene and runs its first frame (Start).</summary>
	protected static void load(string scene) {
		Host.loadScene(scene);
		Host.step();
	}

	protected static T find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}

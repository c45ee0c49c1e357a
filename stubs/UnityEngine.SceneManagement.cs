// Stand-in for the engine's scene manager: the active scene's name, and loading a scene by name
// through the scenes the host registered.
using EngineStandIn;

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		internal static string activeName = "";

		public static Scene GetActiveScene() { return new Scene { name = activeName }; }

		/// <summary>The scene replaces the current one at the end of the next frame; then the operation is done.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			var op = new AsyncOperation();
			Host.later(() => { op.isDone = true; Host.loadScene(sceneName); });
			return op;
		}
	}
}

// Stand-in for UnityEngine.SceneManagement.SceneManager: LoadScene asks for a scene, and the start
// loads it after the frame.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		public static void LoadScene (string sceneName) {
			Engine.requestedScene = sceneName;
		}

	}

}

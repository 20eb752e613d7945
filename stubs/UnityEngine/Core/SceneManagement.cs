// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: LoadScene replaces the level at
// the start of the next frame (every root object not kept by DontDestroyOnLoad is destroyed and
// the level is built as Engine describes).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadLevel(sceneName, false);
		}
	}
}

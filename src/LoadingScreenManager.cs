using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by its build index: 0 is the main menu, 1 to 10 the stages.
/// </summary>
public static class LoadingScreenManager {

	public static void LoadScene (int sceneBuildIndex){
		SceneManager.LoadScene (sceneBuildIndex);
	}
}

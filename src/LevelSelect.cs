using UnityEngine;

/// <summary>
/// Scene 1. LevelIndex is 1-based and outlives the scene; 0 means no level (the free ride).
/// </summary>
public class LevelSelect : MonoBehaviour {
    public static int LevelIndex;

    public void SelectLevel(int level)
    {
        LevelIndex = level;
        MainMenu.FreeMode = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
}

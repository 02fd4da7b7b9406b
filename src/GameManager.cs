/*
 * Derives from Singleton and, on request, loads the scene whose name the serialized _gameSceneName
 * holds.
 */
using Patterns;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager> {

    [SerializeField] private string _gameSceneName;

    public void LoadGameScene() {
        SceneManager.LoadScene(_gameSceneName);
    }
}

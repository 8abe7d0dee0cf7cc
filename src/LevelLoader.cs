/*
 * Loads a scene by build index with LoadSceneAsync inside a coroutine, and hides originalScreen as
 * soon as the load begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelLoader : MonoBehaviour
{
    public GameObject loadingScreen,originalScreen;
    public Slider loadingSlider;
    public TMPro.TextMeshProUGUI progressText;
    
    void Start()
    {
        // Surviving the scene change keeps this object, and with it the coroutine, alive until the
        // load reports done.
        DontDestroyOnLoad(gameObject);
    }

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    
    }

    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        originalScreen.SetActive(false);
        // Yields one frame per pass until the operation finishes.
        while(!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            yield return null;
        }
    } 
}

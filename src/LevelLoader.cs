/*
 * Loads a scene by build index with LoadSceneAsync inside a coroutine: as soon as the load begins it
 * hides originalScreen, shows loadingScreen, and hands the progress to the slider and, as a
 * percentage, to the text; once the load is done the loader removes itself.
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
        loadingScreen.SetActive(true);
        // Yields one frame per pass until the operation finishes.
        while(!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loadingSlider.value = progress;
            progressText.text = Mathf.RoundToInt(progress * 100f) + "%";
            yield return null;
        }
        Destroy(gameObject);
    } 
}

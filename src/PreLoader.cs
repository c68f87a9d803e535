/*
 * Shows a loading screen and loads a scene by build index in the background, updating a slider and
 * percentage text each frame until loading completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreLoader : MonoBehaviour {

    public int sceneIndex;

    public GameObject loadingScreen;

    public Slider slider;

    public Text loadingText;


    void Start()
    {
        Time.timeScale = 1;
    }

    public void LoadSceneAsynchronously (int sceneIndex)
    {
        Debug.Log ("Scene index  "+sceneIndex);

        loadingScreen.SetActive(true);
        StartCoroutine(SceneToLoadNow(sceneIndex));
        
    }
    IEnumerator SceneToLoadNow(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // LoadSceneAsync progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps loading onto 0 to 1; progress 0.45 gives 0.5, shown as Loading... 50 %.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loadingText.text = "Loading... " + (progress * 100f).ToString("0") + " %";
            slider.value = progress;
            yield return null;
        }

       

    }

}

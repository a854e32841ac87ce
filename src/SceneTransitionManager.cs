using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// This script loads a Scene asynchronously behind a LoadingScreen scene
// Usage:   SceneTransitionManager.LoadScene(int) Loads a scene based on index value through inspector
// or      SceneTransitionManager.LoadScene(string) Loads a scene based on scene name
public class SceneTransitionManager : MonoBehaviour
{
    private static bool useIndex;
    private static int nextSceneIndex;
    private static string nextSceneName;
    private static string loadingScreenName = "LoadScreen";

    [SerializeField]
    private float minTime = 2.0f;
    [SerializeField]
    GameObject vamosLa;
    [SerializeField]
    GameObject carregandoText;
    private AsyncOperation async;
    private bool firstTime = true;
    private bool sceneLoaded;

    public static void LoadScene(int sceneIndex)
    {
        // Set LoadScreen to load
        useIndex = true;

        nextSceneIndex = sceneIndex;

        SceneManager.LoadScene(loadingScreenName);
    }
    
    public static void LoadScene(string sceneName)
    {
        // Set LoadScreen to load
        useIndex = false;

        nextSceneName = sceneName;

        SceneManager.LoadScene(loadingScreenName);
    }
    
    private void Start()
    {
        sceneLoaded = false;

        if (useIndex)
            async = SceneManager.LoadSceneAsync(nextSceneIndex);
        else
            async = SceneManager.LoadSceneAsync(nextSceneName);

        async.allowSceneActivation = false;
        
        StartCoroutine(LoadSceneAsync(async));
    }

    private void Update()
    {
        if (!sceneLoaded)
            return;

        if(Input.anyKeyDown)
        {
            async.allowSceneActivation = true;
            SetStart();
        }

        for (int i = 0; i < 10; i++)
        {
            if (Input.GetKeyDown("joystick 1 button " + i))
            {
                async.allowSceneActivation = true;
                SetStart();
            }
        }
    }

    IEnumerator LoadSceneAsync(AsyncOperation async)
    {
        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.

        float timer = 0;

        async.allowSceneActivation = false;

        while (async.progress != 0.9f || timer < minTime)
        {
            yield return null;

            timer = timer + Time.deltaTime;
        }

        sceneLoaded = true;

        vamosLa.SetActive(true);
        carregandoText.SetActive(false);
     }

     private void SetStart()
    {
        if(!GameManager.Manager._isStart)
        {
            GameManager.Manager._isStart = true;
        }
    }
}

/*
 * Begins loading the scene named by sceneName in the background on the first Update and holds its
 * activation until ActivateScene is called. Then, if widgetSuperParent is set, it fades the sprite
 * frame by frame before letting the new scene replace the current one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public UISprite sprite;
    private bool loadCalled = false;
    public string sceneName = "GameScene";
    public string mainscene = "MainScene";
    public UIWidget widgetSuperParent;

    private bool loadGameScene = false;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (loadCalled == false)
        {
            loadCalled = true;
            StartCoroutine(LoadScene());
        }
    }

    private IEnumerator LoadScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single); // 미리 읽어두고, 페이드가 끝나면 이 씬으로 바꿈
        // With activation held, reported progress stops at 0.9, which is why the next loop waits
        // for that value rather than 1.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {  // Loading이 다 되는 순간
            yield return null;
        }

        while (!loadGameScene)
        {
            yield return null;
        }

        if (widgetSuperParent != null)
        {
            while (widgetSuperParent.alpha > 0.01f)
            {
                // Each frame lowers the sprite's alpha by ten steps of 1/255, so a fully opaque
                // sprite reaches zero after about 26 frames.
                sprite.color = new Color(1f, 1f, 1f, sprite.color.a - 0.003921569f * 10f);
                yield return null;
            }
            if (widgetSuperParent.alpha < 0.1f)
            {
                async.allowSceneActivation = true;
            }
        }
        // Activation is allowed here in every case, so when widgetSuperParent is not set the fade
        // is simply skipped.
        async.allowSceneActivation = true;
    }

    public void ActivateScene()
    {
        loadGameScene = true;
    }
}

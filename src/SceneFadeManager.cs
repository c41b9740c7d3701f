/*
 * Persistent singleton that fades the screen to black, loads a scene, and fades back in, drawing a
 * full-screen texture from OnGUI while a fade runs. LoadLevel starts the TransScene coroutine. The
 * object survives the load through DontDestroyOnLoad, so the fade-in half continues in the new
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SceneFadeManager : SingletonMonoBehaviour<SceneFadeManager>
{
    Texture2D blackTexture;
    float fadeAlpha;
    bool isFading;

    public void Awake()
    {
        // シングルトンなので、重複分は消す
        if (this != Instance)
        {
            // Destroys only this duplicate component, not its GameObject.
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        // フェード用のテクスチャを作成
        blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
        blackTexture.SetPixel(0, 0, Color.white);
        blackTexture.Apply();
    }

    public void OnGUI()
    {
        if (!isFading)
        {
            return;
        }

        // 黒色でテクスチャを描画
        GUI.color = new Color(0, 0, 0, fadeAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
    }

    // 外部からの読み込み処理
    public void LoadLevel(string scene, float interval)
    {
        StartCoroutine(TransScene(scene, interval));
    }

    IEnumerator TransScene(string scene, float interval)
    {
        // だんだん暗く
        isFading = true;
        float time = 0;
        while (time <= interval)
        {
            // Example with interval 2: at time 1 alpha is 0.5, and the loop ends once time passes
            // 2.
            fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }


        // シーン切替
        Application.LoadLevel(scene);

        // だんだん明るく
        time = 0;
        while (time <= interval)
        {
            fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }

        isFading = false;
    }
}

/*
 * Drives a full-screen NGUI sprite as a fade overlay and a now-loading indicator, all through one
 * Singleton<FadeManager> instance. LoadLevel chains Darkly with Brightly. Darkly raises the
 * sprite's alpha from 0 to 1, unloads unused assets and loads the scene. Brightly stops any
 * loading display, lowers the alpha back to 0 and hides the sprite. The static LoadingStart and
 * LoadingStop forward to the instance, which starts and stops the ILoading coroutine by name. The
 * ngui sprite is used without a null check, so it must be assigned before any fade runs; the
 * loading sprite and labels may be left null.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェードとロード中の表示を管理するクラス
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
    /// <summary>
    /// フェードの仕方
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// NGUI
        /// </summary>
        NGUI,
        /// <summary>
        /// Texture(未実装)
        /// </summary>
        Texture_未実装,
    }

    /// <summary>
    /// 使用するフェードの種類
    /// type毎にフェードのオブジェクトが違うので
    /// 使いたい種類を選択して、欲しいオブジェクトに
    /// アタッチしてください
    /// </summary>
    public Type type = FadeManager.Type.NGUI;

    [SerializeField]
    private UISprite ngui;

    [SerializeField]
    private UISprite nowloading;

    [SerializeField]
    private UILabel nowloading_label;

    [SerializeField]
    private UILabel nowloading_dot;

    /// <summary>
    /// NGUISpriteアクセサ
    /// </summary>
    public UISprite NGUISprite
    {
        get
        {
            return this.ngui;
        }
        set
        {
            this.ngui = value;
        }
    }
    public UISprite NowLoading
    {
        get
        {
            return this.nowloading;
        }
        set
        {
            this.nowloading = value;
        }
    }
    public UILabel NowLoadingLabel
    {
        get
        {
            return this.nowloading_label;
        }
        set
        {
            this.nowloading_label = value;
        }
    }
    public UILabel NowLoadingDot
    {
        get
        {
            return this.nowloading_dot;
        }
        set
        {
            this.nowloading_dot = value;
        }
    }

    /// <summary>
    /// フェード中はTRUE
    /// </summary>
    public bool isFading { get; set; }

    private void Awake()
    {
        // A UIPanel at depth 50 is added only when the object lacks one, so a panel set up in the
        // scene keeps its own depth.
        if (this.gameObject.GetComponent<UIPanel>() == null)
        {
            var panel = this.gameObject.AddComponent<UIPanel>();
            panel.depth = 50;
        }
    }

    /// <summary>
    /// 表示SetActiveメソッド
    /// アルファ値を変更できる
    /// </summary>
    /// <param name="active">表示(true)/非表示(false)</param>
    public static void SetActive(bool active, float alpha = 1)
    {
        Singleton<FadeManager>.Instance._SetActive(active, alpha);
    }
    private void _SetActive(bool active, float alpha)
    {
        ngui.SetActive(active);
        ngui.SetColor(alpha);
    }
    
    /////////////////////////////////

    /// <summary>
    /// シーン遷移系メソッド
    /// このメソッドを使って遷移させる事でフェードが
    /// 使用できます。
    /// </summary>
    /// <param name="scene">遷移先のシーン名</param>
    /// <param name="intime">遷移前のフェード時間</param>
    /// <param name="outtime">遷移後のフェード時間</param>
    public void LoadLevel(string scene, float intime, float outtime)
    {
        // The coroutine runs on this component, so the transition stops if this object is disabled
        // or destroyed.
        StartCoroutine(TransScene(scene, intime, outtime));
    }

    IEnumerator TransScene(string scene, float intime, float outtime)
    {
        yield return StartCoroutine(Darkly(scene, intime));
        yield return StartCoroutine(Brightly(outtime));
    }

    /// <summary>
    /// 徐々に暗くするメソッド(コルーチン)
    /// </summary>
    /// <param name="scene">遷移先のシーン名</param>
    /// <param name="interval">フェードする時間</param>
    /// <param name="action">ロードシーンの直前に実行するメソッドを渡せる。</param>
    /// <returns></returns>
    public IEnumerator Darkly(string scene, float interval, System.Action action = null)
    {
        ngui.SetActive(true);
        ngui.SetColor(0);
        // Waits one frame at alpha 0 before the timed loop starts counting.
        yield return null;
        float time = 0;
        while (time <= interval)
        {
            time += Time.deltaTime;
            // Mathf.Lerp clamps its t, so a last frame that overshoots the interval still gives 1.
            // With an interval of 0 the division gives infinity, and alpha jumps straight to 1.
            float alpha = Mathf.Lerp(0, 1, time / interval);
            ngui.SetColor(alpha);
            yield return null;
        }
        ngui.SetColor(1);
        // Waits for asset unloading to finish while the screen is fully covered, then runs the
        // optional action just before the scene load.
        yield return Resources.UnloadUnusedAssets();
        if (action != null)
            action();
        Application.LoadLevel(scene);
    }

    /// <summary>
    /// ロード中の表示を開始するメソッド
    /// </summary>
    public static void LoadingStart()
    {
        Singleton<FadeManager>.Instance._LoadingStart();
    }
    /// <summary>
    /// ロード中の表示を停止するメソッド
    /// </summary>
    public static void LoadingStop()
    {
        Singleton<FadeManager>.Instance._LoadingStop();
    }
    private void _LoadingStart()
    {
        // Started by name so that _LoadingStop can stop it with StopCoroutine using the same
        // string.
        StartCoroutine("ILoading");
    }
    private void _LoadingStop()
    {
        StopCoroutine("ILoading");
        if (nowloading != null)
            nowloading.SetActive(false);
        if (nowloading_label != null)
            nowloading_label.SetActive(false);
        if (nowloading_dot != null)
            nowloading_dot.text = string.Empty;
    }

    private IEnumerator ILoading()
    {
        ngui.SetActive(true);
        ngui.SetColor(1);
        if (nowloading != null)
            nowloading.SetActive(true);
        if (nowloading_label != null)
            nowloading_label.SetActive(true);

        int count = 1;
        while (true)
        {
            if (nowloading != null || nowloading_label != null)
            {
                if (nowloading_dot != null)
                {
                    // One dot is added every fifth frame, and the text is cleared when a fifth dot
                    // would show. Frames 5, 10, 15 and 20 give one to four dots, and frame 25
                    // empties the text.
                    if (count % 5 == 0)
                    {
                        nowloading_dot.text += ".";
                        if (nowloading_dot.text.Length >= 5)
                            nowloading_dot.text = string.Empty;
                    }
                }
            }
            count++;
            yield return null;
        }
    }

    /// <summary>
    /// シーン以外の色々に使えるフェードイン　シーン読み込みにも使えるが推奨しない。
    /// </summary>
    /// <param name="interval"></param>
    /// <returns></returns>
    public IEnumerator Brightly(float interval)
    {
        ngui.SetActive(true);
        ngui.SetColor(1);
        yield return null;
        // The loading display is stopped only after the overlay has been forced opaque, so the
        // fade-in reveals the scene rather than the indicator.
        _LoadingStop();
        float time = 0;
        int count = 1;
        while (time <= interval)
        {
            time += Time.deltaTime;
            float alpha = Mathf.Lerp(1, 0, time / interval);
            ngui.SetColor(alpha);
                yield return null;
        }
        ngui.SetColor(0);
        ngui.SetActive(false);
        yield return null;
    }
}

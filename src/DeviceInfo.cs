/*
 * Works out the screen density of an Android device once, in the static constructor, and exposes
 * it as a DPI value, two texture scale factors and a tablet flag. GetDispInfo sets defaults, reads
 * android.util.DisplayMetrics through the Unity Java bridge and lets GetAndroidRatio map the
 * density bucket to ratios. It then writes every result to PlayerPrefs, and the constructor reads
 * the properties back from there.
 */
using System;
using UnityEngine;

public class DeviceInfo
{
    /// <summary>
    /// ピクセル数 / pt(dp)
    /// </summary>
    public static int Dpi { get; private set; }
    /// <summary>
    /// テクスチャ作る用の倍率
    /// </summary>
    public static float DpiRatio { get; private set; }
    /// <summary>
    /// テクスチャ作る用の倍率(Web)
    /// </summary>
    public static float WebDpiRatio { get; private set; }
    /// <summary>
    /// タブレット判断
    /// </summary>
    public static bool IsTablet { get; private set; }

    private static void GetDispInfo()
    {
        // These defaults match the 320 dpi case and stay in place if a Java call inside the try
        // fails.
        DpiRatio = 0.5f;
        WebDpiRatio = 2;
        IsTablet = false;
        //-----------------デバイス情報 DPI 取得-------------------
        using (var metrics = new AndroidJavaObject("android.util.DisplayMetrics")) //DisplayMetricsを生成
        using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var Activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (var windowmanager = Activity.Call<AndroidJavaObject>("getWindowManager"))
        using (var display = windowmanager.Call<AndroidJavaObject>("getDefaultDisplay"))
        {
            try
            {
                // getMetrics fills the passed DisplayMetrics object in place, so every field read
                // below comes from this one call.
                display.Call("getMetrics", metrics); //引数にmetricsを入れて実行
                int _densityDpi = metrics.Get<int>("densityDpi"); //densityDpiを取得（フィールドの値を取得）
                GetAndroidRatio(_densityDpi);
                // Dpi is stored only when this read succeeds; otherwise whatever an earlier launch
                // stored stays under the key.
                PlayerPrefs.SetInt("Dpi", _densityDpi);

                //解像度取得
                int widthPixels = metrics.Get<int>("widthPixels"); //横幅（ピクセル数）
                int heightPixels = metrics.Get<int>("heightPixels"); //高さ（ピクセル数）
                // Example: 1080 x 1920 pixels at 480 dpi on both axes gives 2.25 x 4 inches and a
                // diagonal of about 4.59, below the 6.5 inch limit, so the device is not a tablet.
                float xdpi = metrics.Get<float>("xdpi"); //横の1インチあたりのピクセル数
                float ydpi = metrics.Get<float>("ydpi"); //縦の1インチあたりのピクセル数

                //ディスプレイの横サイズをインチ単位で取得
                double widthInches = (double)widthPixels / (double)xdpi;

                //ディスプレイの縦サイズをインチ単位で計算
                double heightInches = (double)heightPixels / (double)ydpi;

                // ディスプレイの対角線サイズを計算(pow()はべき乗の計算(引数:底,指数。戻り値:計算結果))
                double diagonalInches = System.Math.Sqrt(System.Math.Pow(widthInches, 2) + System.Math.Pow(heightInches, 2));

                // ディスプレイサイズからタブレットかどうかを判断
                IsTablet = diagonalInches > 6.5 ? true : false;
            }
            catch (UnityEngine.AndroidJavaException e)
            {
                Debug.LogWarning("AdManager------>GetDispInfo Err");
                Debug.LogException(e);
            }
        }
        // These writes run whether or not the read succeeded, so the constructor finds all three
        // keys once GetDispInfo returns.
        PlayerPrefs.SetFloat("DpiRatio", DpiRatio);
        PlayerPrefs.SetFloat("WebDpiRatio", WebDpiRatio);
        PlayerPrefs.SetString("istablet", IsTablet ? "true" : "false");
    }

    private static void GetAndroidRatio(int densitydpi)
    {
        // DpiRatio is about 160 / densityDpi and WebDpiRatio is densityDpi / 160, so 480 gives
        // 0.333 and 3. Any density not listed here, such as 400, falls to 1 and 1.
        switch (densitydpi)
        {
            // ldpi advanceに使ったらマイナス
            case 120: DpiRatio = 1.333f; WebDpiRatio = 3f / 4;  break;
                // mdpi base => hp用advance*2
            case 160: DpiRatio = 1f; WebDpiRatio = 1; break;
                // hdpi advance*3/2
            case 240: DpiRatio = 0.666f; WebDpiRatio = 3f / 2; break;
                // xhdpi  <= sd用 advance*2
            case 320: DpiRatio = 0.5f; WebDpiRatio = 2f / 1; break;
                //xxhdpi <= xhd用 advance*3
            case 480: DpiRatio = 0.333f; WebDpiRatio = 3f / 1; break;
                //xxxhdpi
            case 640: DpiRatio = 0.25f; WebDpiRatio = 4f / 1; break;
            default: DpiRatio = 1f; WebDpiRatio = 1; break;
        }
    }

    static DeviceInfo()
    {
        GetDispInfo();
        // Only Dpi depends on HasKey, and it stays 0 when no density has ever been stored.
        if (PlayerPrefs.HasKey("Dpi"))
            Dpi = PlayerPrefs.GetInt("Dpi", 0);
        DpiRatio = PlayerPrefs.GetFloat("DpiRatio", 0.5f);
        WebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio", 0.5f);
        IsTablet = PlayerPrefs.GetString("istablet", "false") == "true" ? true : false;
        Debug.Log("Dpi->" + Dpi + "/DpiRatio->" + DpiRatio + "/WebDpiRatio->" + WebDpiRatio);
    }
}

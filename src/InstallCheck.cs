/*
 * Posts an install check to the server, identified by a random id kept in PlayerPrefs. The static
 * constructor creates a GameObject carrying this component so that its coroutines can run.
 * IEexecution hands back the ICheck coroutine, which callers must run themselves. ICheck posts the
 * id, waits up to five seconds, and leaves the outcome in IsDone and IsTimeout.
 */
using UnityEngine;
using System.Collections;
using PririVan;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class InstallCheck : MonoBehaviour
{
    private static readonly InstallCheck instance;

    public static bool IsDone { get; private set; }
    public static bool IsTimeout { get; private set; }

    static InstallCheck()
    {
        instance = new GameObject("InstallCheck").AddComponent<InstallCheck>();
    }

    public static IEnumerator IEexecution()
    {
        return instance.ICheck();
    }

    private string StringBuilder(params object[] value)
    {
        StringBuilder adddata = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            adddata.Append(value[i]);
        }
        return adddata.ToString();
    }

    /// <summary>
    /// The id is built once and then reused. Sixteen random bytes in hex plus the current time are
    /// hashed with SHA-256, and characters 1 to 20 of the lowercase hex digest get an sm prefix.
    /// The result is encrypted before it is stored. DataTransmission.IPostRequest reads the same
    /// key for its hash field.
    /// </summary>
    private string CookieCreate()
    {
        string cookie = PlayerPrefs.GetString("クッキー", string.Empty);
        if (string.IsNullOrEmpty(cookie))
        {
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            byte[] randombytes = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randombytes);
            }
            string hashstr = StringBuilder(BitConverter.ToString(randombytes), time);
            byte[] src = Encoding.UTF8.GetBytes(hashstr);

            SHA256 sha = SHA256.Create();
            byte[] dest = sha.ComputeHash(src);
            sha.Clear();

            string tmpkey = BitConverter.ToString(dest).ToLower().Replace("-", "");
            cookie = Crypt.Encrypt(StringBuilder("sm", tmpkey.Substring(1, 20)));
            PlayerPrefs.SetString("クッキー", cookie);
        }
        return cookie;
    }

    IEnumerator ICheck()
    {
        // URLの設定
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "installcheck.php");
        WWWForm form = new WWWForm();
        form.AddField("aid", "YOUR_APP_ID");
        form.AddField("os", "android");
        form.AddField("unique_id", CookieCreate());

        using (WWW www = new WWW(url, form))
        {
            // This coroutine ends when the request completes or five seconds after it began, and
            // it sets IsTimeout only in the second case.
            var timeout = ResponceCheckForTimeOutWWW(www, 5f);
            yield return StartCoroutine(timeout);
            try
            {
                // IsDone becomes true only when there was no timeout and no error; every other
                // path sets it false.
                if (!IsTimeout)
                {
                    if (string.IsNullOrEmpty(www.error))
                    {
                        IsDone = true;
                        yield break;
                    }
                    else
                    {
                        RequestWWWFaild();
                        string err = PublicMethod.StringBuild("InstallCheck--->エラーが発生しました。\n", www.error);
                        Debug.LogWarning(err);
                        yield break;
                    }
                }
                else
                {
                    RequestWWWFaild();
                    {
                        string err = PublicMethod.StringBuild("InstallCheck--->通信がタイムアウトしました\n", www.error);
                        Debug.LogWarning(err);
                        yield break;
                    }
                }
            }
            catch (Exception e)
            {
                RequestWWWFaild();
                string err = PublicMethod.StringBuild("InstallCheck--->サーバーと通信できません、ファイルの確認をして下さい。\n", e.Message);
                Debug.LogWarning(err);
                yield break;
            }
        }
    }

    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        float requestTime = Time.time;
        IsTimeout = false;
        // The limit is measured with Time.time, which follows the time scale, so with a timeScale
        // of 0 the limit is never reached.
        while (!www.isDone)
        {
            if (Time.time - requestTime < timeout)
                yield return null;
            else
            {
                IsTimeout = true;
                break;
            }
        }
        yield return null;
    }

    private void RequestWWWFaild()
    {
        IsDone = false;
    }
}

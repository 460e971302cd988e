using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace PririVan
{
    /// <summary>
    /// プレイヤーの各データをサーバーに対応させる為にネットワークにアクセスするクラス
    /// </summary>
    public class DataTransmission : MonoBehaviour
    {
        
        /// <summary>
        /// 本番はTrue
        /// </summary>
        public bool transmission;

        /// <summary>
        /// When set, Start runs DataCreate as soon as the component starts.
        /// </summary>
        public bool auto;

        private string member_check_url = "None";

        /// <summary>
        /// POSTリクエストを投げて返り値を処理する
        /// </summary>
        /// <param name="url">Url.</param>
        /// <param name="ostype">送信するOSの種類を切り替える</param>
        /// <param name="postdata">アクセストークンなどのPOST用のデータ</param>
        public static IEnumerator IPostRequest(string url, bool ostype,params PostData[] postdata)
        {
            // A new form is built on each call, so fields never carry over between requests.
            WWWForm adddata = new WWWForm();
            // The hash comes from the key that InstallCheck.CookieCreate fills; if that key has
            // never been written, the field is empty.
            adddata.AddField("hash", PlayerPrefs.GetString("クッキー"));
            // With ostype false, os is sent as the integer 1; with true, it is sent as the string
            // android.
            if (!ostype)
                adddata.AddField("os", 1);
            else
                adddata.AddField("os", "android");
            for (int i = 0; i < postdata.Length; i++)
            {
                // Only string and int values are added, and a value of any other type, such as a
                // float, is dropped without notice.
                Type valuetype = postdata[i].Value.GetType();
                if (valuetype == typeof(string))
                {
                    adddata.AddField(postdata[i].Key, postdata[i].Value.ToString());
                }
                else if (valuetype == typeof(int))
                {
                    // The int overload of AddField is used, so the value goes out as its decimal
                    // text.
                    adddata.AddField(postdata[i].Key, (int)postdata[i].Value);
                }
            }
            string log = PublicMethod.StringBuild("DataTransmission-->IPostRequest：", url);
            Debug.Log(log);
            using (WWW www = new WWW(url, adddata))
            {
                // Yielding the WWW suspends the coroutine until the request finishes.
                yield return www;
                // Exceptions raised while handling the response, including those thrown by the
                // callbacks, are logged as errors and end the coroutine without calling ErrAction.
                try
                {
                    if (www.isDone)
                    {
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();
                            string err = PublicMethod.StringBuild("DataTransmission-->IPostRequest Warning!!!\n", www.error);
                            Debug.LogWarning(err);
                            yield break;
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                        }
                    }
                }
                catch (Exception e)
                {
                    string err = PublicMethod.StringBuild("DataTransmission-->IPostRequest Err!!!\n", e);
                    Debug.LogError(err);
                    yield break;
                }
            }
        }

        public static bool ishash { get; private set; }

        /// <summary>
        /// Both callbacks are shared by every request in the process and stay set until replaced,
        /// so a callback set for one request also fires for any other request running at the same
        /// time.
        /// </summary>
        public static System.Action SuccessAction { get; set; }
        public static System.Action ErrAction { get; set; }

        /// <summary>
        /// GETリクエストを投げて返り値を処理する
        /// </summary>
        /// <param name="url">Url.</param>
        /// <param name="ostype">送信するOSの種類を切り替える</param>
        /// <param name="getdata">アクセストークンなどのGET用のデータ</param>
        public static IEnumerator IGetRequest(string url,bool ostype,params GetData[] getdata)
        {
            StringBuilder adddata = new StringBuilder();
            adddata.Append(url);
            // The GET path reads a different PlayerPrefs key than IPostRequest does, and falls
            // back to twelve zeros when that key is missing.
            adddata.Append(string.Format("?hash={0}", PlayerPrefs.GetString("hash", "000000000000")));
            if (!ostype)
                adddata.Append(string.Format("&os={0}", 1));
            else
                adddata.Append(string.Format("&os={0}", "android"));
            for (int i = 0; i < getdata.Length; i++)
            {
                // Each item's ToString output is appended as is, and no separator is added here.
                adddata.Append(getdata[i].ToString());
            }
            var requesturl = adddata.ToString();
            string log = PublicMethod.StringBuild("DataTransmission-->IGetRequest：", requesturl);
            Debug.Log(log);
            // The whole URL, including the hash, goes in the request line rather than in a body.
            using (WWW www = new WWW(requesturl))
            {
                yield return www;
                try
                {
                    if (www.isDone)
                    {
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();
                            string err = PublicMethod.StringBuild("DataTransmission-->IGetRequest Warning!!!\n", www.error);
                            Debug.LogWarning(err);
                            yield break;
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                            // Unlike IPostRequest, the GET path also logs the response body on
                            // success.
                            Debug.Log(www.text);
                        }
                    }
                }
                catch (Exception e)
                {
                    string err = PublicMethod.StringBuild("DataTransmission-->IGetRequest Err!!!\n", e);
                    Debug.LogError(err);
                    yield break;
                }
            }
        }

        /// <summary>
        /// アプリケーションログをサーバーに送信する
        /// </summary>
        /// <param name="ostype">送信するOSの種類を切り替える</param>
        /// <param name="postdata">POST用のデータ</param>
        public static IEnumerator LogToServer(bool ostype, params PostData[] postdata)
        {
            // URLの設定
            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "clear_update.php");
            // Returns the coroutine without starting it.
            return IPostRequest(url, ostype, postdata);
        }

        /// <summary>
        /// インストールの状態を確認する
        /// </summary>
        /// <param name="ostype">送信するOSの種類を切り替える</param>
        /// <param name="getdata">GET用のデータ</param>
        public static IEnumerator IInstallCheck(bool ostype, params GetData[] getdata)
        {
            // URLの設定
            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "installcheck.php");
            return IGetRequest(url, ostype, getdata);
        }

        public static void PlayerDataTransmission()
        {
        }

        public static void PlayerDataTransmissionToForm()
        {
        }

        private IEnumerator Start()
        {
            if (auto)
            {
                // Start is itself a coroutine here, so Unity waits on DataCreate through it.
                yield return StartCoroutine("DataCreate");
            }
                
        }

        private void _PlayerDataTransmission()
        {
            // Started by name, so it can be stopped with StopCoroutine using the same string.
            StartCoroutine("DataCreate");
        }

        private void _PlayerDataTransmissionToForm()
        {
            StartCoroutine("DataCreateToFrom");
        }

        public IEnumerator DataCreate()
        {
            // Builds a query-style string such as myHash=<stored hash>&os=android&version=101,
            // which Transmission posts as a single form field.
            StringBuilder data = new StringBuilder();
            data.Append("myHash=");
            data.Append(PlayerPrefs.GetString("hash", "000000000000"));
            data.Append("&os=");
            data.Append("android");
            data.Append("&version=");
            data.Append(101);
            Debug.Log(data.ToString());
            string newdata = data.ToString();
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            // The indicator is started and stopped whether or not anything is sent.
            Handheld.StartActivityIndicator();
            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newdata));
            }
            Handheld.StopActivityIndicator();
            yield return null;
        }

        public IEnumerator DataCreateToFrom()
        {
            WWWForm newform = new WWWForm();
            // Unlike DataCreate, the values go out as separate UTF-8 form fields rather than one
            // packed string, and no version is sent.
            newform.AddField("myHash", PlayerPrefs.GetString("hash", "000000000000"), Encoding.UTF8);
            newform.AddField("os", "android", Encoding.UTF8);
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();
            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newform));
            }
            Handheld.StopActivityIndicator();
            yield return null;
        }

        /// <summary>
        /// Posts the packed string in a form field named d. The result is only logged, and neither
        /// SuccessAction nor ErrAction is called.
        /// </summary>
        private IEnumerator Transmission(string arg_cryptdata)
        {
            Debug.Log("DataTransmission::Transmission");
            //------WWWクラスによる送信開始------
            //WWWクラス用のWWWFormクラスのインスタンスの作成
            WWWForm form = new WWWForm();
            //文字列を"d"というフィールドに入れる。
            form.AddField("d", arg_cryptdata);
            //WWWクラスのコンストラクタにUlRと上で作成したWWWForm型を入れることで
            //WWWForm型の情報を指定したURLに送信できる
            using (WWW www = new WWW(member_check_url, form))
            {
                //通信の処理が終わるまで待機
                yield return www;
                //通信したデータの成否を表示
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
            //------WWWクラスによる送信終了------
        }

        /// <summary>
        /// Works like the string overload, but sends the caller's form unchanged.
        /// </summary>
        private IEnumerator Transmission(WWWForm form)
        {
            Debug.Log("DataTransmission::Transmission");
            //------WWWクラスによる送信開始------
            //WWWクラスのコンストラクタにUlRとWWWForm型を入れることで
            //WWWForm型の情報を指定したURLに送信できる
            using (WWW www = new WWW(member_check_url, form))
            {
                //通信の処理が終わるまで待機
                yield return www;
                //通信したデータの成否を表示
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
            //------WWWクラスによる送信終了------
        }
    }
}

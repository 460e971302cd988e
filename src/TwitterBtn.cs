/*
 * Posts a fixed com value and the saved MyScore to a score server, then opens the Twitter tweet
 * intent with the server's URL-escaped reply as the text.
 */
using UnityEngine;
using System.Collections;

public class TwitterBtn : MonoBehaviour {

	// Use this for initialization
	void start () {
	
	}

	void SendTwitterBtn()
	{
		StartCoroutine(sendTwitter());
	}

	public IEnumerator sendTwitter()
	{
		//スコアを取得
		string getMessageUrl = "http://scoreserver.example/prison/twitter/str_a.php";
		WWWForm form = new WWWForm();
		
		form.AddField("com",0);
		//スコアを加える
		form.AddField("point",PlayerPrefs.GetInt("MyScore"));
		
		WWW www = new WWW(getMessageUrl,form);
		yield return www;
		
		// When the request fails, only a warning is logged and no browser is opened.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogWarning(www.error);
			yield break;
		}
		Debug.Log(www.text);
		string format = "https://twitter.com/intent/tweet?&text={0}";
		string url = string.Format(format, WWW.EscapeURL(www.text));
		Application.OpenURL(url);
	}
	
	
}

/*
 * Drives a hint page in a web view that sits on the same object. Awake initializes the view and
 * hides the optional frame. Init builds the hint address from the stage id and the ad and answer
 * flags, then loads it once. Show and Hide switch visibility through IsVisibility, swap the
 * rectangle ad and run the optional show and hide coroutines. Hide waits for its coroutine to
 * finish before the view disappears.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour
{
	[SerializeField]
	GameObject frame = null;
	
	public Func<IEnumerator> show_delegate = null;
	public Func<IEnumerator> hide_delegate = null;
	
	/// <summary>
	/// Static, so the last visibility set by any instance is what every instance reports.
	/// </summary>
	public static bool IsView { get; private set; }
	public bool IsVisibility {
		get {
			return IsView;
		}
		set {
			IsView = value;
			// Without a web view the flag is forced back to false, so the frame below stays hidden
			// too.
			if(webviewobj != null) {
				webviewobj.SetVisibility(value);
			}else {
				IsView = false;
				Debug.LogWarning("HintWebView---->WebViewObject Err!!");
			}
			if(frame != null) {
				frame.SetActive(IsView);
			}
		}
	}
	
	[SerializeField]
	bool isanswer = true;
	
	WebViewObject webviewobj = null;
	bool isinit = false;
	
	int top = 0;
	
	void Awake() {
		webviewobj = gameObject.GetComponent<WebViewObject>();
		if(webviewobj != null) {
			webviewobj.Init(msg => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		}
		if(frame != null) {
			frame.SetActive (false);
		}
	}
	
	void Start() {
		var cam = GameObject.FindGameObjectWithTag ("UICamera").camera;
		var point = cam.WorldToScreenPoint(transform.position);
		top = Mathf.CeilToInt (Screen.height - point.y);
	}
	
	public void Init(int id) 
	{
		// isinit makes the page load at most once per component; later calls with another id are
		// ignored.
		if(webviewobj != null && isinit == false) {
			try{
				var url = PublicMethod.StringBuild(
					ServerExamination.BaseURL,
					"/hint.php",
					"?os=",
					"android",
					"&stage=",
					id,
					"&adenable=",
					AdManager.IsAd ? "adon" : "adoff",
					"&answer=",
					isanswer ? "on" : "off"
				);
				webviewobj.LoadURLWithData(url);
				try{
					isinit = true;
					webviewobj.SetMargins(0, 100, 0, 0);
				}catch(Exception e) {
					string err = PublicMethod.StringBuild("HintWebView---->Init SetMargins Err!!\n", e.Message);
					Debug.LogWarning(err);
				}
			}catch(Exception e) {
				string err = PublicMethod.StringBuild("HintWebView---->Init LoadURLWithData Err!!\n", e.Message);
				Debug.LogWarning(err);
			}
		}
	}
	
	public void Show() 
	{
		IsVisibility = true;
		AdManager.Instance.RectangleHide(string.Empty);
		if(show_delegate != null) {
			StartCoroutine(IShowEventStart());
		}
	}
	
	IEnumerator IShowEventStart() 
	{
		yield return StartCoroutine(show_delegate());
	}
	
	public void Hide() 
	{
		AdManager.Instance.RectangleShow(string.Empty);
		StartCoroutine(IHideEventStart());
	}
	
	IEnumerator IHideEventStart() 
	{
		if(hide_delegate != null) {
			yield return StartCoroutine(hide_delegate());
		}
		IsVisibility = false;
	}
}

/*
 * Awake reads the saved tool and cursor offsets and finds the footer and header banner bases by
 * name. It then moves the footer to the bottom centre and the header to the top centre of the
 * screen in world space, using the main camera.
 */
using UnityEngine;

public class ToolBarManager : MonoBehaviour {

	//常駐の背景
	GameObject FooterBannerBase;
	GameObject HeaderBannerBase;

	//まだ候補
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;

	UIAnchor UiBottomToolBarAnchor;
	void Awake()
	{
		//交互のオフセットセーブしてるから
		int toolpos = PlayerPrefs.GetInt("toolpos",0);
		//交互のオフセットセーブしてるから
		int cursorpos = PlayerPrefs.GetInt("cursorpos",0);

		//背景をセット
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		//この辺から候補
		HeaderBannerBase = GameObject.Find("HeaderBannerBase");

		Vector3 worldPos;

		//バナーの下地の位置を調整
		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), 0, 0));
		// The footer keeps its own z, so only x and y follow the screen point; the header's z is
		// set to 0.
		FooterBannerBase.transform.position = new Vector3(worldPos.x,worldPos.y, FooterBannerBase.transform.position.z);

		//バナーの上地の位置を調整
		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), Screen.height, 0));
		HeaderBannerBase.transform.position = new Vector3(worldPos.x, worldPos.y, 0);

		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio") , 0));
		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), Screen.height , 0));
		//検証
		Debug.Log(FooterBannerBase.transform.localPosition);
	}

	// Use this for initialization
	void Start () {
	
	}

}

/*
 * Awake finds the footer banner, the toolbars and two UIAnchors by name. It places the footer at
 * the bottom centre of the screen and the top toolbar at the top centre, and lifts both bottom
 * bars above the footer. Every lookup must find its object, because the results are used without
 * checks.
 */
using UnityEngine;

public class UiToolBarManager : MonoBehaviour {
	//常駐の背景
	GameObject FooterBannerBase;

	//まだ候補
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;

	UIAnchor BottomToolBarAnchor;
	UIAnchor BottomCursorBarAnchor;
	void Awake()
	{
		//交互のオフセットセーブしてるから
		int toolpos = PlayerPrefs.GetInt("toolpos",0);
		//交互のオフセットセーブしてるから
		int cursorpos = PlayerPrefs.GetInt("cursorpos",0);

		//背景をセット
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		//この辺から候補

		BottomToolbar = GameObject.Find("BottomToolbar");
		BottomCursorbar = GameObject.Find("BottomCursorbar");
		TopToolBar = GameObject.Find("TopToolbar");

		BottomToolBarAnchor = GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>();
		BottomCursorBarAnchor = GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>();

		Vector3 worldPos;

		//バナーの下地の位置を調整
		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), 0, 0));
		FooterBannerBase.transform.position = new Vector3(worldPos.x,worldPos.y, FooterBannerBase.transform.position.z);

		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio") , 0));

		//スライダーのオフセットを変更
		BottomToolBarAnchor.pixelOffset.y =  FooterBannerBase.renderer.bounds.max.y - FooterBannerBase.renderer.bounds.min.y + toolpos;
		BottomCursorBarAnchor.pixelOffset.y =  FooterBannerBase.renderer.bounds.max.y - FooterBannerBase.renderer.bounds.min.y + cursorpos;
	
		worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), Screen.height , 0));

		// Only x and y follow the top centre of the screen; the toolbar keeps its own z.
		TopToolBar.transform.position = new Vector3(worldPos.x, worldPos.y, TopToolBar.transform.position.z);
		//検証
		Debug.Log(FooterBannerBase.transform.localPosition);
	}

	// Use this for initialization
	void Start () {
	}
	void Update()
	{
	}

}

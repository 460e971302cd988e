/*
 * Toggles the menu panel when its own collider is clicked. Opening the menu hides the ad icon and
 * banners, and closing it restores them. AdState is read once from saved prefs and decides which
 * banners are affected.
 */
using UnityEngine;

public class MenuBarManager : MonoBehaviour {
	
	public tk2dSprite MenubarSprite;
	public bool MenubarFlg;
	public tk2dSprite MenubarBtnSprite;
	public GameObject MenuBg;
	public GameObject AdWebViewIcon;
	public GameObject AdHeaderBanner;
	public GameObject BarManager;
	
	public int AdState;
	
	void Start () {
		AdState = PlayerPrefs.GetInt("adEnable");
		Invoke("BtnColliderStart", 13);
	}
	
	void BtnColliderStart() {												//// 動作中にスプライトのコリジョンをオンにする
		collider.enabled = true;
	}

	void OnMouseDown() {
		if (MenubarFlg == false) {
				// Messages go by name to BarManager, which must define methods with these exact
				// spellings; AdState 1 means top banner, 2 bottom, 3 both, and any value of 1 or
				// more covers the icon.
				if(AdState >= 1) 
					BarManager.SendMessage("AdWEbViewIconOff");						////// アイコンも消そう
				if(AdState == 1 || AdState == 3)
					BarManager.SendMessage("AdViewTopOff");							////// 上にもらった広告は消す
				if(AdState == 2 || AdState == 3)
					BarManager.SendMessage("AdViewBottomOff");						////// 下にもらった広告も消す
			
				MenubarBtnSprite.collider.enabled = false;						////// MenubarのBtnスプライトがグレーになった時にコリジョンが切れちゃうから
				// The open state shows the button fully opaque; closing dims it back to alpha
				// 0.265.
				MenubarBtnSprite.color = new Color(MenubarBtnSprite.color.r,MenubarBtnSprite.color.g,MenubarBtnSprite.color.b,1f);
				MenuBg.SetActive(true);											////// Menuオプションが見れる
				MenubarFlg = true;
		}else if(MenubarFlg == true) {
				if(AdState >= 1)
					BarManager.SendMessage("AdWEbViewIconOn");						////// アイコン表示
				if(AdState == 1 || AdState == 3)
					BarManager.SendMessage("AdViewTopOn");							////// 上の広告表示
				if(AdState == 2 || AdState == 3) 
					BarManager.SendMessage("AdViewBottomOn");						////// 下の広告表示
			
				MenubarBtnSprite.collider.enabled = false;						////// MenubarのBtnスプライトがグレーになった時にコリジョンが切れちゃうから
				MenubarBtnSprite.color = new Color(MenubarBtnSprite.color.r,MenubarBtnSprite.color.g,MenubarBtnSprite.color.b,0.265f);
				MenuBg.SetActive(false);										////// Menubarのオプション消してください。
				MenubarFlg = false;
		}
	}
}

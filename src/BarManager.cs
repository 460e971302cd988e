/*
 * Lays out the bottom toolbar and the top and bottom ad views for the ad mode stored in
 * PlayerPrefs "adEnable" (0 none, 1 top, 2 bottom, 3 both), then offers message-driven show and
 * hide handlers. Start reads the saved tool margin and runs AdGo once. AdGo measures the top edge
 * of the NendAdBanner sprite, passes it to Toolarea, and places objects from that value. The other
 * methods only forward VisibilityOn or VisibilityOff messages to the ad objects, so the receiving
 * components must handle those names.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {

		public GameObject BottomBar;

		public GameObject AdWebViewIcon;//AD WebView ICON
		public GameObject AdViewTop;
		public GameObject AdViewBottom;

		public GameObject NendAdBanner;

		public GameObject Toolarea;

		/// <summary>
		/// Extra world-space height added above the banner edge in modes 2 and 3; loaded from
		/// PlayerPrefs "toolPos", default 0.
		/// </summary>
		public float tool_margin;

		public Vector3 BottomPos;
		public Vector3 AdViewBottomPos;

		/// <summary>
		/// World y of the top edge of the NendAdBanner sprite's renderer bounds, set in AdGo.
		/// </summary>
		public float BottomPos_y;

		float AdViewTop_pos_z;
		Vector3 AdViewTop_pos;
	
		void Awake()
		{
	
		}
	
		void Start () {
			tool_margin = PlayerPrefs.GetFloat("toolPos",0);

			AdGo();

		}

		void AdGo()
		{
			// The banner is looked up by name and must exist in the scene, since GetComponent on
			// the next line is called on the result.
			NendAdBanner = GameObject.Find("NendAdBanner");
			tk2dSprite nendspr = NendAdBanner.GetComponent<tk2dSprite>();
			BottomPos_y = nendspr.renderer.bounds.max.y;
		
			// The stage select scene skips this message, so Toolarea is only dereferenced in other
			// scenes.
			if(Application.loadedLevelName != "StageSelect")
			{
				//GetするとデータをToolbarに送る
				Toolarea.SendMessage("AdAreaGet",BottomPos_y);

			}

			Debug.Log("adEnable" + PlayerPrefs.GetInt("adEnable"));
		
			//0.AD_NON 1.AD_TOP 2.AD_BOTTOM 3.AD_BOTH
			switch(PlayerPrefs.GetInt("adEnable"))
			{
			case 0://AD_NON
				// Screen point (width/2, 0) is the bottom center; the bar takes its world x and y
				// but keeps its own z.
				BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0));
				BottomBar.transform.position = new Vector3(BottomPos.x , BottomPos.y , BottomBar.transform.position.z);
				break;
			
			case 1://AD_TOP
				AdViewTop_pos_z = AdViewTop.transform.position.z;
				// Top center of the screen; z is saved first so only x and y move.
				AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f,Screen.height));
				AdViewTop.transform.position = new Vector3(AdViewTop_pos.x , AdViewTop_pos.y , AdViewTop_pos_z);

				BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0));
				BottomBar.transform.position = new Vector3(BottomPos.x , BottomPos.y , BottomBar.transform.position.z);

				// Layout is finished before the ad objects are told to start displaying.
				AdViewTop.SendMessage("DispStart");
				AdWebViewIcon.SendMessage("AdcpcDisp");



				break;
			
			case 2://AD_BOTTOM
			
				// Converts the banner's world top edge to a screen y and back at the horizontal
				// center, so the bar sits on the banner plus tool_margin, e.g. BottomPos_y 1.2 and
				// margin 0.3 give y 1.5.
				BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f , Camera.main.WorldToScreenPoint(new Vector3(0 , BottomPos_y)).y));
				BottomBar.transform.position = new Vector3(BottomPos.x , BottomPos.y + tool_margin, BottomBar.transform.position.z);
			
			
				// The bottom ad view takes the screen bottom that the bar left in this mode.
				AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0));
				AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x , AdViewBottomPos.y , AdViewBottom.transform.position.z);
			
				AdViewBottom.SendMessage("DispStart");
				AdWebViewIcon.SendMessage("AdcpcDisp");

				break;
			
		case 3://AD_BOTH

				// Same bar placement as mode 2, with the top view placed as in mode 1.
				BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f , Camera.main.WorldToScreenPoint(new Vector3(0 , BottomPos_y)).y));
				BottomBar.transform.position = new Vector3(BottomPos.x , BottomPos.y + tool_margin, BottomBar.transform.position.z);


				AdViewTop_pos_z = AdViewTop.transform.position.z;
				AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f,Screen.height));
				AdViewTop.transform.position = new Vector3(AdViewTop_pos.x , AdViewTop_pos.y , AdViewTop_pos_z);

				AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0));
				AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x , AdViewBottomPos.y , AdViewBottom.transform.position.z);

				AdViewTop.SendMessage("DispStart");
				AdViewBottom.SendMessage("DispStart");
				AdWebViewIcon.SendMessage("AdcpcDisp");
	
				break;
			// Any other stored value moves nothing and starts no ads.
			default: 
	
				break;
			}

		}
		/// <summary>
		/// Shows the icon and the ad views used by the current mode; mode 0 and unknown values do
		/// nothing.
		/// </summary>
		void AdOn(){
			switch(PlayerPrefs.GetInt("adEnable"))
			{
			case 0://AD_NON
		
				break;
		
			case 1://AD_TOP
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewTop.SendMessage("VisibilityOn");
			
			
				break;
		
			case 2://AD_BOTTOM
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewBottom.SendMessage("VisibilityOn");
			
				break;
		
			case 3://AD_BOTH
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewTop.SendMessage("VisibilityOn");
				AdViewBottom.SendMessage("VisibilityOn");
			
				break;
			default: 
	
				break;
			}
		
		}
	
		/// <summary>
		/// Hides only the ad views of the current mode; unlike AdDisplayOff it leaves the web view
		/// icon as it is.
		/// </summary>
		void AdOff(){
			switch(PlayerPrefs.GetInt("adEnable"))
			{
			case 0://AD_NON
				break;
		
			case 1://AD_TOP
				AdViewTop.SendMessage("VisibilityOff");
			
				break;
		
			case 2://AD_BOTTOM
				AdViewBottom.SendMessage("VisibilityOff");
			
				break;
		
			case 3://AD_BOTH
				AdViewTop.SendMessage("VisibilityOff");
				AdViewBottom.SendMessage("VisibilityOff");
			
				break;
			default: 
	
				break;
			}
		
		}
	
		/// <summary>
		/// Shows all three objects regardless of the stored mode, including views for positions the
		/// mode does not use.
		/// </summary>
		void AdDisplayOn(){
			AdViewTop.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			AdWebViewIcon.SendMessage("VisibilityOn");
		
		}

		/// <summary>
		/// Hides all three objects regardless of the stored mode.
		/// </summary>
		void AdDisplayOff(){
			AdViewTop.SendMessage("VisibilityOff");
			AdViewBottom.SendMessage("VisibilityOff");
			AdWebViewIcon.SendMessage("VisibilityOff");
		
		}
	
		/// <summary>
		/// Single-object toggles that bypass the mode check.
		/// </summary>
		void AdWEbViewIconOn(){
			AdWebViewIcon.SendMessage("VisibilityOn");
		
		}
		void AdViewBottomOn(){
			AdViewBottom.SendMessage("VisibilityOn");
		
		}	
		void AdViewTopOn(){
			AdViewTop.SendMessage("VisibilityOn");
		
		}
	
		void AdWEbViewIconOff(){
			AdWebViewIcon.SendMessage("VisibilityOff");
		
		}
		void AdViewBottomOff(){
			AdViewBottom.SendMessage("VisibilityOff");
		
		}	
		void AdViewTopOff(){
			AdViewTop.SendMessage("VisibilityOff");
		
		}



}

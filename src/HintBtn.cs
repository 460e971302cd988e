/*
 * Component holding a public stage number; its two methods are empty.
 */
using UnityEngine;

public class HintBtn : MonoBehaviour {
	
	public int StageNo;														//////// UpScreenから取得⇒Stageフォルダ
	
	void Start () {
		
	}
	
	void HintView(){
	}
	
}

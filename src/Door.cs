/*
 * Stage door that opens when the stage is marked cleared and otherwise shows a dialogue with a bad
 * face. Start caches scene objects and the stage number, Flg records the clear state, and DoorMove
 * acts on it.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
	
	GameObject Manager;
	GameObject BtnManager;

	GameObject ClearObj;
	CharacterManager CM;

	bool ClearFlg;

	public tk2dSprite DoorSprite;

	int StageNo;
	
	void Start () {
		// Scene name must hold a number after two characters, e.g. "st30" gives 30; int.Parse
		// throws otherwise.
		StageNo = int.Parse(Application.loadedLevelName.Substring(2));
		
		Manager = GameObject.Find("Manager");
		BtnManager = GameObject.Find("BtnManager");
		ClearObj = GameObject.Find("ClearObj");

		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		DoorSprite = GameObject.Find("Door").GetComponent<tk2dSprite>();

	}

	public void Flg(bool clearstat)
	{
		if(clearstat == false){
			ClearFlg = false;
		}else if(clearstat == true){
			ClearFlg = true;
		}

	}

	/// <summary>
	/// Opening disables this door's collider so it can't be triggered again, then after 0.5 seconds
	/// enables the ClearObj collider so the clear object can be clicked.
	/// </summary>
	IEnumerator DoorMove()
	{
		if(ClearFlg == true)
		{
			Singleton<SoundManager>.Instance.PlaySE("ドアが開く音");
			
			collider.enabled = false;

			// Stage 30 has its own open sprite.
			if(StageNo == 30){
				DoorSprite.SetSprite("30_door_open");
			}else{
				DoorSprite.SetSprite("2_door_open");
			}
			
			// TenkeySS is hidden only if found, since Find returns null otherwise.
			if(GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS"))
				GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS").SetActive(false);

			yield return new WaitForSeconds(0.5f);

			ClearObj.collider.enabled = true;
		}else if(ClearFlg == false)
		{
			// This name matches no case in CharaFaceChange, so it logs and hides both name plates.
			CM.CharaFaceChange("serifu_chara_bad");
			BtnManager.SendMessage ("UpScreen","SerifuUp");
		}
	}
}

/*
 * Stage manager whose stage start runs only a 3.5-second wait, and whose gimmick and back-button
 * hooks defer to GameManager.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt00 : GameManager {
	protected override void StageStart()
	{
		StartCoroutine("_Start");
	}
	IEnumerator _Start()
	{
		yield return new WaitForSeconds(3.5f);
		StopCoroutine("_Start");
	}
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		switch(Name){
		case "XXX":
			break;
		}
	}
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
	}

}

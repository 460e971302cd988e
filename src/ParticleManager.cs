/*
 * Spawns touch particles under the particle camera while ParticleFlg is on. Each frame only the
 * first touch is checked. A new touch resets the counter to 2 and spawns at once, dragging keeps
 * counting, and lifting resets the counter to 0.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	
	int ParticleCnt;
	int ParticleOnCnt;
	GameObject ParticleCamera;
	GameObject[] ParticleObj = new GameObject[10];
	public bool ParticleFlg;

	void Start () {
		ParticleFlg = true;
		ParticleCamera = GameObject.Find("ParticleCamera");
	}
	
	void Update () {
		
		if(ParticleFlg == true) {  // パーティクルフラグに応じて発動する
			if(Input.touchCount != 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					ParticleCnt = 2;
					PartycleStart();
				}
			
				if(Input.GetTouch(0).phase == TouchPhase.Moved) {
					PartycleStart();
				}
			
				if(Input.GetTouch(0).phase == TouchPhase.Ended) {   // タッチが終わったらカウントを0にする
					ParticleCnt = 0;
				}
			}
		}
	}
	
	void PartycleStart() {
		
		// The count starts at 3 on touch, so the first frame always spawns; after that every third
		// moved frame spawns, and 20 wraps to 1.
		if(ParticleCnt < 20) {
			ParticleCnt++;
			if(ParticleCnt == 20) {
				ParticleCnt = 1;
			}
			
			if(ParticleCnt % 3 == 0) {
				// Ten names, TouchEffect1 to TouchEffect10, are reused in turn; each effect is
				// destroyed after its particle start lifetime.
				ParticleOnCnt++;
				ParticleObj[ParticleOnCnt-1] = (GameObject)Resources.Load("TouchEffect");
				ParticleObj[ParticleOnCnt-1].renderer.sortingOrder = 1;
				// The touch point is converted with the main camera, and the effect is placed at z
				// -50.
				Vector3 fingerpos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, -50));
				Vector3 objPos = Camera.main.WorldToScreenPoint(new Vector3(fingerpos.x, fingerpos.y, -50));
				ParticleObj[ParticleOnCnt-1].transform.position = new Vector3(fingerpos.x, fingerpos.y, -50);
				ParticleObj[ParticleOnCnt-1] = (GameObject)Instantiate(ParticleObj[ParticleOnCnt-1]);
				ParticleObj[ParticleOnCnt-1].particleSystem.startColor = new Color(0.1f,0.5f,0.1f);
				ParticleObj[ParticleOnCnt-1].transform.parent = ParticleCamera.transform;
				ParticleObj[ParticleOnCnt-1].name = "TouchEffect" + ParticleOnCnt;
				ParticleObj[ParticleOnCnt-1].particleSystem.Play();
				Destroy(ParticleObj[ParticleOnCnt-1],ParticleObj[ParticleOnCnt-1].particleSystem.startLifetime);
				
				if(ParticleOnCnt == 10) {
					ParticleOnCnt = 0;
				}
			}
		}
	}
}

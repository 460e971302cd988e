using UnityEngine;

public class Tk2dAnimationHelper : MonoBehaviour {

	[SerializeField] private tk2dSprite sprite;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	// Use this for initialization
	void Start () {
		scale = sprite.scale;
		color = sprite.color;
	}
	
	// Update is called once per frame
	void Update () {
		if( scale != sprite.scale ) {
			sprite.scale = scale;
		}

		if( color != sprite.color ) {
			sprite.color = color;
		}
	}
}

// Stands in for 2D Toolkit (tk2dSprite, tk2dSpriteDefinition, tk2dSpriteAnimator, tk2dCamera, tk2dUIMask): sprites keep the name, colour and scale the game gives them; there is no art.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	string current = "";

	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = Vector3.one;

	public void SetSprite(string spriteName) { current = spriteName; }

	// A sprite with no art reports the name it was set to ("" if never set).
	public tk2dSpriteDefinition GetCurrentSpriteDef() { return new tk2dSpriteDefinition { name = current }; }

	// Blank art: a box of the sprite's scale around where it stands.
	public Bounds GetUntrimmedBounds() { return new Bounds(transform.position, scale); }
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing { get; private set; }

	public void Play() { Playing = true; }

	public void Stop() { Playing = false; }
}

// The engine stand-in supplies its camera.
public class tk2dCamera : MonoBehaviour { }

public class tk2dUIMask : MonoBehaviour { }

// Stands in for NGUI's widgets (UIRect, UIWidget, UISprite, UI2DSprite, UILabel, UIPanel, UIGrid, UIAnchor): they hold what the game sets; there is no art, drawing or layout.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();

	// No layout runs here: the anchors keep the offsets written into them.
	public void ResetAndUpdateAnchors() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	int mWidth = 100;
	int mHeight = 100;
	float mAspect = 1f;
	AspectRatioSource mKeep = AspectRatioSource.Free;

	public Color color { get; set; } = Color.white;
	public Pivot pivot { get; set; } = Pivot.Center;

	// Locking the ratio takes it from the current size; the locked side follows the one set.
	public AspectRatioSource keepAspectRatio {
		get { return mKeep; }
		set {
			if (value != AspectRatioSource.Free) mAspect = (float)mWidth / mHeight;
			mKeep = value;
		}
	}

	public int width {
		get { return mWidth; }
		set {
			mWidth = value;
			if (mKeep != AspectRatioSource.Free) mHeight = (int)System.Math.Round(value / mAspect);
		}
	}

	public int height {
		get { return mHeight; }
		set {
			mHeight = value;
			if (mKeep != AspectRatioSource.Free) mWidth = (int)System.Math.Round(value * mAspect);
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Blank art has no pixel size of its own, so the widget keeps the size it has.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	// A sprite with no art reports the name it was set to.
	public string spriteName { get; set; } = "";

	public UISpriteData GetAtlasSprite() { return new UISpriteData { name = spriteName }; }
}

public class UISpriteData
{
	public string name;
}

public class UI2DSprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UIPanel : UIRect
{
	public int depth { get; set; }
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

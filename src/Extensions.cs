using UnityEngine;

/// <summary>
/// ゲーム共通の拡張メソッド
/// </summary>
public static class Extensions
{
	/// <summary>
	/// GameObjectを非表示にする
	/// </summary>
	public static void Disable(this GameObject go)
	{
		go.SetActive(false);
	}

	/// <summary>
	/// コンポーネントが付いているGameObjectの表示切り替え
	/// enabledは触らない（矢印のenabledはBgActionが別に切り替えている）
	/// </summary>
	public static void SetActive(this Component c, bool on)
	{
		c.gameObject.SetActive(on);
	}

	/// <summary>
	/// RGBはそのままでアルファ値だけ変更する
	/// </summary>
	public static void SetColor(this UIWidget w, float alpha)
	{
		Color c = w.color;
		w.color = new Color(c.r, c.g, c.b, alpha);
	}
}

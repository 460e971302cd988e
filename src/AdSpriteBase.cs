/*
 * Records the world-space bounds of the Renderer on this object and on each direct child. An ad
 * named by basetag can then be placed over them. The list is rebuilt in Awake and again on every
 * Pointinit call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 広告を置く場所の目印
/// basetagと同じ名前の広告が、この目印の描画範囲に合わせて配置されます。
/// </summary>
public class AdSpriteBase : MonoBehaviour
{
	/// <summary>
	/// 広告設定の名前
	/// </summary>
	public string basetag;
	public List<BaseObj> BaseObjList = new List<BaseObj>();

	[Serializable]
	public class BaseObj
	{
		/// <summary>
		/// ワールド座標の描画範囲
		/// </summary>
		public Bounds RenderBox;
	}

	void Awake()
	{
		BoxSet();
	}

	/// <summary>
	/// 描画範囲を取り直す
	/// </summary>
	public void Pointinit(Camera cam)
	{
		BoxSet();
	}

	/// <summary>
	/// 自分と子供のRendererの範囲を順に入れる
	/// </summary>
	void BoxSet()
	{
		BaseObjList.Clear();
		BoxAdd(transform);
		// Only direct children are visited; grandchildren are never added.
		foreach (Transform child in transform)
		{
			BoxAdd(child);
		}
	}

	void BoxAdd(Transform t)
	{
		Renderer r = t.renderer;
		if (r != null)
		{
			BaseObj obj = new BaseObj();
			obj.RenderBox = r.bounds;
			BaseObjList.Add(obj);
		}
	}
}

/*
 * Instance looks up T in the scene on first use and keeps it. It returns null while no such object
 * exists.
 */
using UnityEngine;

/// <summary>
/// シングルトンの基底クラス
/// 最初に見つかったインスタンスをキャッシュして返します。
/// 自分でオブジェクトを作ることはしません（シーンに置いてください）。
/// Awakeは継承先で書くので、ここでは宣言しません。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// 破棄されたオブジェクトもnull扱いなので、その時は探し直す
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}

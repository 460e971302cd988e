/*
 * Joins any number of values into one string, appending each with StringBuilder.Append; a null
 * element adds nothing.
 */
using System.Text;

/// <summary>
/// 共通で使うメソッド
/// </summary>
public static class PublicMethod
{
	/// <summary>
	/// 引数を順に繋げた文字列を返す
	/// </summary>
	public static string StringBuild(params object[] value)
	{
		StringBuilder adddata = new StringBuilder();
		for (int i = 0; i < value.Length; i++)
		{
			adddata.Append(value[i]);
		}
		return adddata.ToString();
	}
}

using UnityEngine;

namespace PririVan
{
	/// <summary>
	/// GETで送るデータ
	/// </summary>
	public class GetData
	{
		public string Key;
		public object Value;

		public GetData(string key, object value)
		{
			Key = key;
			Value = value;
		}

		/// <summary>
		/// URLに繋げる形 "&amp;key=value" で返す
		/// </summary>
		public override string ToString()
		{
			return "&" + WWW.EscapeURL(Key) + "=" + WWW.EscapeURL(Value.ToString());
		}
	}
}

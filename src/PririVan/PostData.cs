/*
 * Pairs a form key with its value, stored exactly as given.
 */
namespace PririVan
{
	/// <summary>
	/// POSTで送るデータ（値はstringかintのみ送信されます）
	/// </summary>
	public class PostData
	{
		public string Key;
		public object Value;

		public PostData(string key, object value)
		{
			Key = key;
			Value = value;
		}
	}
}

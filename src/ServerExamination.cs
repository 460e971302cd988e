/// <summary>
/// サーバーの設定
/// </summary>
public static class ServerExamination
{
	/// <summary>
	/// APIのベースURL（最後は"/"で終わる）
	/// </summary>
	public const string BaseURL = "http://api.example/escape/";
}

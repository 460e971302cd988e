/*
 * Groups the enums that choose which network serves each kind of ad.
 */
using System;

/// <summary>
/// 広告の種類
/// </summary>
public class AdType
{
	public enum AdBannerType
	{
		Nend,
		WebView,
		Imobile,
	}

	public enum AdRectangleType
	{
		Nend,
		WebView,
		Imobile,
	}

	/// <summary>
	/// 複数選べるのでビットで持つ（0は無し）
	/// </summary>
	[Flags]
	public enum AdInterstitialType
	{
		/// <summary>
		/// Each value is one bit, so Nend | ImobileText is 9.
		/// </summary>
		Nend = 1 << 0,
		GoodAd = 1 << 1,
		Imobile = 1 << 2,
		ImobileText = 1 << 3,
	}

	public enum AdIconType
	{
		Nend,
		WebView,
		Imobile,
	}

	public enum AdWallType
	{
		App,
		Imobile,
	}

	public enum AdMovieType
	{
		None,
		Imobile,
	}
}

/*
 * Holds the ad layout defaults as a ScriptableObject asset. There is one nested block for each of
 * the Nend, Imobile and WebView networks, plus the Appp media id. Each block lists banner,
 * rectangle and icon entries by display name. The field initializers are only the starting values
 * of a new asset; Unity serializes the nested [Serializable] classes, so inspector edits replace
 * them per asset. The three networks use the same set of entry names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NendUnityPlugin.Common;

/// <summary>
/// 広告設定のスクリプタブル
/// ここに書いた初期値がそのまま標準の設定になります。
/// 本番のキーやIDはここには書かないでください。
/// </summary>
public class AdSetting : ScriptableObject
{
	public Nend NendParams = new Nend();
	public Imobile ImobileParams = new Imobile();
	public WebView WebViewParams = new WebView();
	public ApppInfo Appp = new ApppInfo();

	/// <summary>
	/// Nendの設定
	/// </summary>
	[Serializable]
	public class Nend
	{
		/// <summary>
		/// Three 320x50 banners centred horizontally, built by Banner. The second and third both
		/// sit at the bottom and differ only by name. GetBitGravity ORs the bits together, so
		/// CENTER_HORIZONTAL (2) | TOP (8) gives 10.
		/// </summary>
		public List<BannerList> BannersList = new List<BannerList>
		{
			Banner("上段バナー", NendGravity.Bit.TOP),
			Banner("下段バナー", NendGravity.Bit.BOTTOM),
			Banner("下段バナーUP", NendGravity.Bit.BOTTOM),
		};
		/// <summary>
		/// CUSTOMにしておくと、同じ名前のAdSpriteBaseの場所に合わせます
		/// </summary>
		public List<BannerList> RectangleList = new List<BannerList>
		{
			new BannerList
			{
				// A 300x250 size whose only gravity bit is CUSTOM, so GetBitGravity returns 64.
				name = "レクタングル",
				パラメータ = new NendBannerParam
				{
					size = NendBannerParam.BannerSize.SIZE_300x250,
					adjustSize = true,
					gravity = new NendGravity { bits = new NendGravity.Bit[] { NendGravity.Bit.CUSTOM } },
				},
			},
		};
		/// <summary>
		/// Starts empty, so there is no Nend icon slot until one is added to the asset.
		/// </summary>
		public List<IconList> IconsList = new List<IconList>();
		/// <summary>
		/// Debugの時はテスト用のキーを使います
		/// </summary>
		public NendInterParam Interstitial = new NendInterParam { mode = NendInterParam.ModeType.Debug };

		/// <summary>
		/// Builds a size-adjusted 320x50 entry in which only the name and the vertical bit vary. It
		/// is static because field initializers cannot call instance methods.
		/// </summary>
		static BannerList Banner(string name, NendGravity.Bit vertical)
		{
			return new BannerList
			{
				name = name,
				パラメータ = new NendBannerParam
				{
					size = NendBannerParam.BannerSize.SIZE_320x50,
					adjustSize = true,
					gravity = new NendGravity { bits = new NendGravity.Bit[] { NendGravity.Bit.CENTER_HORIZONTAL, vertical } },
				},
			};
		}

		[Serializable]
		public class BannerList
		{
			public string name;
			/// <summary>
			/// Defaults to a fresh parameter object, so a new entry never has a null value here.
			/// </summary>
			public NendBannerParam パラメータ = new NendBannerParam();
		}

		[Serializable]
		public class IconList
		{
			public string name;
			public NendIconParam パラメータ = new NendIconParam();
		}
	}

	/// <summary>
	/// Imobileの設定
	/// </summary>
	[Serializable]
	public class Imobile
	{
		/// <summary>
		/// Imobile entries carry only a name and store no size or position.
		/// </summary>
		public List<BannerList> BannersList = new List<BannerList>
		{
			new BannerList { name = "上段バナー" },
			new BannerList { name = "下段バナー" },
			new BannerList { name = "下段バナーUP" },
		};
		public List<BannerList> RectangleList = new List<BannerList>
		{
			new BannerList { name = "レクタングル" },
		};

		[Serializable]
		public class BannerList
		{
			public string name;
		}
	}

	/// <summary>
	/// システム専用（WebView）広告の設定
	/// </summary>
	[Serializable]
	public class WebView
	{
		/// <summary>
		/// CUSTOM comes first, so it is the value a BannerList holds when gravity is left unset.
		/// </summary>
		public enum Gravity
		{
			CUSTOM,
			CENTER,
			TOP,
			BOTTOM,
		}

		public List<BannerList> BannersList = new List<BannerList>
		{
			new BannerList { name = "上段バナー", gravity = Gravity.TOP },
			new BannerList { name = "下段バナー", gravity = Gravity.BOTTOM },
			new BannerList { name = "下段バナーUP", gravity = Gravity.BOTTOM },
		};
		public List<BannerList> RectangleList = new List<BannerList>
		{
			new BannerList { name = "レクタングル", gravity = Gravity.CENTER },
		};
		/// <summary>
		/// One icon named left1, with all four margins at zero.
		/// </summary>
		public List<Icon> IconList = new List<Icon>
		{
			new Icon { name = "left1" },
		};

		[Serializable]
		public class BannerList
		{
			public string name;
			public Gravity gravity;
			/// <summary>
			/// Each entry gets its own Margin instance, so editing one entry's margin leaves the
			/// others unchanged.
			/// </summary>
			public Margin margin = new Margin();
		}

		[Serializable]
		public class Icon
		{
			public string name;
			public Margin margin = new Margin();
		}

		/// <summary>
		/// 画面の端からの距離（ピクセル）
		/// </summary>
		[Serializable]
		public class Margin
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			/// <summary>
			/// Sets all four sides in one call, in the order left, top, right, bottom.
			/// </summary>
			public void SetMargin(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}
		}
	}

	/// <summary>
	/// おすすめアプリ（Appp）の設定
	/// </summary>
	[Serializable]
	public class ApppInfo
	{
		/// <summary>
		/// Empty string by default, not null.
		/// </summary>
		public string mediaId = "";
	}
}

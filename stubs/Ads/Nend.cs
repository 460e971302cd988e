// Stands in for the nend ad SDK (banner, icon, interstitial and their parameters): no network; ads keep their parameters and shown state, print what a player would see and raise the load callbacks a loaded ad would.
using System;
using UnityEngine;
using StandIn;

#pragma warning disable 67	// events the game listens to that a stand-in ad never raises (clicks, failures)

namespace NendUnityPlugin.Common
{
	[Serializable]
	public class NendMargin
	{
		public float left, top, right, bottom;
	}

	[Serializable]
	public class NendGravity
	{
		public enum Bit { LEFT = 1, CENTER_HORIZONTAL = 2, RIGHT = 4, TOP = 8, CENTER_VERTICAL = 16, BOTTOM = 32, CUSTOM = 64 }

		public Bit[] bits = new Bit[0];

		public int GetBitGravity()
		{
			int gravity = 0;
			foreach (Bit bit in bits) gravity |= (int)bit;
			return gravity;
		}
	}

	[Serializable]
	public class NendBannerParam
	{
		public enum BannerSize { SIZE_320x50, SIZE_320x100, SIZE_300x100, SIZE_300x250, SIZE_728x90 }

		public BannerSize size;
		public bool adjustSize;
		public NendGravity gravity = new NendGravity();
		public NendMargin margin = new NendMargin();
	}

	[Serializable]
	public class NendIconParam
	{
		[Serializable]
		public class Icon
		{
			public NendMargin margin = new NendMargin();
			public int size;
		}

		public Icon[] icon = new Icon[0];
	}

	[Serializable]
	public class NendInterParam
	{
		public enum ModeType { Debug, Release }

		[Serializable]
		public class Account
		{
			public Android android = new Android();
		}

		[Serializable]
		public class Android
		{
			public string apiKey = "";
			public int spotID;
		}

		public ModeType mode;
		public Account account = new Account();
	}

	public class NendAdErrorEventArgs : EventArgs
	{
		public string Message { get; internal set; }
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAdBanner : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
		public event EventHandler AdClicked;
		public event EventHandler AdBacked;

		public NendBannerParam Params { get; private set; }
		public bool Shown { get; private set; }

		public void SetParams(NendBannerParam param) { Params = param; }

		// The ad loads once the banner is up, after the game has subscribed.
		void Start()
		{
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			if (AdReceived != null) AdReceived(this, EventArgs.Empty);
		}

		public void Show()
		{
			Shown = true;
			Engine.Print("[ad] nend banner " + gameObject.name + " shown");
		}

		public void Hide()
		{
			Shown = false;
			Engine.Print("[ad] nend banner " + gameObject.name + " hidden");
		}
	}

	public class NendAdIcon : MonoBehaviour
	{
		public NendIconParam Params { get; private set; }
		public bool Shown { get; private set; }

		public void SetParams(NendIconParam param) { Params = param; }

		public void Show()
		{
			Shown = true;
			Engine.Print("[ad] nend icon " + gameObject.name + " shown");
		}

		public void Hide()
		{
			Shown = false;
			Engine.Print("[ad] nend icon " + gameObject.name + " hidden");
		}
	}

	public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }
	public enum NendAdInterstitialClickType { DOWNLOAD, CLOSE }
	public enum NendAdInterstitialShowResult { AD_SHOW_SUCCESS, AD_LOAD_INCOMPLETE }

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public NendAdInterstitialStatusCode StatusCode { get; internal set; }
	}

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
		public NendAdInterstitialClickType ClickType { get; internal set; }
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
		public NendAdInterstitialShowResult ShowResult { get; internal set; }
	}

	public class NendAdInterstitial
	{
		static NendAdInterstitial instance;
		static int world;	// the engine's world the instance belongs to

		// A new world gets a new interstitial, so the old world's handlers go.
		public static NendAdInterstitial Instance {
			get {
				if (instance == null || world != StandIn.Engine.World) instance = new NendAdInterstitial();
				world = StandIn.Engine.World;
				return instance;
			}
		}

		EventHandler<NendAdInterstitialLoadEventArgs> loaded;
		bool unheard;	// a load finished before anyone listened

		public string ApiKey { get; private set; }
		public string SpotId { get; private set; }

		// The game subscribes after asking for the load; a load is never heard before that, so
		// one that finished unheard is told to the first listener.
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded {
			add {
				loaded += value;
				if (unheard) {
					unheard = false;
					value(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
				}
			}
			remove { loaded -= value; }
		}
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		public void Load(string apiKey, string spotId)
		{
			ApiKey = apiKey;
			SpotId = spotId;
			Engine.Print("[ad] nend interstitial load " + spotId);
			if (loaded != null)
				loaded(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
			else
				unheard = true;
		}

		// Only a spot that was loaded shows.
		public void Show(string spotId)
		{
			bool ready = SpotId != null && SpotId == spotId;
			if (ready) Engine.Print("[ad] nend interstitial shown " + spotId);
			if (AdShown != null)
				AdShown(this, new NendAdInterstitialShowEventArgs {
					ShowResult = ready ? NendAdInterstitialShowResult.AD_SHOW_SUCCESS : NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE
				});
		}
	}
}

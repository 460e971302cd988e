// The remaining components and helpers, each added to an object in a blank scene the way a scene would hold it,
// then driven by its own public methods, messages or taps. The engine's log goes to the test output.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ComponentTests : System.IDisposable
{
	// Stands for the scene objects whose scripts are not in the game (ad views, tool area, button manager): prints each message it gets.
	public class Ear : MonoBehaviour
	{
		/// <summary>
		/// CallerMemberName fills MESSAGE with the calling hook's name, so each hook logs "object
		/// &lt;- Hook [arg]". The tests match those strings exactly, for example "Toolarea &lt;-
		/// AdAreaGet 0.5". The hooks are private, which SendMessage still reaches.
		/// </summary>
		void Heard(object arg = null, [CallerMemberName] string message = "") { Debug.Log(name + " <- " + message + (arg != null ? " " + arg : "")); }
		void VisibilityOn() { Heard(); }
		void VisibilityOff() { Heard(); }
		void DispStart() { Heard(); }
		void AdcpcDisp() { Heard(); }
		void iconDestory() { Heard(); }
		void AdAreaGet(float y) { Heard(y); }
		void UpScreen(string screen) { Heard(screen); }
	}

	/// <summary>
	/// Max is not a flag but the count handed to Flag's constructor, so Flag&lt;Lock&gt; holds
	/// three bits: Red, Green and Blue.
	/// </summary>
	enum Lock { Red, Green, Blue, Max }

	public ComponentTests(ITestOutputHelper output) { Engine.Output = output.WriteLine; }

	public void Dispose() { Engine.Output = System.Console.WriteLine; }

	// A new world in a blank scene of that name: it holds only what the test adds.
	static void Blank(string scene = "Blank")
	{
		// The empty build action leaves the scene empty, but its name still matters: StageManager
		// takes its number from "st30", and MenuBtn routes differently in "Collection".
		Play.Start(scene, () => { });
	}

	/// <summary>
	/// The object gets NAME, which later GameObject.Find, Tap and log lines depend on.
	/// </summary>
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	static void Listen(params GameObject[] objects) { foreach (GameObject go in objects) go.AddComponent<Ear>(); }

	/// <summary>
	/// Only private instance fields declared on the runtime type are found; a wrong name gives
	/// null, and the GetValue or SetValue that follows then throws.
	/// </summary>
	static FieldInfo Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic); }

	// The scene's SoundManager, its first BGM and SE clips named as the scene's clips are (blank clips are named after their field).
	static SoundManager Sounds(string bgm, params string[] se)
	{
		// Renaming the list entries sets the names that PlayBGM and PlaySE look up.
		// Sounds("title", "tap", "door") names BGM slot 0 "title" and SE slots 0 and 1 "tap" and
		// "door".
		SoundManager sm = Add<SoundManager>("SoundManager");
		((BGM[])Field(sm, "bgm_list").GetValue(sm))[0].Clip.name = bgm;
		// Name i goes to SE slot i, so passing more names than the scene's list has throws.
		for (int i = 0; i < se.Length; i++)
			((SE[])Field(sm, "se_list").GetValue(sm))[i].Clip.name = se[i];
		return sm;
	}

	[Fact]
	public void NGUIFadeSwitchesTheSpriteAndFadesItsAlpha()
	{
		Blank();
		NGUIFade fade = Add<NGUIFade>("FadeSprite");
		fade.UIFadeOff();
		Assert.False(fade.fade_sprt.enabled);
		Assert.False(fade.fade_sprt.collider2D.enabled);
		fade.UIFadeOn();
		Assert.True(fade.fade_sprt.enabled);
		Assert.True(fade.fade_sprt.collider2D.enabled);
		// Started on the fade's own object, the same way a scene script would start it.
		fade.StartCoroutine(fade.UIFadeOut(0, 1));
		Engine.Wait(1);
		// The assert compares to one decimal place, so 0.45 to 0.55 passes.
		Assert.Equal(0.5f, fade.fade_sprt.color.a, 1);	// time runs at half speed: two seconds for sec 1
		// 1 + 1.1 = 2.1 seconds is past the two-second run, so alpha has settled at 1.
		Engine.Wait(1.1f);
		Assert.Equal(1f, fade.fade_sprt.color.a, 1);
		// The same timeline in reverse: alpha goes from 1 down to 0.
		fade.StartCoroutine(fade.UIFadeIn(0, 1));
		Engine.Wait(1);
		Assert.Equal(0.5f, fade.fade_sprt.color.a, 1);
		Engine.Wait(1.1f);
		Assert.Equal(0f, fade.fade_sprt.color.a, 1);
	}

	[Fact]
	public void FadeManagerFadesAcrossALoadShowsLoadingAndSetsItsSprite()
	{
		Blank();
		FadeManager fm = Add<FadeManager>("Fade");
		// Parenting these objects under the fade's object lets the DontDestroyOnLoad below carry
		// them through the scene load as well.
		foreach (Component c in new Component[] { fm.NGUISprite, fm.NowLoading, fm.NowLoadingLabel, fm.NowLoadingDot })
			c.transform.parent = fm.transform;
		Object.DontDestroyOnLoad(fm);	// a fade that spans scenes lives on a kept object
		// By the asserts, the two 1s time the two halves: half opaque at 0.5 s, Title loaded by
		// 1.2 s, then clear and inactive by 2.4 s.
		fm.LoadLevel("Title", 1, 1);
		Engine.Wait(0.5f);
		// A range, because frame steps land near 0.5 s rather than exactly on it.
		Assert.InRange(fm.NGUISprite.color.a, 0.4f, 0.6f);
		Engine.Wait(0.7f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.True(fm.NGUISprite.gameObject.activeSelf);
		Engine.Wait(1.2f);
		Assert.Equal(0f, fm.NGUISprite.color.a);
		Assert.False(fm.NGUISprite.gameObject.activeSelf);

		// A static call, served by the instance that survived the load.
		FadeManager.LoadingStart();
		Engine.Wait(0.5f);
		Assert.Equal(1f, fm.NGUISprite.color.a);
		Assert.True(fm.NowLoading.gameObject.activeSelf && fm.NowLoadingLabel.gameObject.activeSelf);
		Assert.Equal("...", fm.NowLoadingDot.text);	// a dot every five frames
		FadeManager.LoadingStop();
		Engine.Wait(0.5f);
		Assert.False(fm.NowLoading.gameObject.activeSelf || fm.NowLoadingLabel.gameObject.activeSelf);
		// Stopping empties the dots as well as hiding both loading objects.
		Assert.Equal("", fm.NowLoadingDot.text);

		// No wait is needed: SetActive changes the sprite's active state and its alpha at once.
		FadeManager.SetActive(false, 0.5f);
		Assert.False(fm.NGUISprite.gameObject.activeSelf);
		Assert.Equal(0.5f, fm.NGUISprite.color.a);
		FadeManager.SetActive(true, 0.25f);
		Assert.True(fm.NGUISprite.gameObject.activeSelf);
		Assert.Equal(0.25f, fm.NGUISprite.color.a);
	}

	[Fact]
	public void SoundManagerPlaysListedClipsOnItsSourcesAndStaysSingle()
	{
		Blank();
		SoundManager sm = Sounds("title", "tap", "door");
		// BGM plays on the AudioSource of the manager's own object, while SE uses the private
		// se_source array.
		AudioSource bgm = sm.GetComponent<AudioSource>();
		AudioSource[] se = (AudioSource[])Field(sm, "se_source").GetValue(sm);
		sm.PlayBGM("title");
		// The same track requested while it plays gives no second "source play" line; a name that
		// is not in the list only logs a warning.
		sm.PlayBGM("title");
		sm.PlayBGM("none");
		Assert.Single(Engine.Log.FindAll(line => line == "[audio] source play title"));
		Assert.True(bgm.isPlaying && bgm.loop);
		Assert.True(Play.Logged("[warning] BGMName \"none\" Not Found"));

		// Each SE takes the next free source: tap takes source 0, door takes source 1, and source
		// 2 keeps no clip.
		sm.PlaySE("tap");
		sm.PlaySE("door");
		Assert.Equal("tap", se[0].clip.name);
		Assert.Equal("door", se[1].clip.name);
		Assert.Null(se[2].clip);
		Assert.True(sm.IsPlaySE("tap") && sm.IsPlaySE("door"));
		sm.StopSE("tap");	// with sources that never held a clip
		Assert.False(sm.IsPlaySE("tap"));
		Assert.True(sm.IsPlaySE("door"));
		sm.StopAllSE();
		Assert.False(sm.IsPlaySE("door"));

		// Mutes are applied in the next frame's update, so a frame must run before the volumes
		// read 0.
		sm.bgm_mute = sm.se_mute = true;
		Engine.Frame();
		Assert.Equal(0f, bgm.volume);
		Assert.All(se, s => Assert.Equal(0f, s.volume));

		GameObject second = Add<SoundManager>("SoundManager").gameObject;
		Engine.Frame();
		// The == here is Unity's overloaded comparison, which is true for a destroyed object.
		Assert.True(second == null);
		Assert.False(Play.Logged("[exception]"));	// gone before its first Update
		// The duplicate is removed, and Instance keeps pointing at the first manager.
		Assert.Same(sm, SoundManager.Instance);
	}

	[Fact]
	public void FlagSetsClearsAndReadsBitsOfAnEnum()
	{
		Blank();
		Flag<Lock> flag = new Flag<Lock>(Lock.Max);
		// OnFlag and SetFlag(x, true) both set a bit, so Green and Blue end up on.
		flag.OnFlag(Lock.Green);
		flag.SetFlag(Lock.Blue, true);
		Assert.Equal(new[] { false, true, true }, flag.GetFlags());
		flag.OffFlag(Lock.Green);
		flag.SetFlag(Lock.Blue, false);
		Assert.False(flag.GetFlag(Lock.Green) || flag.GetFlag(Lock.Blue));
		// Values outside 0..2 are refused with a warning, and the bits stay as they were.
		flag.OnFlag((Lock)33);
		flag.OffFlag((Lock)(-1));
		Assert.True(Play.Logged("[warning] Not able to turn ON the 33"));
		Assert.True(Play.Logged("[warning] Not able to turn OFF the -1"));
		Assert.Equal(new[] { false, false, false }, flag.GetFlags());
		// The one-argument SetFlag writes every bit at once.
		flag.SetFlag(true);
		Assert.Equal(new[] { true, true, true }, flag.GetFlags());
		flag.SetFlag(false);
		Assert.Equal(new[] { false, false, false }, flag.GetFlags());
	}

	[Fact]
	public void DeviceInfoTakesItsRatiosFromTheDevice()
	{
		// The static constructor runs once a process, on first use (perhaps in another test), with the default device:
		// 1080x1920 at 480 dpi is xxhdpi, and its 4.6-inch diagonal is a phone. Its PlayerPrefs went with that world.
		Blank();
		Assert.Equal(480, DeviceInfo.Dpi);
		Assert.Equal(0.333f, DeviceInfo.DpiRatio);
		Assert.Equal(3f, DeviceInfo.WebDpiRatio);
		Assert.False(DeviceInfo.IsTablet);

		// A 10-inch xhdpi tablet: the same reading gives its ratios, saves them, and the diagonal makes it a tablet.
		System.Reflection.MethodInfo read = typeof(DeviceInfo).GetMethod("GetDispInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		// 1600x2560 at 300 dpi per axis: sqrt(1600² + 2560²) / 300 ≈ 3019 / 300 ≈ 10.06 inches, so
		// the device counts as a tablet.
		StandIn.Device.widthPixels = 1600; StandIn.Device.heightPixels = 2560; StandIn.Device.densityDpi = 320; StandIn.Device.xdpi = StandIn.Device.ydpi = 300f;
		// The finally block restores the default phone and reads it again. The static constructor
		// won't run again, so later tests would otherwise see tablet values.
		try
		{
			read.Invoke(null, null);
			// GetDispInfo saves its results to PlayerPrefs, which is where these asserts read
			// them.
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("DpiRatio"));
			Assert.Equal(2f, PlayerPrefs.GetFloat("WebDpiRatio"));
			Assert.Equal("true", PlayerPrefs.GetString("istablet"));
			Assert.True(DeviceInfo.IsTablet);
		}
		finally
		{
			StandIn.Device.widthPixels = 1080; StandIn.Device.heightPixels = 1920; StandIn.Device.densityDpi = 480; StandIn.Device.xdpi = StandIn.Device.ydpi = 480f;
			read.Invoke(null, null);
		}
	}

	[Fact]
	public void GPushStartsPushOnlyWithAnApplicationId()
	{
		Blank();
		// Without an applicationId, GPush only logs the error, and no "[push]" line appears.
		Add<GPush>("GPush");
		Assert.True(Play.Logged("[error] Pushのパラメータが不明です"));
		Assert.False(Play.Logged("[push]"));

		GameObject go = new GameObject("GPush");
		// While the object is inactive, Awake waits. That lets the private account field be set
		// first, the way a scene stores it, before Awake reads it.
		go.SetActive(false);
		GPush push = go.AddComponent<GPush>();
		((GPush.Account)Field(push, "account").GetValue(push)).android.applicationId = "1234";
		go.SetActive(true);	// Awake, with the scene's value
		foreach (string line in new[] { "init 1234 Development", "event Launch", "device tags", "clear badge" })
			Assert.True(Play.Logged("[push] " + line));
	}

	[Fact]
	public void ParticleManagerSpawnsTouchEffectsUnderTheParticleCamera()
	{
		Blank();
		Add<ParticleManager>("ParticleManager");
		Transform cam = GameObject.Find("ParticleCamera").transform;
		List<string> names = new List<string>();
		// Each call holds one touch at screen (640, 1160) for FRAMES frames, then lists the
		// camera's children. On 1080x1920 at 100 px a unit, that point is ((640-540)/100,
		// (1160-960)/100) = (1, 2).
		System.Action<TouchPhase, int> touch = (phase, frames) =>
		{
			Engine.Touches = new List<Touch> { new Touch(phase, new Vector2(640, 1160)) };
			for (int i = 0; i < frames; i++) Engine.Frame();
			names = new List<string>();
			foreach (Transform t in cam) names.Add(t.name);
		};
		touch(TouchPhase.Began, 1);
		Assert.Equal(new[] { "TouchEffect1" }, names);
		Assert.Equal(new Vector3(1, 2, -50), cam.GetChild(0).position);
		// A Moved touch adds no effect on its first two frames, but the third adds one.
		touch(TouchPhase.Moved, 2);
		Assert.Single(names);
		touch(TouchPhase.Moved, 1);
		Assert.Equal(2, names.Count);
		touch(TouchPhase.Ended, 1);
		touch(TouchPhase.Moved, 2);
		Assert.Equal(2, names.Count);	// lifting started the count again
		touch(TouchPhase.Moved, 1);
		Assert.Equal(3, names.Count);
		// 27 more frames bring the children to 11. The names run up to TouchEffect10 and then
		// start again at TouchEffect1, as the last two entries show.
		touch(TouchPhase.Moved, 27);
		Assert.Equal(11, names.Count);
		Assert.Equal("TouchEffect10", names[9]);
		Assert.Equal("TouchEffect1", names[10]);
	}

	[Fact]
	public void GlobalTextureOffsetScrollsAndWrapsOrTurnsOffWithoutARenderer()
	{
		Blank();
		GameObject bg = new GameObject("Bg");
		bg.AddComponent<Renderer>();
		GlobalTextureOffset scroll = bg.AddComponent<GlobalTextureOffset>();
		// Set through reflection because speed is private.
		Field(scroll, "speed").SetValue(scroll, new Vector2(30, -45));
		Engine.Wait(1);
		// After 1 s, speed (30, -45) gives offsets (-0.3, 0.45).
		Assert.Equal(-0.3f, (float)Field(scroll, "offset_x").GetValue(scroll), 3);
		Assert.Equal(0.45f, (float)Field(scroll, "offset_y").GetValue(scroll), 3);
		Engine.Wait(1.5f);
		// After 2.5 s, x is 2.5 × -0.3 = -0.75. Y would be 1.125, but it passed 1 and went back to
		// about 0.125.
		Assert.Equal(-0.75f, (float)Field(scroll, "offset_x").GetValue(scroll), 3);
		Assert.InRange((float)Field(scroll, "offset_y").GetValue(scroll), 0f, 0.2f);	// passed 1 and went back to 0

		// This object has no Renderer, and its first frame switches the component off.
		GlobalTextureOffset bare = Add<GlobalTextureOffset>("Bare");
		Engine.Frame();
		Assert.False(bare.enabled);
	}

	[Fact]
	public void Tk2dAnimationHelperPassesScaleAndColorToTheSprite()
	{
		Blank();
		Tk2dAnimationHelper helper = Add<Tk2dAnimationHelper>("Helper");
		// After the helper is added, an object named "sprite" holding a tk2dSprite exists, and
		// GameObject.Find reaches it.
		tk2dSprite sprite = GameObject.Find("sprite").GetComponent<tk2dSprite>();
		// A first frame runs the set-up before the values change. Scale and colour then reach the
		// sprite on the next frame.
		Engine.Frame();
		helper.scale = new Vector3(2, 2, 1);
		helper.color = new Color(1, 0, 0, 0.5f);
		Engine.Frame();
		Assert.Equal(helper.scale, sprite.scale);
		Assert.Equal(helper.color, sprite.color);
	}

	[Fact]
	public void CapTestScreenShotWritesAPngUnderTheDataPath()
	{
		Blank();
		string file = Application.dataPath + "/screenshotz.png";
		// The folder is removed afterwards only if this test created it.
		bool folder = Directory.Exists(Application.dataPath);
		Add<CapTest>("CapTest").gameObject.SendMessage("ScreenShot");
		try
		{
			// These are the first four bytes of the PNG file signature.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file)[0..4]);
			Assert.True(Play.Logged("[screenshot] " + file));
		}
		finally
		{
			File.Delete(file);
			if (!folder) Directory.Delete(Application.dataPath);
		}
	}

	[Fact]
	public void SoundHooksPlayTheirSounds()
	{
		Blank();
		GameObject hooks = new GameObject("Hooks");
		hooks.AddComponent<EcgSound>();
		hooks.AddComponent<HeartSound>();
		hooks.AddComponent<ScrewSound>();
		hooks.AddComponent<KnifeSound>();
		// SendMessage reaches a matching method on every component of the object, so one object
		// carries all four hooks.
		foreach (string hook in new[] { "PlayEcgSound", "PlayHeartSound", "PlayScrewSound", "PlayKnifeSound" })
			hooks.SendMessage(hook);
		foreach (string sound in new[] { "st03_ecg01", "st03_heart", "st04_gear", "op_knife" })
			Assert.True(Play.Logged("[audio] play " + sound));
	}

	[Fact]
	public void StageManagerSavesProgressAndMovesOn()
	{
		Blank("st30");
		StageManager stage = Add<StageManager>("StageManager");
		// The number comes from the scene name "st30".
		Assert.Equal(30, stage.StageNo);
		stage.gameObject.SendMessage("StageSave");
		Assert.Equal(30, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal(30, PlayerPrefs.GetInt("StageNo30"));
		Assert.Equal(30, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage30"));

		// This sets StageNo, sends SceneMove with CHOICE, and runs one frame so the load happens.
		// By the asserts: 1 reloads the stage, 2 goes to the next stage, 3 goes to StageSelect, 4
		// to Result and 5 to Title. From stage 25, 2 asks for HappyEnd.
		System.Func<int, int, string> move = (no, choice) =>
		{
			stage.StageNo = no;
			stage.gameObject.SendMessage("SceneMove", choice);
			Engine.Frame();
			return Application.loadedLevelName;
		};
		Assert.Equal("st30", move(25, 2));
		Assert.True(Play.Logged("Level 'HappyEnd'"));	// no such scene in the game now
		Assert.Equal("st08", move(8, 1));
		Assert.Equal("st09", move(8, 2));
		// Stage numbers are written with two digits: stage 9 plus one gives st10, stage 8 gives
		// st08.
		Assert.Equal("st10", move(9, 2));
		Assert.Equal("st12", move(12, 1));
		Assert.Equal("StageSelect", move(12, 3));
		Assert.Equal("Result", move(12, 4));
		Assert.Equal("Title", move(12, 5));
	}

	[Fact]
	public void DoorComplainsWhileClosedAndOpensToTheClear()
	{
		Blank("st30");
		// SE slot 0 is given the door sound the Door plays.
		Sounds("", "ドアが開く音");
		// The ear records the UpScreen message the closed door sends.
		Listen(new GameObject("BtnManager"));
		Collider clear = Add<Collider>("ClearObj");
		// The clear target starts off, as it would in a scene, so the test can see the Door turn
		// it on.
		clear.enabled = false;
		GameObject door = new GameObject("Door");
		tk2dSprite sprite = door.AddComponent<tk2dSprite>();
		door.AddComponent<Collider>();
		Door script = door.AddComponent<Door>();
		// Runs Start before the Door is driven.
		Engine.Frame();
		// While the flag is false, the door only complains: it logs a missing line sprite, raises
		// the line screen, and leaves its own sprite unchanged.
		script.Flg(false);
		door.SendMessage("DoorMove");
		Assert.True(Play.Logged("[log] NoSprite:serifu_chara_bad"));
		Assert.True(Play.Logged("BtnManager <- UpScreen SerifuUp"));
		Assert.Equal("", sprite.GetCurrentSpriteDef().name);

		// Once open, the door plays its sound, swaps its sprite and turns off its own collider.
		// The clear collider comes on within half a second.
		script.Flg(true);
		door.SendMessage("DoorMove");
		Assert.True(Play.Logged("[audio] source play ドアが開く音"));
		Assert.Equal("30_door_open", sprite.GetCurrentSpriteDef().name);
		Assert.False(door.collider.enabled);
		Assert.False(clear.enabled);
		Engine.Wait(0.5f);
		Assert.True(clear.enabled);
	}

	[Fact]
	public void MenuBarManagerTogglesTheMenuAndItsAds()
	{
		Blank();
		// Set before BarManager is added, so its set-up reads state 2.
		PlayerPrefs.SetInt("adEnable", 2);
		BarManager bar = Add<BarManager>("BarManager");
		Listen(bar.AdWebViewIcon, bar.AdViewTop, bar.AdViewBottom, bar.Toolarea);
		MenuBarManager menu = Add<MenuBarManager>("MenuBar");
		// Engine.Tap needs a collider to hit.
		menu.gameObject.AddComponent<Collider>();
		menu.BarManager = bar.gameObject;
		Engine.Frame();
		Engine.Tap("MenuBar");
		Assert.True(menu.MenubarFlg && menu.MenuBg.activeSelf);
		Assert.Equal(1f, menu.MenubarBtnSprite.color.a);
		Assert.True(Play.Logged("AdWebViewIcon <- VisibilityOff") && Play.Logged("AdViewBottom <- VisibilityOff"));
		Assert.False(Play.Logged("AdViewTop <- VisibilityOff"));	// state 2: the bottom banner only
		Engine.Tap("MenuBar");
		Assert.False(menu.MenubarFlg || menu.MenuBg.activeSelf);
		// The closed menu button is drawn at alpha 0.265; the open one at 1.
		Assert.Equal(0.265f, menu.MenubarBtnSprite.color.a);
		Assert.True(Play.Logged("AdWebViewIcon <- VisibilityOn") && Play.Logged("AdViewBottom <- VisibilityOn"));
		Assert.False(Play.Logged("AdViewTop <- VisibilityOn"));
	}

	[Fact]
	public void BarManagerPlacesTheBottomBarAndAdViewsForEachAdState()
	{
		for (int ad = 0; ad <= 3; ad++)
		{
			// Each pass starts a new world, which resets PlayerPrefs, so the values are set again
			// before BarManager is added.
			Blank();
			PlayerPrefs.SetInt("adEnable", ad);
			PlayerPrefs.SetFloat("toolPos", 0.2f);
			BarManager bar = Add<BarManager>("BarManager");
			Listen(bar.AdWebViewIcon, bar.AdViewTop, bar.AdViewBottom, bar.Toolarea);
			Engine.Frame();
			// States 1 and 3 place a top ad, and 2 and 3 a bottom ad.
			bool top = ad == 1 || ad == 3, bottom = ad >= 2;
			// The screen is 1080x1920 at 100 pixels a unit; with a bottom ad the bar stands on the banner's top (0.5, a world value), raised by toolPos.
			Assert.Equal(bottom ? 0.7f : -9.6f, bar.BottomBar.transform.position.y, 3);
			Assert.Equal(top ? 9.6f : 0f, bar.AdViewTop.transform.position.y, 3);
			Assert.Equal(bottom ? -9.6f : 0f, bar.AdViewBottom.transform.position.y, 3);
			Assert.Equal(top, Play.Logged("AdViewTop <- DispStart"));
			Assert.Equal(bottom, Play.Logged("AdViewBottom <- DispStart"));
			Assert.Equal(ad > 0, Play.Logged("AdWebViewIcon <- AdcpcDisp"));
			// AdAreaGet gets 0.5 in all four states.
			Assert.True(Play.Logged("Toolarea <- AdAreaGet 0.5"));
		}
	}

	[Fact]
	public void MenuBtnLeavesForTitleOrStageSelectAfterASecond()
	{
		// Each case is the scene, the message and the scene expected after about a second. In
		// Collection, both buttons lead to Title.
		foreach (string[] c in new[] { new[] { "Blank", "HomeBtnGo", "Title" }, new[] { "Blank", "SelectBtnGo", "StageSelect" },
			new[] { "Collection", "HomeBtnGo", "Title" }, new[] { "Collection", "SelectBtnGo", "Title" } })
		{
			Blank(c[0]);
			// Master must be gone after the move.
			GameObject master = new GameObject("Master");
			Listen(new GameObject("AdWebViewIcon"));
			Add<MenuBtn>("MenuBtn").gameObject.SendMessage(c[1]);
			// At 0.9 s the scene hasn't changed yet; by 1.1 s it has.
			Engine.Wait(0.9f);
			Assert.Equal(c[0], Application.loadedLevelName);
			Engine.Wait(0.2f);
			Assert.Equal(c[2], Application.loadedLevelName);
			Assert.True(master == null);
			// Collection never sends iconDestory to the icon.
			Assert.Equal(c[0] != "Collection", Play.Logged("AdWebViewIcon <- iconDestory"));
		}
	}

	[Fact]
	public void ToolBarManagersPlaceBannerBasesAndToolbars()
	{
		Blank();
		Add<ToolBarManager>("ToolBarManager");
		// The banner bases sit on the screen edges: ±1920 / 2 / 100 = ±9.6.
		Assert.Equal(new Vector3(0, -9.6f, 0), GameObject.Find("FooterBannerBase").transform.position);
		Assert.Equal(new Vector3(0, 9.6f, 0), GameObject.Find("HeaderBannerBase").transform.position);

		Blank();
		// The saved offsets are set before UiToolBarManager is added, because it reads them during
		// its set-up.
		PlayerPrefs.SetInt("toolpos", 30);
		PlayerPrefs.SetInt("cursorpos", 40);
		Add<UiToolBarManager>("UiToolBarManager");
		Assert.Equal(new Vector3(0, -9.6f, 0), GameObject.Find("FooterBannerBase").transform.position);
		Assert.Equal(new Vector3(0, 9.6f, 0), GameObject.Find("TopToolbar").transform.position);
		// The base's height (1 unit, blank art) plus the saved offsets.
		Assert.Equal(31f, GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		// 1 + 40 = 41.
		Assert.Equal(41f, GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
	}
}

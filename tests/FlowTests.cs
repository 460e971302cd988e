// The scene flow, each scene loaded through the program's registration and driven by its commands.
// Blank-scene placeholders start shown; where a scene would hold an object hidden, the test hides it first.
using StandIn;
using UnityEngine;
using Xunit;

public class FlowTests
{
	/// <summary>
	/// Finds the first live object of type T in the current scene.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Starts SCENE in a new world, runs COMMANDS, and returns the name of the scene that ends up
	/// loaded.
	/// </summary>
	static string After(string scene, params string[] commands)
	{
		Play.Start(scene);
		Play.Do(commands);
		return Application.loadedLevelName;
	}

	[Fact]
	public void LoadingReachesTitleOnTheSecondEvent()
	{
		Play.Start("Loading");
		// The first event, 1.5 s in, does not leave Loading.
		Play.Do("wait 1.5", "press Loading.LoadingEvent", "wait 2.5");
		Assert.Equal("Loading", Application.loadedLevelName);
		Play.Do("press Loading.LoadingEvent");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void TitleSkipShowsButtonsAndStartsMusic()
	{
		Play.Start("Title");
		TitleManager t = Find<TitleManager>();
		// The scene holds the buttons hidden, so the test hides them first.
		t.button.SetActive(false);
		Play.Do("wait 0.5", "press TitleManager.TitleSkip");
		Assert.True(t.button.activeSelf && t.escape.IsShown && !t.skip.collider2D.enabled && !t.title.enabled);
		// The skip puts the title at its final place at once.
		Assert.Equal(-506f, t.title_obj.transform.localPosition.y);
		Assert.True(Play.Logged("[audio] music yume_main_loop"));
	}

	[Fact]
	public void TitlePreCharaFadeFadesCharaInThenShowsButtons()
	{
		Play.Start("Title");
		TitleManager t = Find<TitleManager>();
		t.button.SetActive(false);
		Play.Do("wait 0.5", "press TitleManager.PreCharaFade");
		// Just after the press, the character is nearly transparent and the buttons are still
		// hidden; three seconds later both have come in.
		Assert.True(t.chara.color.a < 0.1f && !t.button.activeSelf);
		Assert.True(Play.Logged("[audio] music yume_main_loop"));
		Play.Do("wait 3");
		Assert.True(t.chara.color.a >= 1f && t.button.activeSelf && t.escape.IsShown);
	}

	[Fact]
	public void TitlePreCloseClosesPopupAndStartsTitleTween()
	{
		Play.Start("StageSelect");	// ads on: the title tween waits for the pop-up
		Play.Do("wait 0.5", "load Title");
		TitleManager t = Find<TitleManager>();
		// Lets the pop-up show; after two seconds it is up and the title is still hidden.
		t.actpackage.displayable = true;
		Play.Do("wait 2");
		Assert.True(t.actpackage.IsShown && !t.title.enabled);
		Play.Do("press TitleManager.PreClose");
		Assert.True(!t.actpackage.IsShown && t.title.enabled && Play.Logged("[audio] play title_hit"));
	}

	[Fact]
	public void OpeningPreEventFourTimesEndsInSt01()
	{
		Play.Start("Opening");
		// Each wait gives the previous part time to reach the point where the next PreEvent is
		// accepted.
		Play.Do("wait 5", "press OpeningManager.PreEvent", "wait 7", "press OpeningManager.PreEvent", "wait 8",
			"press OpeningManager.PreEvent", "wait 3", "press OpeningManager.PreEvent", "wait 12");
		Assert.Equal("ok", PlayerPrefs.GetString("op_saw"));
		Assert.Equal("st01", Application.loadedLevelName);
	}

	[Fact]
	public void OpeningSkipLoadsSt01()
	{
		Assert.Equal("st01", After("Opening", "wait 1", "press OpeningManager.OpeningSkip"));
		// The skip goes straight to st01 without playing the door sound.
		Assert.False(Play.Logged("op_door"));
	}

	[Fact]
	public void StageSelectOpensStagesAfterTheClearedOnes()
	{
		// Integer prefs are set between Reset and Load, so StageSelect reads stages 1 to 3 as
		// cleared when it wakes.
		Engine.Reset();
		for (int i = 1; i <= 3; i++)
			PlayerPrefs.SetInt("StageNo" + i, i);
		Scenes.Register();
		Engine.Load("StageSelect");
		StageSelect s = Find<StageSelect>();
		// All 25 stages start with their collider and clear mark off, so only what StageSelect
		// switches on shows.
		for (int i = 0; i < 25; i++)
		{
			s.StageObj[i].collider2D.enabled = false;
			s.StageActiveClear[i].enabled = false;
		}
		Play.Do("wait 0.5");
		for (int i = 0; i < 5; i++)
		{
			// Stages 1 to 4 open: the three cleared ones plus the next. Only 1 to 3 get the clear
			// mark.
			Assert.Equal(i < 4, s.StageActive[i].spriteName == "select_open" && s.StageObj[i].collider2D.enabled);
			Assert.Equal(i < 3, s.StageActiveClear[i].enabled);
		}
		Play.Do("press StageSelect.GoStage04", "wait 1.5");
		Assert.Equal("st04", Application.loadedLevelName);
	}

	[Fact]
	public void StageSelectGoHomeLoadsTitle()
	{
		Assert.Equal("Title", After("StageSelect", "wait 0.5", "press StageSelect.GoHome"));
	}

	[Fact]
	public void InterludeReachesSt19ByItself()
	{
		// Still Interlude at 20 s; st19 is loaded by 21 s.
		Assert.Equal("Interlude", After("Interlude", "wait 20"));
		Play.Do("wait 1");
		Assert.Equal("st19", Application.loadedLevelName);
	}

	[Fact]
	public void EndingPreEventFourTimesEndsInResult()
	{
		Play.Start("Ending");
		Play.Do("wait 11", "press EndingManager.PreEvent", "wait 3", "press EndingManager.PreEvent", "wait 9",
			"press EndingManager.PreEvent", "wait 5", "press EndingManager.PreEvent", "wait 6");
		Assert.Equal("ok", PlayerPrefs.GetString("ed_saw"));
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void EndingSkipLoadsResult()
	{
		// The skip message keeps the name OpeningSkip on EndingManager too.
		Assert.Equal("Result", After("Ending", "wait 1", "press EndingManager.OpeningSkip", "wait 2"));
	}

	// AdManager wakes in a scene that has ads (here StageSelect) and decides IsAd; Result only reads it.
	[Fact]
	public void ResultWithAdsOffHidesMoreAppsAndButtonShowShowsBoth()
	{
		Play.Start("StageSelect", "adenable", "adoff");
		Play.Do("wait 0.5", "load Result");
		ResultManager r = Find<ResultManager>();
		// Hidden first, as the scene holds them.
		r.button01.SetActive(false);
		r.button02.SetActive(false);
		Play.Do("wait 1");
		// With ads off, the more-apps button is hidden and the grid holds two a line.
		Assert.True(!r.more_app.activeSelf && r.button01_grid.maxPerLine == 2);
		Play.Do("press ResultManager.ButtonShow");
		Assert.True(r.button01.activeSelf && r.button02.activeSelf);
	}

	[Fact]
	public void BtnManagerMovesBetweenScenes()
	{
		Assert.Equal("st05", After("st05", "wait 2", "press BtnManager.GoRetry", "wait 3"));
		// GoRetry reloads the same stage, so "[scene] st05" is logged twice.
		Assert.Equal(2, Engine.Log.FindAll(line => line == "[scene] st05").Count);
		Assert.Equal("st06", After("st05", "wait 2", "press BtnManager.GoNext", "wait 3"));
		// From st18, the next stage is the Interlude, not st19.
		Assert.Equal("Interlude", After("st18", "wait 2", "press BtnManager.GoNext", "wait 3"));
		Assert.Equal("StageSelect", After("st05", "wait 2", "press BtnManager.GoSelect", "wait 3"));
		Assert.Equal("Title", After("st05", "wait 2", "press BtnManager.GoHome", "wait 3"));
	}

	[Fact]
	public void BtnManagerGoClearStartsTheStageClear()
	{
		Play.Start("st05");
		ManagerSt05 m = Find<ManagerSt05>();
		// Hidden first, so the clear sequence is seen showing it.
		m.com.Clear_btn.SetActive(false);
		Play.Do("wait 2", "press BtnManager.GoClear", "wait 1.2");
		Assert.True(Play.Logged("[audio] play btn_clear") && Play.Logged("[audio] play btn_imp"));
		Assert.True(!m.tool.top.activeSelf && !m.tool.bottom.activeSelf);
		Assert.True(m.com.Clear_btn.activeSelf && m.com.Clear_anim.IsPlaying("Clear"));
	}
}

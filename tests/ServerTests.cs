// The game's server calls, answered by the server stand-in started here on a free loopback port.
using System;
using GameServer;
using PririVan;
using StandIn;
using UnityEngine;
using Xunit;

public class ServerTests : IDisposable
{
	readonly string saved = Engine.ServerUrl;
	Microsoft.AspNetCore.Builder.WebApplication server = GameServerHost.Start(0);

	public ServerTests() { Engine.ServerUrl = GameServerHost.Url(server); }

	public void Dispose()
	{
		if (server != null) GameServerHost.Stop(server);
		Engine.ServerUrl = saved;
	}

	// Runs a routine as a coroutine of the scene's manager, as the game would, then lets a second of game time pass.
	static void Run(System.Collections.IEnumerator routine)
	{
		UnityEngine.Object.FindObjectOfType<GameManager>().StartCoroutine(routine);
		Play.Do("wait 1");
	}

	// The boot, as the program's Loading scene runs it, up to Title.
	static void Boot(params string[] prefs)
	{
		Play.Start("Loading", prefs);
		Play.Do("wait 1.5", "press Loading.LoadingEvent", "wait 2.5", "press Loading.LoadingEvent");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void BootPostsTheInstallIdThatTheClearLogCarriesAndGoesOnWithoutServer()
	{
		Boot();
		string cookie = PlayerPrefs.GetString("クッキー");
		Assert.True(InstallCheck.IsDone);
		Assert.Equal(32, Convert.FromBase64String(cookie).Length);	// "sm" + 20 hex, AES-encrypted
		Assert.Equal(new[] { cookie }, GameServerHost.Installed);
		Play.Do("load st05", "wait 2", "tap Input_01", "tap Input_03*2", "tap Input_04*3", "wait 5", "tap Clear_Btn", "wait 5");
		Assert.True(Play.Logged("[www] POST http://api.example/escape/clear_update.php"));
		Assert.Equal(new[] { 5 }, GameServerHost.Cleared);
		Assert.Equal(new[] { cookie }, GameServerHost.ClearHashes);

		GameServerHost.Stop(server);
		server = null;
		Boot("クッキー", cookie);
		Assert.False(InstallCheck.IsDone);
		Assert.True(Play.Logged("[warning] InstallCheck--->"));
		Assert.Equal(cookie, PlayerPrefs.GetString("クッキー"));
	}

	[Fact]
	public void RequestsRunTheirActions()
	{
		int ok = 0, failed = 0;
		DataTransmission.SuccessAction = () => ok++;
		DataTransmission.ErrAction = () => failed++;
		Play.Start("Title");
		Run(DataTransmission.IInstallCheck(true, new GetData("stage", 3)));
		Assert.True(Play.Logged("[log] ok hash=000000000000 os=android stage=3"));
		Run(DataTransmission.IPostRequest(ServerExamination.BaseURL + "installcheck.php", true, new PostData("aid", "a1"), new PostData("unique_id", "u1")));
		Assert.Equal(new[] { "u1" }, GameServerHost.Installed);
		Assert.Equal(2, ok);
		Run(DataTransmission.LogToServer(false));	// no clearstage: refused
		Assert.Equal(1, failed);
		Assert.True(Play.Logged("[warning] DataTransmission-->IPostRequest Warning!!! 400"));
		DataTransmission.SuccessAction = DataTransmission.ErrAction = null;
	}

	[Fact]
	public void TweetHoldsTheServersTextForMyScore()
	{
		Play.Start("Title");
		PlayerPrefs.SetInt("MyScore", 12);
		GameObject button = new GameObject("TwitterBtn");
		button.AddComponent<TwitterBtn>();
		button.SendMessage("SendTwitterBtn");	// the button's message
		Play.Do("wait 1");
		Assert.True(Play.Logged("[url] open https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("ステージ12まで")));
	}

	[Fact]
	public void ReviewReportAndPromoOpenTheirPages()
	{
		Play.Start("Title", "reviewurl", "http://store.example/app?id=9");
		Play.Do("press Review.PreReview", "press Review.PreReport", "press Review.PreAsobi");	// the blank scene makes Review at the first press
		Assert.Equal(new[] { "[url] open http://store.example/app?id=9",
			"[url] open mailto:support@mail.example?subject=Yume%EF%BC%9A%E4%B8%8D%E5%85%B7%E5%90%88%E5%A0%B1%E5%91%8Aver101",
			"[url] open http://apps.example/promo" }, Engine.Log.FindAll(line => line.StartsWith("[url]")));
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));

		Play.Do("press AdManager.IconShow left1");	// a text the method can't take: one line, and the program goes on
		Assert.True(Play.Logged("can't pass left1 to AdManager.IconShow"));
	}
}

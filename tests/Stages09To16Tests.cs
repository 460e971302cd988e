// Stages 09-16 cleared from their start by the program's commands, then the clear button.
using UnityEngine;
using Xunit;

public class Stages09To16Tests
{
	// Goes on playing stage N by COMMANDS to its clear (Play.TapClear) and gives its manager.
	static T Clears<T>(int stage, params string[] commands) where T : GameManager
	{
		Play.Do(commands);
		Play.TapClear(stage);
		return Object.FindObjectOfType<T>();
	}

	// The right entry locks the inputs (a wrong one unlocks them again after 2 s).
	static void Locked(GameManager gm)
	{
		Assert.False(gm.input.sprt[0].collider.enabled);
	}

	[Fact]
	public void St09HandsAndLegsOpenTheBox()
	{
		Play.Start("st09");
		Locked(Clears<ManagerSt09>(9, "wait 2", "tap St09_Input_01*2", "tap St09_Input_02*2", "tap St09_Input_03", "tap St09_Input_04*2",
			"wait 4", "tap St09_Open", "wait 4"));
	}

	[Fact]
	public void St10Code10010OpensThePost()
	{
		Play.Start("st10");
		Locked(Clears<ManagerSt10>(10, "wait 2", "tap St10_Input_02", "tap St10_Input_01*2", "tap St10_Input_02", "tap St10_Input_01",
			"wait 3", "tap StageClear", "wait 4"));
		Assert.True(Play.Logged("play bg03_garbage"));
	}

	[Fact]
	public void St11Dials2867()
	{
		Play.Start("st11");
		Locked(Clears<ManagerSt11>(11, "wait 2", "tap St11_Input_01*2", "tap St11_Input_02*8", "tap St11_Input_03*6", "tap St11_Input_04*7", "wait 4"));
	}

	[Fact]
	public void St12LettersPostedInOrder2413()
	{
		Play.Start("st12");
		ManagerSt12 gm = Clears<ManagerSt12>(12, "wait 2", "tap Up_Box",
			"press ItemManager.Push2", "tap St12_Post01", "wait 2", "press ItemManager.Push4", "tap St12_Post01", "wait 2",
			"press ItemManager.Push1", "tap St12_Post01", "wait 2", "press ItemManager.Push3", "tap St12_Post01", "wait 2.5",
			"tap StageClear", "wait 4");
		Assert.False(gm.quest01.st12_post01.collider.enabled);
		Assert.False(Play.Logged("st12_haku"));
	}

	[Fact]
	public void St13Code10011AndClosingTheShelfStopsItsSparkle()
	{
		Play.Start("st13");
		Play.Do("wait 2", "tap Bg01_Door01", "tap Bg02_Shelf", "press BtnManager.PreBackBtn");
		Assert.False(Object.FindObjectOfType<ManagerSt13>().hint02.sparkle_anim.IsPlaying("Sparkle"));	// the shelf's own sparkle
		Locked(Clears<ManagerSt13>(13, "tap St13_Input_02", "tap St13_Input_01*2", "tap St13_Input_02*2", "wait 4"));
	}

	[Fact]
	public void St14Gears213()
	{
		Play.Start("st14");
		Locked(Clears<ManagerSt14>(14, "wait 2", "tap St14_Input_01*2", "tap St14_Input_02", "tap St14_Input_03*3", "wait 4"));
	}

	[Fact]
	public void St15TiltLeftClearsTheSmokeThenArrows0231()
	{
		Play.Start("st15");
		ManagerSt15 gm = Clears<ManagerSt15>(15, "wait 2", "tap Bg01_Door03", "press BtnManager.PreRightMove", "tap Bg07_Platform",
			"tilt -1", "wait 3.5", "tilt 0", "press BtnManager.PreBackBtn",
			"tap St15_Input_02*2", "tap St15_Input_03*3", "tap St15_Input_04", "wait 1", "tap StageClear", "wait 4");
		Assert.False(gm.hint01.smoke_top.renderer.enabled);
		Locked(gm);
	}

	[Fact]
	public void St16Tenkeys833()
	{
		Play.Start("st16");
		Locked(Clears<ManagerSt16>(16, "wait 2", "tap St16_Input_01*8", "tap St16_Input_02*3", "tap St16_Input_03*3", "wait 4"));
	}
}

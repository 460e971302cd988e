// Stages 17-25 played from their start to their clear with the program's own commands.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives one stage through Play: Run loads the stage and plays a comma-separated command
/// script, and TapClear lets the clear sequence finish and taps the clear button. Some tests then
/// check manager fields, the play log, saved prefs or the loaded scene.
/// </summary>
public class Stages17To25Tests
{
	// Loads stage N, waits out the fade-in, then runs the commands (",": next command; "*K": K times).
	static void Run(int n, string script)
	{
		Play.Start("st" + n);
		// The "wait 4" is prepended so the script's first command comes after the fade-in. Split
		// turns "tap A*5,tap B" into two commands, so no single command can contain a comma.
		Play.Do(("wait 4," + script).Split(','));
	}

	// The clear sequence has had its time; then the clear button saves (Play.TapClear).
	static void TapClear(int n)
	{
		Play.Do("wait 5");
		Play.TapClear(n);
	}

	[Fact]
	public void St17EyesFollowTheFourInputs()
	{
		Run(17, "tap St17_Input_02,wait 1.2,tap St17_Input_01,wait 1.2,tap St17_Input_04,wait 1.2,tap St17_Input_03,wait 1.2");
		TapClear(17);
	}

	[Fact]
	public void St18TenkeyClearsAndNextIsInterlude()
	{
		Run(18, "tap St18_Input_01,tap St18_Input_02*5,tap St18_Input_03,tap St18_Input_04*5");
		TapClear(18);
		// After stage 18 is cleared, GoNext is expected to load the Interlude scene, which the
		// assertion checks after the 3-second wait.
		Play.Do("press BtnManager.GoNext", "wait 3");
		Assert.Equal("Interlude", Application.loadedLevelName);
	}

	[Fact]
	public void St19ToggleRowClears()
	{
		Run(19, "tap St19_Input_01,tap St19_Input_03*2");
		TapClear(19);
	}

	[Fact]
	public void St20CodeThenEraserOnThePictureClears()
	{
		Run(20, "tap St20_Input_03,tap St20_Input_02,tap St20_Input_04,tap St20_Input_01,tap St20_Input_03,tap Item1,press ItemManager.Push1,tap Up_Picture03_Top");
		TapClear(20);
		Assert.False(Object.FindObjectOfType<ManagerSt20>().input.sprt[0].collider.enabled);	// the code was taken: BtnCheck locks the keys

	}

	[Fact]
	public void St21TiltOpensTheEyeTwice()
	{
		Run(21, "tap Bg06_Desk,tilt 1,wait 2,tilt 0,tap Item1,press ItemManager.Push1,tap St12_Post01,wait 1.5,tap Item2,press ItemManager.Push1,tap St21_Eye02,tap Bg06_Desk,tilt 1,wait 4");
		TapClear(21);
	}

	[Fact]
	public void St22TenkeyClears()
	{
		Run(22, "tap St22_Input_01*4,tap St22_Input_02*3,tap St22_Input_03*9");
		TapClear(22);
	}

	[Fact]
	public void St23WrongBinaryEntryResetsThenRightEntryClears()
	{
		// Tapping keys 1, 2, 3 and 4 is a wrong entry. The asserts below expect a full reset: the
		// count is zero, the entry string is empty, the third key is back to its first sprite and
		// accepts taps again, and btn_imp was never played.
		Run(23, "tap St23_Input_01,tap St23_Input_02,tap St23_Input_03,tap St23_Input_04");
		ManagerSt23 m = Object.FindObjectOfType<ManagerSt23>();
		Assert.Equal(0, m.input.cnt);
		Assert.Equal("", m.input.num);
		Assert.Equal(0, m.input.number[2]);
		Assert.Equal("st23_input03_01", m.input.sprt[2].GetCurrentSpriteDef().name);
		Assert.True(m.input.sprt[2].collider.enabled);
		Assert.False(Play.Logged("play btn_imp"));
		// The right entry is keys 1, 2, 4 and 5. It uses Play.Do directly rather than Run, so the
		// stage is not reloaded and there is no fade-in wait.
		Play.Do("tap St23_Input_01", "tap St23_Input_02", "tap St23_Input_04", "tap St23_Input_05");
		TapClear(23);
	}

	[Fact]
	public void St24ColourRowClears()
	{
		Run(24, "tap St24_Input_01*2,tap St24_Input_02,tap St24_Input_03,tap St24_Input_04*2");
		TapClear(24);
	}

	[Fact]
	public void St25LeversThenLeftMovePlaysTheEndingAndSaves()
	{
		Run(25, "tap Bg01_Door01,press BtnManager.PreRightMove,tap St25_Attack*3,tap St25_Hint02,tap St25_Input_01*3,tap St25_Input_02,tap St25_Input_03,tap St25_Input_04*3,wait 8,press BtnManager.PreLeftMove,wait 16");
		// There is no TapClear here. After the ending music plays, the asserts expect save to
		// equal 25 and the Ending scene to be loaded.
		Assert.True(Play.Logged("music st25_bgm"));
		Assert.Equal(25, PlayerPrefs.GetInt("save"));
		Play.Saved(25);
		Assert.Equal("Ending", Application.loadedLevelName);
	}
}

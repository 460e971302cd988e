// A stage played through the game's own code on the engine stand-in.
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void St05ClearsWithTheAnswerAndSavesProgress()
	{
		Play.Start("st05");
		Play.Do("wait 2", "tap Input_01", "tap Input_03", "tap Input_03", "tap Input_04", "tap Input_04", "tap Input_04", "wait 5");
		Play.TapClear(5);
	}

	[Fact]
	public void St05WrongTogglesSaveNothing()
	{
		Play.Start("st05");
		Play.Do("wait 2", "tap Input_01", "tap Input_02", "tap Input_04", "wait 5");
		Assert.False(Play.Logged("play btn_imp"));	// the stage-clear sequence never starts
		Assert.False(PlayerPrefs.HasKey("ClearStage5"));
		Assert.False(PlayerPrefs.HasKey("StageNo5"));
	}
}

// Stages 01-08 (st05 is in BuildTests) cleared in the program from their start, by the taps, presses and waits
// their code asks for; then Clear_Btn saves the progress.
using UnityEngine;
using Xunit;

public class Stages01To08Tests
{
	static readonly string[] St01Code = { "tap Light_Input_06", "tap Light_Input_03", "tap Light_Input_05", "tap Light_Input_02", "tap Light_Input_01", "wait 5" };

	[Fact]
	public void St01ClearsWithTheMonitorCode()
	{
		Play.Start("st01");
		Play.Do("wait 8", "tap Bg01_Door01", "press BtnManager.PreRightMove", "wait 2", "tap Bg03_Monitor", "wait 6", "press BtnManager.PreBackBtn", "tap Bg03_Light");
		Play.Do(St01Code);
		Play.TapClear(1);
	}

	[Fact]
	public void St01WrongCodeTurnsInputsRedAndIgnoresTapsFor2sThenTheRightCodeClears()
	{
		Play.Start("st01");
		Play.Do("wait 8", "tap Light_Input_01", "tap Light_Input_02", "tap Light_Input_03", "tap Light_Input_04", "tap Light_Input_05");
		ManagerSt01 m = Object.FindObjectOfType<ManagerSt01>();
		Assert.Equal(new Color(1f, 5 / 255f, 50 / 255f, 1f), m.input.sprt[6].color);
		Play.Do("tap Light_Input_06", "wait 1.8", "tap Light_Input_06");
		Assert.Equal(0, m.input.cnt);
		Assert.False(Play.Logged("play btn_imp"));
		Play.Do("wait 0.2");
		Assert.Equal(Color.white, m.input.sprt[6].color);
		Play.Do(St01Code);
		Play.TapClear(1);
	}

	[Fact]
	public void St02ClearsByWettingTheClothTwiceOverTheBucket()
	{
		Play.Start("st02");
		Play.Do("wait 4", "tap Bg01_Door01", "tap Item1", "press ItemManager.Push1", "tap Up_Juice", "tap Up_Bucket", "wait 3", "tap Up_Drug", "tap Up_Bucket", "wait 6");
		Play.TapClear(2);
	}

	[Fact]
	public void St03ClearsByGivingTheTinmanAHeart()
	{
		Play.Start("st03");
		Play.Do("wait 4", "tap Item2", "press ItemManager.Push1", "tap St03_Screw01", "tap St03_Screw02", "tap Item1", "press ItemManager.Push1", "tap Up_Heart", "wait 6", "press BtnManager.PreBackBtn", "tap Bg03_Monitor", "wait 8");
		Play.TapClear(3);
	}

	[Fact]
	public void St04ClearsByWindingTheTinmanThreeTimes()
	{
		Play.Start("st04");
		Play.Do("wait 4", "tap Item1", "press ItemManager.Push1", "tap St04_Tinman", "tap St04_Screw*4", "wait 4", "tap St04_Clear", "wait 6");
		Play.TapClear(4);
		Assert.True(Object.FindObjectOfType<ManagerSt04>().quest01.clear);	// the winding, not only St04_Clear, did it
	}

	[Fact]
	public void St06ClearsWithTheTimetableCode()
	{
		Play.Start("st06");
		Play.Do("wait 4", "tap Bg01_Door02", "tap St06_Input_01", "tap St06_Input_02", "tap St06_Input_00", "tap St06_Input_01", "wait 6");
		Play.TapClear(6);
	}

	[Fact]
	public void St07ClearsBySettingTheClockHands()
	{
		Play.Start("st07");
		Play.Do("wait 4", "tap Item1", "press ItemManager.Push1", "tap St07_Dirt", "wait 2", "tap St07_Input_02", "tap St07_Input_03*11", "wait 6");
		Play.TapClear(7);
	}

	[Fact]
	public void St08ClearsWithEyeDropsForTheMoon()
	{
		Play.Start("st08");
		Play.Do("wait 4", "tap Item1", "press ItemManager.Push1", "tap Up_Syringe", "wait 3", "tap Up_Eye", "wait 14");
		Play.TapClear(8);
	}
}

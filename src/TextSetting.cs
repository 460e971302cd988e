/*
 * Stores dialogue as named Data blocks. Each block is an array of Param lines giving the speaker's
 * expression, screen position, text and an optional event name.
 */
using UnityEngine;

/// <summary>
/// 発言データのスクリプタブル
/// 各Dataの最後は必ずcharaがEndの行で終わらせてください（SerifuManagerが次の行を見るため）
/// </summary>
public class TextSetting : ScriptableObject
{
	public Data[] data;

	[System.Serializable]
	public class Data
	{
		/// <summary>
		/// 発言の名前（SelectEventで探す）
		/// </summary>
		public string name;
		public Param[] param;
	}

	[System.Serializable]
	public class Param
	{
		/// <summary>
		/// 表情の名前がそのままスプライト名になる
		/// </summary>
		public Chara chara;
		public Pos pos;
		public string text;
		/// <summary>
		/// 発言後のイベント名
		/// </summary>
		public string eve;
	}

	public enum Chara
	{
		/// <summary>
		/// End is 0, so a Param whose chara was never set reads as End.
		/// </summary>
		End,
		Event,
		kii_normal,
		kii_happy,
		kii_surprise,
		kii_confuse,
		kii_angry,
		kii_cry,
		kii_decision,
		kii_despair,
		kii_shout,
		kii_evil,
		aya_normal,
		kyuu_normal,
	}

	public enum Pos
	{
		Left,
		Right,
		Center,
	}
}

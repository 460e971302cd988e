/*
 * Shared constants for seven background states and three selection modes, plus a static stage
 * state that any code can set and read.
 */
namespace StageStat {
	public class Stage {
		public const int Bg01 = 0;
		public const int Bg02 = 1;
		public const int Bg03 = 2;
		public const int Bg04 = 3;
		public const int Bg05 = 4;
		public const int Bg06 = 5;
		public const int Bg07 = 6;
		public const int MaxNum = 7;
		
		/// <summary>
		/// Static, so the value lasts across scene loads until it is set again.
		/// </summary>
		static int stage_state;
		
		// ステージの状態を設定
		public static void SetStageState(int arg_stage_state) {
			stage_state = arg_stage_state;
		}
		
		// 現在のステージの状態を取得
		public static int GetStageState() {
			return stage_state;
		}
	}
	
	public class SelectMode {
		public const int Multiple = 1;		// 複数可能
		public const int Single = 2;		// 単一
		public const int Switch = 3;		// スイッチ
	}
}

/*
 * Maps a random integer from 0 to 6 onto the seven control states, one to one.
 */
using RandomMaker;

namespace AlgorithmEngine
{
	/// <summary>
	/// 为了在"生成初始种群"和"突变算法"中使用随机生成一个ControlState
	/// </summary>
	class RandomControlMaker
	{
		public static ControlState RandomControl()
		{
			int i = MakeRandom.RapidBetween(0,6);
			switch (i)
			{
			    case 0: return ControlState.None;
			    case 1: return ControlState.Forward;
			    case 2: return ControlState.Backward;
			    case 3: return ControlState.Leftward;
			    case 4: return ControlState.Rightward;
			    case 5: return ControlState.Upward;
				case 6: return ControlState.Downward;
				// Any other value falls back to None.
				default: return ControlState.None;
			}
		}
	}
}

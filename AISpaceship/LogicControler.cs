using System.Threading;
using System.Windows.Forms;
using AlgorithmEngine;

namespace AISpaceship
{
	/// <summary>
	/// Runs games on one GameModel: every frame moves the craft, tests collisions, and hands the
	/// frame to the presentation controler.
	/// </summary>
	public class LogicControler
	{
		/// <summary>Milliseconds of game time a frame advances; GlobeParameter sets it.</summary>
		public static float lapseTimeEveryFrame = 33;
		/// <summary>Milliseconds of game time between two control decisions.</summary>
		public static float controlInterval = 300;

		protected GameModel gameModel;
		private IPresentationControler presentationControler;
		private volatile bool ifEnd = true;
		private readonly ManualResetEvent running = new ManualResetEvent(true);

		public event DeNoParameter OnCollidedStar;
		public event DeNoParameter OnAchive;

		public LogicControler(GameModel gm)
		{
			gameModel = gm;
			// The star field is made once, so every game of this model flies the same field.
			gameModel.ProduceRandomStar();
		}

		public IPresentationControler PresentationControler
		{
			get { return presentationControler; }
			set { presentationControler = value; }
		}

		/// <summary>A new craft at rest at the near end, and the clock set back.</summary>
		public void StartNewGame()
		{
			gameModel.InitAerocraft();
			gameModel.SetAerocraftPosition(0, 0, -GameModel.WorldLength / 2);
			gameModel.ReSetTime();
			gameModel.UpdateTestCollisionStarSequence();
			gameModel.UpdateShowStarList();
			ifEnd = false;
		}

		/// <summary>Runs frames until the game is ended; while stopped it waits.</summary>
		public virtual void GameCycle()
		{
			float nextControlTime = gameModel.GetCurrentTime();
			while (!ifEnd)
			{
				running.WaitOne();
				if (gameModel.GetCurrentTime() >= nextControlTime)
				{
					UpdateCurrentControlState(controlInterval);
					nextControlTime += controlInterval;
				}
				gameModel.UpdateAerocraftByControl(lapseTimeEveryFrame / 1000);
				gameModel.TimeLapse(lapseTimeEveryFrame);
				gameModel.UpdateTestCollisionStarSequence();
				if (gameModel.AerocraftCollisionTest())
				{
					if (OnCollidedStar != null)
						OnCollidedStar();
				}
				else if (gameModel.IfFinish())
				{
					if (OnAchive != null)
						OnAchive();
				}
				gameModel.UpdateShowStarList();
				GraphicEngine.UpdateFiresOfHeaven();
				presentationControler.PresentFrame();
			}
		}

		public void StopGame()
		{
			running.Reset();
		}

		public void ReturnToGame()
		{
			running.Set();
		}

		public void EndCurrentGame()
		{
			ifEnd = true;
		}

		/// <summary>Called every controlInterval of game time, starting with the first frame.</summary>
		protected virtual void UpdateCurrentControlState(float lapseTime)
		{
		}
	}

	/// <summary>
	/// The player's game: W S A D Q E give Forward, Backward, Leftward, Rightward, Upward and
	/// Downward; releasing that key gives None.
	/// </summary>
	public class LogicControler_HumanControl : LogicControler
	{
		private volatile ControlState keyControlState = ControlState.None;

		public LogicControler_HumanControl(GameModel gm) : base(gm)
		{
			OnCollidedStar += new DeNoParameter(EndCurrentGame);
			OnAchive += new DeNoParameter(EndCurrentGame);
		}

		private static ControlState KeyToControlState(Keys key)
		{
			switch (key)
			{
				case Keys.W: return ControlState.Forward;
				case Keys.S: return ControlState.Backward;
				case Keys.A: return ControlState.Leftward;
				case Keys.D: return ControlState.Rightward;
				case Keys.Q: return ControlState.Upward;
				case Keys.E: return ControlState.Downward;
				default: return ControlState.None;
			}
		}

		public void KeyDown(Keys key)
		{
			ControlState cs = KeyToControlState(key);
			if (cs != ControlState.None)
				keyControlState = cs;
		}

		public void KeyUp(Keys key)
		{
			ControlState cs = KeyToControlState(key);
			if (cs != ControlState.None && cs == keyControlState)
				keyControlState = ControlState.None;
		}

		protected override void UpdateCurrentControlState(float lapseTime)
		{
			gameModel.SetCurrentControlState(keyControlState);
		}
	}
}

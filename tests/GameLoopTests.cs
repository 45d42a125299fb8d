/*
 * Drives the game loop from end to end. It covers a human game steered by key events on the render
 * form, a genome flying its actions while each frame is recorded, how often control updates run
 * compared with frames, pausing and resuming across threads, and the graphic engine each
 * perspective builds. RecordingPresenter takes the place of the presentation controller: it stores
 * the craft's control state on every PresentFrame and can end the game after a set number of
 * frames. The constructor shrinks the world through Ui.SmallWorld before each test builds a fresh
 * GameModel, and Ui's reflection helpers reach private forms, engines and threads.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using AlgorithmEngine;
using Microsoft.DirectX;
using Xunit;

namespace AISpaceship.Tests
{
	/// <summary>Records the craft's control state each frame, and can end the game after some frames.</summary>
	class RecordingPresenter : IPresentationControler
	{
		/// <summary>
		/// Gets one entry per PresentFrame call, in frame order.
		/// </summary>
		public readonly List<ControlState> States = new List<ControlState>();
		public GameModel Model;
		/// <summary>
		/// Must be set whenever EndAfterFrames is lowered, because PresentFrame calls it once the
		/// count is reached.
		/// </summary>
		public LogicControler EndAfterFramesOf;
		/// <summary>
		/// The int.MaxValue default means a recorder with no target never ends the game itself.
		/// </summary>
		public int EndAfterFrames = int.MaxValue;

		public void InitResource() { }
		public void ReleaseResource() { }

		public void PresentFrame()
		{
			// Model must be assigned before the first frame, or this dereferences null.
			States.Add(Model.Aerocraft.CurrentControlState);
			if (States.Count >= EndAfterFrames)
				EndAfterFramesOf.EndCurrentGame();
		}
	}

	class CountingLogicControler : LogicControler
	{
		public int ControlUpdates;
		public CountingLogicControler(GameModel gm) : base(gm) { }
		/// <summary>
		/// Replaces the control update, so the craft gets no steering and the override only counts
		/// calls.
		/// </summary>
		protected override void UpdateCurrentControlState(float lapseTime) { ControlUpdates++; }
	}

	public class GameLoopTests
	{
		public GameLoopTests()
		{
			// World 600 wide and high with 3 stars of radius 1 to 2; SmallWorld sets the length to
			// 2000.
			Ui.SmallWorld(600, 3, 1, 2);
		}

		[Fact]
		public void ThePlayerSteersWithTheKeysAndTheGameEndsWhenTheCraftFallsOutOfTheWorld()
		{
			GameModel gm = new GameModel();
			ProcessControler_PlayGame pc = new ProcessControler_PlayGame(gm, PerspectiveType.FirstPerson);
			Form render = Ui.Field<Form>(pc.logicControler.PresentationControler, "form");
			// From here the game runs on the thread held in threadForDemo, and this thread only
			// pumps messages.
			pc.StartTask();
			// Calls the form's protected OnKeyDown directly, as if W were pressed; W is expected
			// to build forward speed vZ.
			Ui.Raise(render, "OnKeyDown", new KeyEventArgs(Keys.W));
			Assert.True(Ui.PumpUntil(() => gm.Aerocraft.Velocity.vZ > 50));
			// Q goes down before W is released, so at no point is no key held, and the state must
			// become Upward.
			Ui.Raise(render, "OnKeyDown", new KeyEventArgs(Keys.Q));
			Ui.Raise(render, "OnKeyUp", new KeyEventArgs(Keys.W));
			Assert.True(Ui.PumpUntil(() => gm.Aerocraft.Velocity.vY > 50));
			Assert.Equal(ControlState.Upward, gm.Aerocraft.CurrentControlState);
			// With no key held, thrust stops, and gravity is expected to end the flight below the
			// floor or on a star.
			Ui.Raise(render, "OnKeyUp", new KeyEventArgs(Keys.Q));
			Thread game = Ui.Field<Thread>(pc, "threadForDemo");
			Assert.True(Ui.PumpUntil(() => !game.IsAlive));
			Assert.Equal(ControlState.None, gm.Aerocraft.CurrentControlState);
			// Either ending is accepted: the craft is below half the world's height, or it touches
			// a star.
			Assert.True(gm.Aerocraft.Postion.pY < -GameModel.WorldHight / 2 || gm.AerocraftToAllStarCollisionTest() != null);
			pc.Dispose();
			Assert.False(render.Visible);
		}

		[Fact]
		public void AGenomeFliesItsActionsInOrderAndTheFlightEnds()
		{
			GameModel gm = new GameModel();
			LogicControler_GAControl lc = new LogicControler_GAControl(gm);
			// No EndAfterFrames here, so the flight runs until the game ends on its own.
			RecordingPresenter recorder = new RecordingPresenter { Model = gm };
			lc.PresentationControler = recorder;
			Genome_Control genome = new Genome_Control(
				new List<ControlState> { ControlState.Forward, ControlState.Upward, ControlState.Leftward },
				new List<int> { 600, 600, 600 }, 3);
			lc.Genome = genome;
			lc.StartNewGame();
			// GameCycle runs on the calling thread and returns when the game ends.
			lc.GameCycle();

			// Collapses repeated states into runs, so Forward, Forward, Upward, Leftward, None,
			// None becomes Forward, Upward, Leftward, None.
			List<ControlState> runs = new List<ControlState>();
			foreach (ControlState cs in recorder.States)
				if (runs.Count == 0 || runs[runs.Count - 1] != cs)
					runs.Add(cs);
			// None comes last because the sequence has run out of actions.
			Assert.Equal(new List<ControlState> { ControlState.Forward, ControlState.Upward, ControlState.Leftward, ControlState.None }, runs);
			Assert.Equal(3, genome.length);
			// The leftward push leaves pX negative, and the craft ends in front of the world's
			// near end.
			Assert.True(gm.Aerocraft.Postion.pX < 0 && gm.Aerocraft.Postion.pZ > -GameModel.WorldLength / 2);
		}

		[Fact]
		public void TheControlStateIsUpdatedEveryControlIntervalNotEveryFrame()
		{
			GameModel gm = new GameModel();
			CountingLogicControler lc = new CountingLogicControler(gm);
			lc.PresentationControler = new RecordingPresenter { Model = gm, EndAfterFramesOf = lc, EndAfterFrames = 100 };
			lc.StartNewGame();
			// Raises the craft to 1e9 before the cycle starts.
			gm.SetAerocraftPosition(0, 1e9f, 0);
			lc.GameCycle();
			// Only 11 control updates across 100 frames, so a control update spans several frames.
			Assert.Equal(11, lc.ControlUpdates);
		}

		[Fact]
		public void APausedGameHoldsUntilItIsResumed()
		{
			GameModel gm = new GameModel();
			LogicControler lc = new LogicControler_HumanControl(gm);
			lc.PresentationControler = new PresentationControler_WithoutForm();
			lc.StartNewGame();
			// Pauses before GameCycle starts, so the cycle has to wait at its first frame.
			lc.StopGame();
			// A background thread cannot keep the process alive if the cycle never returns.
			Thread game = new Thread(lc.GameCycle) { IsBackground = true };
			game.Start();
			Thread.Sleep(300);
			// Game time still at zero after 300 ms shows no frame ran while paused.
			Assert.Equal(0f, gm.GetCurrentTime());
			lc.ReturnToGame();
			// ReturnToGame releases the cycle, which must finish within 10 seconds.
			Assert.True(game.Join(10000));
			Assert.True(gm.GetCurrentTime() > 0);
		}

		[Theory]
		[InlineData(PerspectiveType.FirstPerson, typeof(GraphicEngine_FirstPerson))]
		[InlineData(PerspectiveType.StaticThirdPerson, typeof(GraphicEngine_StaticThirdPerson))]
		[InlineData(PerspectiveType.ThirdPerson, typeof(GraphicEngine_ThirdPerson))]
		[InlineData(PerspectiveType.TrackThirdPerson, typeof(GraphicEngine_TrackThirdPerson))]
		public void EachPerspectiveBuildsItsEngineOnTheRenderWindowAndTheInputReachesIt(PerspectiveType pt, System.Type engineType)
		{
			GameModel gm = new GameModel();
			ProcessControler_PlayGame pc = new ProcessControler_PlayGame(gm, pt);
			Form render = Ui.Field<Form>(pc.logicControler.PresentationControler, "form");
			GraphicEngine ge = Ui.Field<GraphicEngine>(pc.logicControler.PresentationControler, "graphicEngine");
			Assert.IsType(engineType, ge);
			Assert.True(render.Visible);
			Ui.Pump(200);
			// A nonzero M11 means a projection was set; before StartTask, only StaticThirdPerson
			// draws on paint.
			bool drawnOnPaint = ge.device.Transform.Projection.M11 != 0;
			Assert.Equal(pt == PerspectiveType.StaticThirdPerson, drawnOnPaint);

			// Views from before any input, compared once the input has run.
			Matrix rotation = ge.ViewRotMatrix, translation = ge.ViewTranMatrix;
			// A left-button drag from (10,10) to (60,30) is expected to change the view rotation.
			Ui.Raise(render, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Ui.Raise(render, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 30, 0));
			Ui.Raise(render, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 60, 30, 0));
			// A wheel delta of 120 adds 120 to lookPositionZ, which starts at -3000 for
			// ThirdPerson and at 0 for the others.
			Ui.Raise(render, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 60, 30, 120));
			// The Left key is expected to move the view translation's M41 by 0.3.
			Ui.Raise(render, "OnKeyDown", new KeyEventArgs(Keys.Left));
			Assert.NotEqual(rotation, ge.ViewRotMatrix);
			Assert.Equal(translation.M41 + 0.3f, ge.ViewTranMatrix.M41, 3);
			Assert.Equal((pt == PerspectiveType.ThirdPerson ? -3000 : 0) + 120f, Ui.Field<float>(ge, "lookPositionZ"));

			render.Close();
			// Closing before the game starts leaves the form visible.
			Assert.True(render.Visible);
			pc.StartTask();
			// Once the game runs, every perspective sets both the view and the projection.
			Assert.True(Ui.PumpUntil(() => ge.device.Transform.View.M44 != 0 && ge.device.Transform.Projection.M11 != 0));
			pc.Dispose();
			Assert.False(render.Visible);
		}
	}
}

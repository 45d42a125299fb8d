/*
 * Runs FrameForm in both modes by pressing its buttons. The first test checks that Start creates
 * the mode's runner with a live worker thread, that Pause freezes game time and Resume advances
 * it, that End stops the thread, that a second Start reuses the runner, and that closing hides the
 * render window. The second waits for the AI demo to end and checks the replay's result.
 */
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AISpaceship.Tests
{
	public class FrameFormTests
	{
		public FrameFormTests()
		{
			// xUnit makes a new instance for each test case, so this runs before every one.
			Ui.SmallWorld(1000, 20, 10, 20);
		}

		[Theory]
		[InlineData(false, typeof(ProcessControler_PlayGame))]
		[InlineData(true, typeof(ProcessControler_GenAlgControl))]
		public void StartRunsTheRunnerOfTheModeEndStopsItAndClosingDisposesIt(bool genAlgControl, System.Type runner)
		{
			FrameForm ff = new FrameForm(genAlgControl);
			ff.Show();
			Ui.Click(ff, "butStart");
			ProcessControler pc = Ui.Field<ProcessControler>(ff, "processControler");
			Assert.IsType(runner, pc);
			GameModel gm = Ui.Field<GameModel>(pc, "gameModel");
			Thread worker = Ui.Field<Thread>(pc, "threadForDemo");
			Assert.True(worker.IsAlive);
			Ui.Click(ff, "butStop");
			Ui.Pump(100);
			// Time is read after a 100 ms wait, and must be the same 200 ms later, which proves
			// the pause holds.
			float held = gm.GetCurrentTime();
			Ui.Pump(200);
			Assert.Equal(held, gm.GetCurrentTime());
			Ui.Click(ff, "butReturn");
			Assert.True(Ui.PumpUntil(() => gm.GetCurrentTime() != held));
			Ui.Click(ff, "butStop");
			Ui.Pump(100);
			held = gm.GetCurrentTime();
			Ui.Click(ff, "butEnd");
			Assert.True(worker.Join(5000));
			Assert.Null(Ui.Field<Thread>(pc, "threadForDemo"));

			Ui.Click(ff, "butStart");
			// The perspective has not changed, so Start reuses the runner rather than building a
			// new one.
			Assert.Same(pc, Ui.Field<ProcessControler>(ff, "processControler"));
			Assert.True(Ui.PumpUntil(() => gm.GetCurrentTime() > 100, 3000));
			Form render = null;
			foreach (Form f in Application.OpenForms)
				if (f.Text == "AISpaceship")
					render = f;
			Assert.NotNull(render);
			ff.Close();
			Assert.False(render.Visible);
			Assert.Null(Ui.Field<Thread>(pc, "threadForDemo"));
		}

		[Fact]
		public void TheAiDemoTrainsThenReplaysTheFittestGenomeAndShowsItIsOver()
		{
			FrameForm ff = new FrameForm(true);
			ff.Show();
			Ui.Click(ff, "butStart");
			ProcessControler_GenAlgControl pc = Ui.Field<ProcessControler_GenAlgControl>(ff, "processControler");
			Label state = (Label)ff.Controls.Find("labState", true)[0];
			Assert.True(Ui.PumpUntil(() => state.Text == "演示结束", 120000));
			GameModel gm = Ui.Field<GameModel>(pc, "gameModel");
			// An exact float match: the replayed craft's final Z must be the fittest genome's
			// fitness.
			Assert.Equal(pc.genAlg.fittestGenome.fitness, gm.Aerocraft.Postion.pZ);
			ff.Close();
		}
	}
}

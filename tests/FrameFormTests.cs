using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AISpaceship.Tests
{
	public class FrameFormTests
	{
		public FrameFormTests()
		{
			GlobeParameter.Init();
			GameModel.WorldLength = 2000;
			GameModel.WorldWidth = GameModel.WorldHight = 1000;
			GameModel.randomStarNum = 20;
			GameModel.randomStarMinimumRadius = 10;
			GameModel.randomStarMaximumRadius = 20;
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
			Thread worker = Ui.Field<Thread>(pc, "threadForDemo");
			Assert.True(worker.IsAlive);
			Ui.Click(ff, "butStop");
			Ui.Click(ff, "butReturn");
			Ui.Click(ff, "butEnd");
			Assert.True(worker.Join(5000));
			Assert.Null(Ui.Field<Thread>(pc, "threadForDemo"));

			Ui.Click(ff, "butStart");
			Ui.Pump(300);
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
			Assert.Equal(pc.genAlg.fittestGenome.fitness, gm.Aerocraft.Postion.pZ);
			ff.Close();
		}
	}
}

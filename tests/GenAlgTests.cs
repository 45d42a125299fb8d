/*
 * Checks the three genetic algorithm variants against the control game, then checks their parts
 * one at a time: sorted and unsorted statistics, selection, the elitist epoch, ControlSequence
 * timing, and crossover and mutation on Genome_Control. OpenGenAlg and OpenUnSortedGenAlg expose
 * the protected listPopulation and the protected steps, so a test can set a population by hand and
 * run one step on it. NewGenome and Population build genomes with known actions, times and
 * fitness. The constructor makes a world 1000 across with 20 stars of radius 10 to 20.
 */
using System.Collections.Generic;
using System.Linq;
using AlgorithmEngine;
using Xunit;

namespace AISpaceship.Tests
{
	/// <summary>Lets a test set a population and run one step of the algorithm on it.</summary>
	class OpenGenAlg : GenAlg_SortedAndElited
	{
		public OpenGenAlg(IGenAlgHandler h, IFitnessEvaluater e) : base(h, e) { }
		/// <summary>
		/// Setting this replaces the list the algorithm works on, with no copy.
		/// </summary>
		public List<Genome> Population { get { return listPopulation; } set { listPopulation = value; } }
		public void Statistic() { CalculateStatistic(); }
		public void NextGeneration() { Epoch(); }
	}

	class OpenUnSortedGenAlg : GenAlg_UnSortedAndUnElited
	{
		public OpenUnSortedGenAlg(IGenAlgHandler h, IFitnessEvaluater e) : base(h, e) { }
		public List<Genome> Population { set { listPopulation = value; } }
	}

	public class GenAlgTests
	{
		public GenAlgTests()
		{
			Ui.SmallWorld(1000, 20, 10, 20);
		}

		private static Genome_Control NewGenome(int length, float fitness)
		{
			List<ControlState> actions = new List<ControlState>();
			List<int> times = new List<int>();
			for (int i = 0; i < length; i++)
			{
				// Actions cycle through the values 0 to 6 cast to ControlState.
				actions.Add((ControlState)(i % 7));
				// Times run 100, 101, 102 and so on, so every position has its own value and a
				// changed or copied time can be traced.
				times.Add(100 + i);
			}
			return new Genome_Control(actions, times, length) { fitness = fitness };
		}

		private static List<Genome> Population(params float[] fitness)
		{
			// Each genome is 40 long, and the fitness values keep the order they were given in.
			return fitness.Select(f => (Genome)NewGenome(40, f)).ToList();
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		public void EachGeneticAlgorithmRunsTheControlGameAndReportsItsGenomesAndEvents(int kind)
		{
			GameModel gm = new GameModel();
			LogicControler_GAControl lc = new LogicControler_GAControl(gm);
			lc.PresentationControler = new PresentationControler_WithoutForm();
			FitnessEvaluater_ForControlGame evaluater = new FitnessEvaluater_ForControlGame(gm, lc);
			// Kind 0 is unsorted and unelited with the unsorted handler, kind 1 is sorted and
			// unelited, and kind 2 is sorted and elited.
			AbstractGenAlg ga = kind == 0 ? new GenAlg_UnSortedAndUnElited(new GenAlgHandler_ControlGame_UnSorted(), evaluater)
				: kind == 1 ? (AbstractGenAlg)new GenAlg_SortedAndUnElited(new GenAlgHandler_ControlGame_Sorted(), evaluater)
				: new GenAlg_SortedAndElited(new GenAlgHandler_ControlGame_Sorted(), evaluater);
			ga.PopSize = 20;
			ga.MaxGeneration = 3;
			int evaluations = 0, generations = 0, ends = 0;
			float firstBest = float.MinValue;
			ga.OnCalculateFitnessEnd += () => evaluations++;
			// Keeps the best fitness of the first generation so the elitist run can be checked
			// against it.
			ga.OnGenerationEnd += () => { if (generations++ == 0) firstBest = ga.fittestGenome.fitness; };
			ga.OnAlgorithmEnd += () => ends++;
			ga.Run();

			Assert.Equal(1, ends);
			Assert.InRange(generations, 1, 3);
			// Each generation plus one extra round evaluates all 20 genomes: with 3 generations
			// that makes 80.
			Assert.Equal(20 * (generations + 1), evaluations);
			Assert.True(ga.fittestGenome.fitness >= ga.unfittestGenome.fitness);
			// Fitness equals the craft's final pZ, and the flight starts ahead of the world's near
			// end at -WorldLength/2.
			Assert.True(ga.fittestGenome.fitness > -GameModel.WorldLength / 2);
			if (kind == 2)
				Assert.True(ga.fittestGenome.fitness >= firstBest);

			// Flying the fittest genome again ends where its fitness says.
			float fitness = ga.fittestGenome.fitness;
			// A second flight of the same genome must give the same fitness, so the flight is
			// deterministic.
			evaluater.CalculateTheFitness(ga.fittestGenome);
			Assert.Equal(fitness, ga.fittestGenome.fitness);
			Assert.Equal(fitness, gm.Aerocraft.Postion.pZ);
		}

		[Fact]
		public void SortedStatisticsPutTheFittestLastAndElitesPassUnchanged()
		{
			// The evaluater gets null model and controller, since only statistics and the epoch
			// run here.
			OpenGenAlg ga = new OpenGenAlg(new GenAlgHandler_ControlGame_Sorted(), new FitnessEvaluater_ForControlGame(null, null));
			ga.PopSize = 20;
			ga.EliteNum = 2;
			// The values 0 to 19, each once, in mixed order.
			ga.Population = Population(5, 9, 1, 7, 3, 8, 2, 6, 4, 0, 11, 12, 13, 14, 15, 16, 17, 18, 19, 10);
			ga.Statistic();
			Assert.Equal(19f, ga.fittestGenome.fitness);
			Assert.Equal(0f, ga.unfittestGenome.fitness);
			// Sorting is ascending, so the fittest ends at the last index.
			Assert.Same(ga.fittestGenome, ga.Population[19]);
			Genome_Control best = (Genome_Control)ga.Population[19], second = (Genome_Control)ga.Population[18];

			// With EliteNum 2, the first two slots of the new population are copies of the two
			// best.
			ga.NextGeneration();
			Assert.Equal(20, ga.Population.Count);
			Genome_Control elite = (Genome_Control)ga.Population[0];
			// The elite is a new genome whose lists are equal to the best's, not the same
			// instance.
			Assert.NotSame(best, elite);
			Assert.Equal(best.ActionList, elite.ActionList);
			Assert.Equal(best.TimeList, elite.TimeList);
			Assert.Equal(second.TimeList, ((Genome_Control)ga.Population[1]).TimeList);
			// Slot 2 is a crossover child, which is regrown and so differs from the parents' 40
			// actions.
			Assert.NotEqual(best.ActionList.Count, ((Genome_Control)ga.Population[2]).ActionList.Count);
		}

		[Fact]
		public void UnsortedStatisticsFindTheBestAndTheWorst()
		{
			OpenUnSortedGenAlg ga = new OpenUnSortedGenAlg(new GenAlgHandler_ControlGame_UnSorted(), new FitnessEvaluater_ForControlGame(null, null));
			// Fitness 8 at index 2 is the best and -7 at index 4 is the worst.
			List<Genome> population = Population(3, -2, 8, 5, -7, 1);
			ga.Population = population;
			ga.CalculateStatistic();
			Assert.Same(population[2], ga.fittestGenome);
			Assert.Same(population[4], ga.unfittestGenome);
		}

		[Fact]
		public void SortedSelectDrawsFromTheTopQuarterAndTournamentSelectFromTheFittest()
		{
			// A hundred genomes with fitness 0 to 99, already in ascending order.
			List<Genome> sorted = Population(Enumerable.Range(0, 100).Select(i => (float)i).ToArray());
			GenAlgHandler_ControlGame sortedHandler = new GenAlgHandler_ControlGame_Sorted(), tournament = new GenAlgHandler_ControlGame_UnSorted();
			HashSet<float> drawn = new HashSet<float>();
			for (int i = 0; i < 2000; i++)
			{
				drawn.Add(sortedHandler.Select(sorted).fitness);
				// Tournament selection never returns a genome below fitness 30.
				Assert.True(tournament.Select(sorted).fitness >= 30);
			}
			// Over 2000 draws, sorted selection returns every fitness from 75 to 99 and nothing
			// else: the top quarter of 100.
			Assert.Equal(Enumerable.Range(75, 25).Select(i => (float)i), drawn.OrderBy(f => f));
		}

		[Fact]
		public void ControlSequenceStepsThroughItsActionsAndEndsInNone()
		{
			ControlSequence sequence = new ControlSequence();
			// Durations 300, 100 and 500, so the boundaries fall at 300, 400 and 900.
			sequence.InitNewControlList(new List<ControlState> { ControlState.Forward, ControlState.Upward, ControlState.Leftward },
				new List<int> { 300, 100, 500 });
			// At exactly 300 the first action still holds.
			sequence.TimeLapse(300);
			Assert.Equal(ControlState.Forward, sequence.GetCurrentControlState());
			// 600 elapsed is past 400, which lands in Leftward.
			sequence.TimeLapse(300);
			Assert.Equal(ControlState.Leftward, sequence.GetCurrentControlState());
			Assert.Equal(3, sequence.SequenceLength);
			// 900 elapsed is the last boundary, where Leftward still holds; at 901 the sequence
			// ends in None and stays there.
			sequence.TimeLapse(300);
			Assert.Equal(ControlState.Leftward, sequence.GetCurrentControlState());
			sequence.TimeLapse(1);
			Assert.Equal(ControlState.None, sequence.GetCurrentControlState());
			sequence.TimeLapse(300);
			Assert.Equal(ControlState.None, sequence.GetCurrentControlState());
		}

		[Fact]
		public void CopiesKeepTheReachedPrefixAndGrowAndMutateMovesOneTimeWithinItsBound()
		{
			GenAlgHandler_ControlGame handler = new GenAlgHandler_ControlGame_Sorted();
			Genome_Control parent = NewGenome(100, 0);
			// Only the first 60 of the 100 actions count as reached.
			parent.length = 60;
			int mutations = 0;
			for (int i = 0; i < 200; i++)
			{
				Genome baby1 = null, baby2 = null;
				handler.Crossover(parent, parent, ref baby1, ref baby2);
				Genome_Control child = (Genome_Control)baby1;
				// The child is regrown from the reached prefix to between 65 and 85 entries, with
				// equal action, time and length counts.
				Assert.InRange(child.ActionList.Count, 65, 85);
				Assert.Equal(child.ActionList.Count, child.TimeList.Count);
				Assert.Equal(child.ActionList.Count, child.length);
				Assert.Equal(parent.TimeList.Take(40), child.TimeList.Take(40));
				// Times past position 60 are new, each between 80 and 400.
				Assert.All(child.TimeList.Skip(60), t => Assert.InRange(t, 80, 400));

				Genome_Control mutated = (Genome_Control)parent.Clone();
				handler.Mutate(mutated);
				// Per-position differences between the mutated times and the parent's, keeping
				// only the nonzero ones.
				int[] changes = mutated.TimeList.Zip(parent.TimeList, (m, p) => m - p).Where(d => d != 0).ToArray();
				Assert.InRange(changes.Length, 0, 1);
				// At most one time moves, by no more than 50, and the actions are left alone.
				Assert.All(changes, d => Assert.InRange(d, -50, 50));
				Assert.Equal(parent.ActionList, mutated.ActionList);
				mutations += changes.Length;
			}
			// More than 150 of the 200 mutations change a time.
			Assert.True(mutations > 150);
		}
	}
}

/*
 * Supplies the genetic operators for control genomes: random initial populations, in-place time
 * mutation, and a copy step that drops a tail of actions and appends fresh random ones. Select is
 * left to subclasses.
 */
using System.Collections.Generic;
using RandomMaker;

namespace AlgorithmEngine
{
	public class GenAlgHandler_ControlGame : IGenAlgHandler
	{
		//可调参数
		int minInitGenLength = 30; int maxInitGenLength = 200;
		int minInitTime = 80; int maxInitTime = 400;
		int maximumTimeChange = 50;
		public int maxActionDiscardNum = 20; public int minActionDiscardNum = 5;
		public int maxAppendActionNum = 25; public int minAppendActionNum = 5;
		
		public void InitPopulation(List<Genome> listPopulation, int popSize)
		{
			listPopulation.Clear();
			listPopulation.Capacity = popSize;
			
			for (int i=0;i<popSize;i++)
			{
				List<ControlState> listAction = new List<ControlState>();
				List<int> listTime = new List<int>();
				// Each genome gets a random length between 30 and 200 actions, each with a
				// duration between 80 and 400.
				int length = MakeRandom.RapidBetween(minInitGenLength,maxInitGenLength);
				listAction.Capacity = length; listTime.Capacity = length;
				for (int j=0;j<length;j++)
				{
					listAction.Add(RandomControlMaker.RandomControl());
					listTime.Add(MakeRandom.RapidBetween(minInitTime,maxInitTime));
				}
				Genome_Control gc = new Genome_Control(listAction,listTime,length);
				listPopulation.Add(gc);
			}
		}
		
		/// <summary>
		/// The time of one randomly chosen action changes by up to maximumTimeChange either way.
		/// </summary>
		public void Mutate(Genome genome)
		{
			List<int> timeList = ((Genome_Control)genome).TimeList;
			int index = MakeRandom.RapidBetween(0, timeList.Count-1);
			// The list is changed in place, so the genome passed in is altered.
			timeList[index] += MakeRandom.RapidBetween(-maximumTimeChange, maximumTimeChange);
		}
		
		public void Crossover(Genome mum, Genome dad, ref Genome baby1, ref Genome baby2)
		{
			// No genes are exchanged: each baby is a reworked copy of one parent.
			baby1 = Mutate_WhenCopy(mum);
			baby2 = Mutate_WhenCopy(dad);
		}

		private Genome_Control Mutate_WhenCopy(Genome oldGenome)
		{
			List<ControlState> newActionList = new List<ControlState>();
			List<int> newTimeList = new List<int>();
			newActionList.Capacity = oldGenome.length;
			newTimeList.Capacity = oldGenome.length;
			List<ControlState> oldActionList = ((Genome_Control)oldGenome).ActionList;
			List<int> oldTimeList = ((Genome_Control)oldGenome).TimeList;

			int discardNum = MakeRandom.RapidBetween(minActionDiscardNum,maxActionDiscardNum);
			// Copies only the first length-minus-discard actions, where length is the count the
			// last game reached; a genome shorter than the discard count copies none.
			for (int i=0; i<oldGenome.length-discardNum; i++)
			{
				newActionList.Add(oldActionList[i]);
				newTimeList.Add(oldTimeList[i]);
			}

			int appendNum = MakeRandom.RapidBetween(minAppendActionNum,maxAppendActionNum);
			// Appends the discarded count plus the extra count, so e.g. length 100, discard 10 and
			// append 15 keep 90 actions and add 25, giving 115.
			for (int i=0; i<discardNum+appendNum; i++)
			{
				newActionList.Add(RandomControlMaker.RandomControl());
				newTimeList.Add(MakeRandom.RapidBetween(minInitTime,maxInitTime));
			}

			return new Genome_Control(newActionList,newTimeList,newActionList.Count);
		}
		
		public virtual Genome Select(List<Genome> listPopulation)
		{
			return null;
		}	
	}
}

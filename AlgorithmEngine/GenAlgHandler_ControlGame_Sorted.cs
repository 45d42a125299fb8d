/*
 * Selects a parent at random from the last quarter of the list, e.g. indices 75 to 99 of 100.
 */
using System.Collections.Generic;
using RandomMaker;

namespace AlgorithmEngine
{
	public class GenAlgHandler_ControlGame_Sorted : GenAlgHandler_ControlGame
	{
		public override Genome Select(List<Genome> listPopulation)
		{
			int index = MakeRandom.RapidBetween(listPopulation.Count*3/4, listPopulation.Count-1);
			return listPopulation[index];
		}
	}
}

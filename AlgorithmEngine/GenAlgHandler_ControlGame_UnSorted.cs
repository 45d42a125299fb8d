/*
 * Selects a parent by tournament, so the population need not be sorted.
 */
using System.Collections.Generic;
using RandomMaker;

namespace AlgorithmEngine
{
	public class GenAlgHandler_ControlGame_UnSorted : GenAlgHandler_ControlGame
	{
		int competitorNum = 20;
		
		public override Genome Select(List<Genome> listPopulation)
		{
            float fitness = float.MinValue;
            int selectedIndex = 0;

            // Draws 20 random indices, repeats allowed, and keeps the one with the highest
            // fitness; on ties the earlier draw wins because the test is strict.
            for (int i = 0; i < competitorNum; i++)
            {
                int index = MakeRandom.RapidBetween(0, listPopulation.Count-1);
                float f = listPopulation[index].fitness;
                if (f > fitness)
                {
                    fitness = f;
                    selectedIndex = index;
                }
            }

			return listPopulation[selectedIndex];
		}
	}
}

/*
 * Scores a control genome by playing one full game with it and taking the craft's final Z position
 * as its fitness. The controller must receive the genome before StartNewGame and GameCycle run.
 */
using AlgorithmEngine;

namespace AISpaceship
{
	public class FitnessEvaluater_ForControlGame : IFitnessEvaluater
	{
		GameModel gameModel;
		LogicControler_GAControl logicControler_GAControl;

		public FitnessEvaluater_ForControlGame(GameModel gm,LogicControler_GAControl lcgac)
		{
			gameModel = gm;
			logicControler_GAControl = lcgac;
		}
		
		public void CalculateTheFitness(Genome genome)
		{
			logicControler_GAControl.Genome = genome;
			logicControler_GAControl.StartNewGame();
			logicControler_GAControl.GameCycle();
			// This is read only after GameCycle returns, so it is the craft's Z when the game
			// ended.
			genome.fitness = gameModel.Aerocraft.Postion.pZ;
		}
		
		public bool Achieve(Genome genome)
		{
			if (genome.fitness > GameModel.WorldLength/2f) 
			{
				return true;
			}
			return false;
		}
		
		public int Comparison(float fitness1, float fitness2)
		{
			if (fitness1>fitness2) 
			{
				return 1;
			}
			else if(fitness1<fitness2)
			{
				return -1;
			}
			else 
			{
				return 0;
			}
		}	
	}
}

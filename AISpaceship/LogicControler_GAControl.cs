/*
 * Runs a game steered by a genome. GameCycle builds a fresh ControlSequence from the genome's
 * lists, each step advances it by the elapsed time and applies its current action, and afterwards
 * the genome's length is set to the number of actions reached.
 */
using AlgorithmEngine;
using System.Collections.Generic;

namespace AISpaceship
{
	public class LogicControler_GAControl : LogicControler
	{
		public ControlSequence controlSequence;
		private Genome genome;
		public Genome Genome
		{
			get{return genome;} set{genome = value;}
		}
		public LogicControler_GAControl(GameModel gm) : base(gm)
		{
			// Colliding with a star and reaching the goal both end the game.
			OnCollidedStar += new DeNoParameter(EndCurrentGame);
			OnAchive += new DeNoParameter(EndCurrentGame);
		}
		
		#region the logic of every step
		protected override void UpdateCurrentControlState(float lapseTime)
		{
			// Elapsed time is truncated to an int first.
			controlSequence.TimeLapse((int)lapseTime);
			gameModel.SetCurrentControlState(controlSequence.GetCurrentControlState());
		}
		#endregion
		
		public override void GameCycle()
		{
			controlSequence = new ControlSequence();
			controlSequence.InitNewControlList(((Genome_Control)(genome)).ActionList,((Genome_Control)(genome)).TimeList);
			
			base.GameCycle();
			
			genome.length = controlSequence.SequenceLength;
		}

	}
	
	/// <summary>
	/// 管理控制序列
	/// </summary>
	public class ControlSequence
	{
		List<ControlState> currentActionList;
		List<int> currentTimeList;
		int currentActionSequence = 0; //当前ActionList中执行次序
		int currentActionPerformTime;
		int sequenceLength;
		public int SequenceLength
		{
			get { return sequenceLength; }
		}
		bool ifEnd = false;
		public void InitNewControlList(List<ControlState> newActionList, List<int> newTimeList)
		{
			currentActionList = newActionList;
			currentTimeList = newTimeList;
			currentActionPerformTime = 0;
			currentActionSequence = 0;
			sequenceLength = 1;
		}
		
		/// <summary>
		/// Carries leftover time forward while it exceeds the current action's duration; e.g.
		/// durations [100, 50] and a lapse of 120 make action 1 current with 20 elapsed and
		/// SequenceLength 2.
		/// </summary>
		public void TimeLapse(int lapseTimeEveryControlInterval)
		{
			if (!ifEnd) 
			{
				currentActionPerformTime += lapseTimeEveryControlInterval;
				while (currentActionPerformTime > currentTimeList[currentActionSequence])
				{
					currentActionPerformTime -= currentTimeList[currentActionSequence];
					// Running past the last action ends the sequence for good, so None is returned
					// afterward.
					if (currentActionSequence >= currentActionList.Count-1)
					{
						ifEnd = true;
						return;
					}
					currentActionSequence++;
					sequenceLength++;
				}
			}
		}
		
		public ControlState GetCurrentControlState()
		{
			if (!ifEnd) 
			{
				return currentActionList[currentActionSequence];
			}
			return ControlState.None;
		}
	}
}

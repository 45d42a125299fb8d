/*
 * Holds a control genome as parallel lists of actions and their durations.
 */
using System.Collections.Generic;

namespace AlgorithmEngine
{
	public class Genome_Control : Genome
	{
		public List<ControlState> ActionList;
		public List<int> TimeList;
		
		public Genome_Control(List<ControlState> a, List<int> t,int l)
		{
			// The lists are stored as given, not copied.
			ActionList = a; TimeList = t; length = l;
		}
		
		public override object Clone()
		{
			// Clone builds new lists so in-place mutation of the copy leaves this genome
			// unchanged.
			List<ControlState> a = new List<ControlState>();
			List<int> t = new List<int>();

			foreach (ControlState state in ActionList)
			{
				a.Add(state);
			}
			foreach (int time in TimeList)
			{
				t.Add(time);
			}

			return new Genome_Control(a,t,length);
		}
	}
}

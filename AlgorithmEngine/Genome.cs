/*
 * Holds a genome's fitness score and length, both zeroed when constructed, and lets subclasses
 * override Clone, which by default copies fields shallowly.
 */
using System;


namespace AlgorithmEngine
{
	/// <summary>
	/// 一个表示基因组的通用类
	/// </summary>
	public class Genome: ICloneable
	{
		//适应值
		public float fitness;//适应值很明显随问题而定,所以我就不在IGenAlgHandler中声明相关函数了，交由IFitnessEvaluater负责它的评估。
		
		//基因序列的长度,如果基因序列是变长的话
		public int length;

		public virtual object Clone ()
		{
			//这是浅层复制，如果你的基因组与你的基因的碰撞处理(crossover)需要深层复制，请在其子类中override这个clone函数.
			return MemberwiseClone ();
		}

		public Genome ()
		{
			fitness = 0.0f;
			length = 0;
		}
	}
}

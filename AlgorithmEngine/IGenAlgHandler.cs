using System;
using System.Collections.Generic;

namespace AlgorithmEngine
{
	/// <summary>
	/// 适应值评价接口
	/// 由于我的数据在运行遗传算法的过程中会被改变（或者很容易被改变）
	/// 所以把它捆绑在评价器中是有风险的
	/// 一个好的处理办法就是使Genome与它的适应值完全分开
	/// 虽然没这么做的话，就相当于是说Genome与适应值是相对独立的，
	/// 但是这样就不能存放基因组的适应值，所以，目前为止使Genome与其的适应值完全分开是种很好的处理办法
	/// 尽管两者分开后，遗传算法的效率会降低。
	/// </summary>
	public interface IFitnessEvaluater
	{
		//返回值int可在其范围内随意取，我给Comparison定义的规则如下
		//返回1代表：fitness1比fitness2优
		//返回-1代表：fitness2比fitness1优
		//返回0代表：fitness1与fitness2一样优
		int Comparison (float fitness1, float fitness2);

		//===========================================================================================
		/// <summary>
		/// 这是要对一个基因组进行适应值评估的函数
        /// 由于适应值有Lookup Cache的需要，所以在该函数内把算出来的值设置给对应的基因组是个很好的处理
        /// 
        /// 开启AbstractGenAlg.OnCalculateFitnessEnd是个功能而不失一般性的举动
        /// 适应值评价器接口类，每次调用CalculateTheFitness时，调用OnCalculateFitnessEnd事件一次。
        /// 这个举动根据不同适应值评价器不同功能需求而采取不同的措施。这个框架只需提供这个建议的机制。
		/// </summary>
		void CalculateTheFitness (Genome genome);

		//===========================================================================================
		/// <summary>
		/// 判断基因组是否已达到目标，达到则结束进化
		/// </summary>
		/// <param name="genome">Genome.</param>
		bool Achieve (Genome genome);
	}

	/// <summary>
	/// 基因组的处理器
	/// </summary>
	public interface IGenAlgHandler
	{
		//返回 List<Genome>类型 来解决实际问题
		//如果是用Cache的话，那么需要把一次遗传的解集和遗传的过程分开，所以应该初始化一个解集提供loop-up
		void InitPopulation (List<Genome> listPopulation, int popSize);

		//这个主要是做问题独立的变异(mutation),最常用的就是变异数字:).
		//有时可能需要把基因组分配到各个处理器上，然后piece by piece的建设。
		//所以我想这个函数只需要能通过传入的类类型来构建一个新的基因组。不是必需的
		void Mutate (Genome genome);

		//如果crossover的过程不会改变参数内个体的基因的话，那么就不需要改变。
		void Crossover (Genome mum, Genome dad,
		               ref Genome baby1, ref Genome baby2); 


		//从完成列表人口中选择最适合的个体成为基因池(mate pool)
		//怎么选择是非常有讲究的。
		Genome Select (List<Genome> listPopulation);

	}

}

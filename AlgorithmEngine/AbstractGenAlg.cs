using System;
using System.Collections.Generic;

namespace AlgorithmEngine
{
	public delegate void DeNoParameter ();

	/// <summary>
	/// 适应值计算Util, 配合 AbstractGenAlg类, 完成 Fitness Evaluation。
	/// 不能是long算法的
	/// 
	/// 这里的 算法 是 三层构架， 其中有三个重要的Handler: GAHandler IFitnessEvalutor, 
	/// 
	/// 后续开发者应该去开发的是 GenAlg 三层构架的其他具体实现。
	/// 
	/// 应该提供 OnGenerationEnd (delegate void function) 的介入方式。完成对算法的生成过程的观测
	///
	/// </summary>
	public class AbstractGenAlg
	{
		//================ Event ==============
		public event DeNoParameter OnCalculateFitnessEnd;
        public event DeNoParameter OnGenerationEnd;
		public event DeNoParameter OnAlgorithmEnd;

		protected void SpringCalculateFitnessEnd() 
		{
			if (OnCalculateFitnessEnd != null) {
				// Raised once per genome, after each CalculateTheFitness call.
				OnCalculateFitnessEnd ();
			}
		}

		protected void SpringGenerationEnd()
		{
			if (OnGenerationEnd != null) {
				OnGenerationEnd ();
			}
		}

		protected void SpringAlgorithmEnd()
		{
			if (OnAlgorithmEnd != null) {
				OnAlgorithmEnd ();
			}
		}

		//===========Handler===========================
		protected IGenAlgHandler GAHandler;
		protected IFitnessEvaluater FitnessEvaluater;



		//===========================================================================================
		//在过去的一代中
		//目前进化(evolution)到第几代
		protected int generation;
		//要使进化(evolution)在那个代(generation)结束
		public int MaxGeneration{ get { return maxGeneration; } set{ maxGeneration = value; } }
		private int maxGeneration;
		
		public int PopSize{get{return popSize;} set{popSize = value;}}
		private int popSize;
		
		//===========================================================================================
		//这部分大部分是关于Unsorted and Unelited population.
		//如果使用了排序那么下面的几个值都能由算法提供

		//这代染色体的统计情况
		protected List<Genome> listPopulation;//总人口
		protected float totalFitness;//总体适应值
		protected float averageFitness;//平均适应值
		protected float bestFitness;//最好的适应值
		protected float worstFitness;//最坏的适应值
		protected int fittestGenomeSequence;//最适染色体的位置
		protected int unfittestGenomeSequence;//最不适染色体的位置

		public Genome fittestGenome; //最适染色体
		public Genome unfittestGenome;//最不适染色体
		
		
		//============================================================

		//---------统计怎么算------------------
		protected internal virtual void CalculateStatistic ()
		{
		}

		//---------进化过程怎么来的 -----------
		protected virtual void Epoch ()
		{
		}

		//==========你说算法最重要的还是什么呢 ? 是执行啦===================
		//怎么执行的呢 ？ 继续
		public virtual void Run ()
		{
		}
	}

	/// <summary>
	/// 这是最常用的基因算法
	/// </summary>
	/// 
	public class GenAlg_UnSortedAndUnElited : AbstractGenAlg
	{
		// 构造的时候需要各种Handler  ================
		public GenAlg_UnSortedAndUnElited (IGenAlgHandler igah, IFitnessEvaluater ife)
		{
			GAHandler = igah;
			FitnessEvaluater = ife;
			listPopulation = new List<Genome> ();
		}

        /// <summary>
        /// 计算平时的数据
        /// 这个和调用 CalculateFitnessForPopulation() 时计算在Unsorted and Unelited的情况下差不多
        /// 在更复杂些的问题中，也许这个数据的计算需求要改变。
        /// </summary>
		protected internal override void CalculateStatistic ()
		{
			//===========Genome 统计信息======================================
			Genome g1, g2;
			// Indexing element 0 means the population must not be empty when statistics run.
			g2 = g1 = listPopulation [0];
			float f1, f2;
			f2 = f1 = listPopulation [0].fitness;
			float f = 0.0f;
			float fitness = 0.0f;
			float fv;//fv:fitness value

			foreach (Genome g in listPopulation) {
				//总体的适应值情况
				fv = g.fitness;
				fitness += fv;
				// g1 and g2 start at element 0, so if every fitness ties, element 0 is reported as
				// both fittest and unfittest.
				if (FitnessEvaluater.Comparison (fv, f2) == 1) {
					//如果fitness比f2好
					f2 = fv;
					g1 = g;
				} else if (FitnessEvaluater.Comparison (f1, fv) == 1) {
					//如果f1比fitness好
					f1 = fv;
					g2 = g;
				}
			}
			//平均适应值
			f = fitness / listPopulation.Count;

			fittestGenome = g1;
			unfittestGenome = g2;

			worstFitness = f1;
			bestFitness = f2;
			averageFitness = f;

			totalFitness = fitness;
		}

		protected override void Epoch ()
		{
			List<Genome> newPop = new List<Genome> ();
			// Setting Capacity only preallocates; the list still starts empty and is filled by
			// AddGenomeToNextGeneration.
			newPop.Capacity = PopSize;

			//这个函数除了简单的replacement方式，还可以用steady state方式
			AddGenomeToNextGeneration (newPop);

			//完成进化
			listPopulation = newPop;
		}

        /// <summary>
        /// 简单的replacement(selection and reproduction)方式
        /// </summary>
        /// <param name="newPopulation">New population.</param>
        protected virtual void AddGenomeToNextGeneration (List<Genome> newPopulation)
		{
			// Crossover and Mutate run before the size check, so once the list is full one extra
			// pair is still bred and thrown away.
			do {
				//do...while语句会提高生成下一代的效率，
				//虽然我的机器没有这个必要，但是在那些要求比较严格的机器上还是很有用的。

				//g1 and g2 将这个代的新基因序列储存起来
				//1.首先随机(或根据一定的规则)选出两个用于下一代的染色体
				Genome g1, g2;
				g1 = GAHandler.Select (this.listPopulation);
				g2 = GAHandler.Select (this.listPopulation);

				//2.分类(Speciation,具有很相似的基因组属于同一个类别)和
				//  重组基因(recombination)
                //这个函数由GAHandler来负责
				Genome baby1 = null, baby2 = null;

				GAHandler.Crossover (g1, g2, ref baby1, ref baby2);

				//3.那么回答第一个问题: 怎么添加新生成物的 ？
				GAHandler.Mutate (baby1);
				GAHandler.Mutate (baby2);

				//先天条件已经成熟，则跳出
				if (newPopulation.Count >= PopSize) {
					// With PopSize 0 or less the first pair is discarded and the new population
					// stays empty, which makes the statistics index past the end.
					break;
				}
				// With an odd PopSize the second child of the last pair is dropped, e.g. PopSize 5
				// keeps three pairs' worth minus one.
				newPopulation.Add (baby1);
				if (newPopulation.Count >= PopSize) {
					break;
				}
				newPopulation.Add (baby2);

			} while (true);
		}

        /// <summary>
		/// 此 算法 的入口( startup? main fuction position )
        /// 
        /// 在 这 最常用的基因算法  里面的执行方式：
        /// 
        /// 0.Initialize Generation0
        /// 
        /// -loop-> the population last until to meet some criteria :
        /// 
        ///  1.Statistic
        ///  2.Check Achieve
        ///  3.Generates the next generation
        ///  
        /// if achieve
        /// 
        /// Else, loop
        /// </summary>
		public override void Run ()
		{
            //Generation n(0)
			GAHandler.InitPopulation (listPopulation, PopSize);
            //calculates the fitness
			CalculateFitnessForPopulation ();
            //statistics
            // (Run in CalculateFitnessForPopulation)

            //Generation n(0)
            //1.Go to generation 0, generates generation n(1)
			generation = 0;
            // Generation 0 is evaluated before the loop, but Achieve is only checked after the
            // first Epoch, so a goal met by the initial population still costs one generation.
            while (generation < this.MaxGeneration) {
                Epoch ();
                CalculateFitnessForPopulation ();
                SpringGenerationEnd ();
				// In the sorted variants fittestGenome is the last element, so Comparison must
				// return 1 when the first argument is better, or the worst genome is tested here.
				if (FitnessEvaluater.Achieve (this.fittestGenome)) {
					break;
				}
				generation++;
            }
            //Generation n(generation)
            //2.if criterial achieve, goto generation generation
        
			SpringAlgorithmEnd ();
		}
        /// <summary>
        /// 指定适应值评价器来对一代种群评价。
        /// </summary>
		private void CalculateFitnessForPopulation ()
		{
            foreach (Genome g in listPopulation) 
			{
                //!!!!!!!!!!! 有必要提供这个对单个基因评估的过程
                //添加这个事件不仅不是问题，而且在不同领域之间，这样才方便
                //考虑诸如：并行评估
                FitnessEvaluater.CalculateTheFitness(g);

                // 建议的时间触发机制
                SpringCalculateFitnessEnd();
            }
            // Statistics run after every genome is evaluated, so fittestGenome reflects the fresh
            // fitness values.
            CalculateStatistic();
        }
	}

	/// <summary>
	/// 在Sorted人口的基础上我们可以获得一些统计的优化
	/// </summary>
	public class GenAlg_SortedAndUnElited:GenAlg_UnSortedAndUnElited
	{

		public GenAlg_SortedAndUnElited (IGenAlgHandler igah, IFitnessEvaluater ife):base(igah, ife)
		{
		}

		//delegate function
		private int Comparison (Genome g1, Genome g2)
		{
			return FitnessEvaluater.Comparison (g1.fitness, g2.fitness);
		}
        ///计算完毕之后，有更多的sort，数据，让它可以提供更多的数据。
		protected internal override void CalculateStatistic ()
		{
			//利用Lib提供的sort算法完全可以完成按照FEV排列的Genome序列.
			listPopulation.Sort (this.Comparison);

			// After an ascending Sort by Comparison the best genome is at the end and the worst at
			// index 0.
			fittestGenome = listPopulation [listPopulation.Count - 1];//最适染色体
			unfittestGenome = listPopulation [0];//最不适染色体
			//获得最不适值
			worstFitness = listPopulation [0].fitness;
			//获得最适值
			bestFitness = listPopulation [listPopulation.Count - 1].fitness;

			//获得平均值及总值
			float avgf = 0.0f, f = 0.0f;
			foreach (Genome g in listPopulation) {
				f += g.fitness;
			}
			// Dividing by Count gives NaN for an empty population, since float division by zero
			// does not throw.
			avgf = f / listPopulation.Count;

			averageFitness = avgf;
			totalFitness = f;
		}
	}

	/// <summary>
	/// 注意这种捆绑没有与Selection问题分开。
	/// </summary>相比其他数据有挤压现象 (squashing ratio)
	public class GenAlg_SortedAndElited:GenAlg_SortedAndUnElited
	{
		//优劣染色体
		//在Unsorted and Unelited的情况下可以获取这个数值
		private int eliteNum = 8;//八个是看上去比较理想的数值

		public GenAlg_SortedAndElited (IGenAlgHandler igah, IFitnessEvaluater ife):base(igah,ife)
		{
		}

		public int EliteNum{get{return eliteNum;} set{eliteNum = value;}}

		//重新定义了用来获取下一代人口的方法
		protected override void AddGenomeToNextGeneration (List<Genome> newPopulation)
		{
			//将那些很优秀的染色体复制下来.
			for (int i=0; i<eliteNum; i++) {
				// Elites are taken from the sorted list's end, so this relies on the previous
				// CalculateStatistic having sorted listPopulation.
				if (newPopulation.Count >= PopSize) {
					break;
				}
                //要是不clone 重复引用同一对象会导致big problem
				newPopulation.Add ((Genome)listPopulation [listPopulation.Count - 1 - i].Clone ());
			}
			//增加一般的染色体
			base.AddGenomeToNextGeneration (newPopulation);
            //实际测试和讨论中没有考虑存放有在完成度(ratio of completing)上大于其它染色体的情况，不过实际上即使可靠的
            //只要你的问题还存在这种染色体你都回存储下来(既然是bestMatch就有这个可能)
		}
	}
}

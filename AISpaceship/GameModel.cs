using System;
using System.Collections;
using Microsoft.DirectX.Direct3D;
using RandomMaker;

/// <summary>
///物体的基类(可以是任何有3D位置的类，比如光源等)
/// </summary>
namespace AISpaceship
{
	public class Object_3D
	{

		#region 成员看了关系
		protected Position_3D p=new Position_3D();
		public Position_3D Postion { get { return p; } }
		#endregion

		#region 普通成员方法
		/// <summary>设置飞行器坐标
		/// </summary>
		/// <param name="pX"></param>
		/// <param name="pY"></param>
		/// <param name="pZ"></param>
		public  void SetPosition(float pX,float pY,float pZ)
		{
			p.pX=pX;
			p.pY=pY;
			p.pZ=pZ;
		}
		#endregion 

	}//class Object_3D 

	/// <summary>飞行器类
	/// </summary>

	public class Aerocraft : Object_3D
	{
		#region 成员量及成员关系

		Velocity_3D v=new Velocity_3D();
		public Velocity_3D Velocity{get{return v;}}

		Acceleration_3D totalAccelerateration=new Acceleration_3D();
		public Acceleration_3D TotalAccelerateration{get{return totalAccelerateration;}}

		Acceleration_3D jetAcceleration=new Acceleration_3D();
		Acceleration_3D resistanceAcceleration=new Acceleration_3D();

		ControlState currentControlState=ControlState.None;
		public ControlState CurrentControlState
		{
			get{return currentControlState;}
			set{currentControlState=value;}
		}

		/// <summary>
		/// These are static, so changing them affects every Aerocraft at once.
		/// </summary>
		public static float radius=1.5F;
		public static float jetAccelerationMagnitude=600F;
		public static float resistanceCoefficient=0.2F;


		public float  JetAccelerationMagnitude
		{
			get{return jetAccelerationMagnitude;}
		}

		public float Radius
		{
			get{return radius;}
		}
		#endregion

		#region 普通成员方法
		public void SetJetAcceleration(float aX,float aY,float aZ)
		{
			jetAcceleration.aX=aX;
			jetAcceleration.aY=aY;
			jetAcceleration.aZ=aZ;
		}

		/// <summary>计算当前的合加速度
		/// </summary>
		private void CalculateTotalAcceleration()
		{
			
			// Gravity is a fixed 300 downward, half of the 600 jet magnitude. Holding up still
			// leaves 300 of net lift before drag.
			Acceleration_3D gravityAcceleration=new Acceleration_3D(0,-300,0);
			// Drag is recomputed from the current velocity on each update, so the acceleration
			// must be calculated before position and velocity are advanced.
			PhysicEngine.UpdateResistanceAcceleration(ref resistanceAcceleration,v,resistanceCoefficient);
			totalAccelerateration=jetAcceleration+resistanceAcceleration+gravityAcceleration;
		}//CalculateTotalAcceleration()
		/// <summary>用时间间隔Time来更新当前物理量
		/// </summary>
		/// <param name="time"></param>
		public void Update(float time)
		{
			CalculateTotalAcceleration();
			PhysicEngine.UpdatePostionAndVelocity(ref p,ref v,totalAccelerateration,time);
		}//Update(float time)
		#endregion

	}//Aerocraft:Object_3D

	
	/// <summary>太空类
	/// </summary>
	public class Star:Object_3D ,IComparable
	{
		#region IComparable 成员

		/// <summary>
		/// Stars order by Z position only, so two stars with equal Z compare as 0.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if(obj is Star)
			{
				Star star=(Star) obj;
				//根据z位置来排序
				return  p.pZ.CompareTo(star.p.pZ); 
			}
			throw new ArgumentException("object is not a Star");
		}
		#endregion

		#region 成员及成员关系
		float radius=2;
		/// <summary>
		/// The default colour is replaced by AddStar for every generated star.
		/// </summary>
		Microsoft.DirectX.Direct3D.ColorValue starColorValue=new ColorValue(66,106,227);
		#endregion

		#region 构造函数
		public Star(float x,float y,float z,float r)
		{
			//初始化位置
			Init( x, y, z, r); 
		}//public Star(float x,float y,float z,float r)
		#endregion

		#region 普通成员方法
		/// <summary>
		/// Init can reposition an existing star. Moving a star in totalStarList along Z breaks the
		/// sorted order that BinSearch relies on.
		/// </summary>
		public void Init(float x,float y,float z,float r)
		{

			p.pX=x;
			p.pY=y;
			p.pZ=z;
			radius=r;
		}//public  void Init(float x,float y,float z,float r)


		#endregion

		#region 属性
		public float Radius{get{return radius;}}
		public Microsoft.DirectX.Direct3D.ColorValue StarColorValue
		{
			get
			{
				return starColorValue;
			}
			set
			{
				starColorValue=value;
			}
		}
		#endregion

	}//class Star:Object_3D 

	/// <summary>定义用于联系的所有类及方法
	/// </summary>
	public class GameModel:ICloneable
	{
		#region 成员量及关系
		static float worldLength=1600;//世界的长度
		static float worldWidth=800;//世界的宽度
		static float worldHight=800;//世界的高度
		public  static  float randomStarMinimumRadius=40;
		public  static  float randomStarMaximumRadius=100;

		//随机参数
		public static int  randomStarNum=50;

		/// <summary>
		/// Stars must keep at least 3 units of clearance from each other beyond their radii, or
		/// AddStar rejects the new star.
		/// </summary>
		public static float minimumStarToStarSpacing=3;
		/// <summary>
		/// A negative spacing shrinks the hit distance below the sum of the radii. Spheres that
		/// only touch, or overlap by less than 1 unit, do not count as a hit.
		/// </summary>
		public static float minmumAerocraftToStarSpacing=-1;//-1表示相切就认为发生碰撞

		float timeIsGone;




		ArrayList totalStarList=new ArrayList();//保存全体数据的链表
		Aerocraft aerocraft=new Aerocraft();//飞行器

		

		ArrayList showStarList=new ArrayList();//保存在层之内的数据

		float preViewPlane=3000.0F;
		float backViewPlane=600.0F;


		public  int preStarSequence;//小于这个记录，再也不需要碰撞检查了
		public  int backStarSequence;//大于这个怎录，不需要碰撞检查了

		public  int preShowStarSequence;
		public int backShowStarSequence;

		#endregion 

		#region 算法和对外接口
		public int StarNum{get{return  totalStarList.Count;}}
		public ArrayList TotalStarList{get{return totalStarList;}}

		/// <summary>
		/// 获取时间值
		/// </summary>
		/// <returns></returns>
		public float GetCurrentTime()
		{
			return timeIsGone;
		}
		/// <summary>
		/// 恢复时间值，回合下一次计时
		/// </summary>
		public void ReSetTime()
		{
			timeIsGone=0;
		}

		/// <summary>
		/// 时间过，每帧调用一次
		/// </summary>
		/// <param name="time"></param>
		public void TimeLapse(float time)
		{
			// This accumulates frame times until ReSetTime is called. No locking is done here.
			timeIsGone+=time;
		}

		/// <summary>空间长度
		/// </summary>
		public static float WorldLength
		{
			get{return worldLength;}
			set{worldLength=value;}
		}

		/// <summary>空间宽度
		/// </summary>
		public static float WorldWidth
		{
			get{return worldWidth;}
			set{worldWidth=value;}
		}

		/// <summary>空间高度
		/// </summary>
		public static float WorldHight
		{
			get{return worldHight;}
			set{worldHight=value;}
		}
	

		public void SetCurrentControlState(ControlState cs)
		{
			aerocraft.CurrentControlState=cs;
		}//public void SetCurrentControlState(ControlState cs)


		#region IClonable Members

		public object Clone()
		{
			GameModel gm=new GameModel();
			// The clone shares the same Aerocraft and show list objects, so changes through either
			// model appear in both. The star list and sequence indices are not carried over.
			gm.aerocraft=this.aerocraft;
			// This assigns the state onto the shared craft itself.
			gm.aerocraft.CurrentControlState=aerocraft.CurrentControlState;
			gm.showStarList=this.showStarList;
			gm.timeIsGone=timeIsGone;

			return gm;
		}
		#endregion


		/// <summary>//建立一个小飞机
		/// </summary>
		public void  InitAerocraft()
		{
			// Replacing the craft resets its velocity, acceleration and control state to defaults,
			// and its position to a new Position_3D.
			lock (this)
			{aerocraft=new Aerocraft ();}
		}

		/// <summary>//设置飞行器位置
		/// </summary>
		/// <param name="pX"></param>
		/// <param name="pY"></param>
		/// <param name="pZ"></param>
		public void SetAerocraftPosition(float pX,float pY,float pZ)
		{
			lock (this)
			{aerocraft.SetPosition(pX,pY,pZ);}
		}

		/// <summary>//设置飞行器受到的动力学加速度
		/// </summary>
		/// <param name="aX"></param>
		/// <param name="aY"></param>
		/// <param name="aZ"></param>
		public void SetAerocraftAcceleration(float aX,float aY,float aZ)
		{
			lock (this)
			{aerocraft.SetJetAcceleration(aX,aY,aZ);}
			
		}
		/// <summary>//根据时间Time更新物理量数据
		/// </summary>
		/// <param name="time"></param>
		public void UpdateAerocraft(float time)
		{
			lock (this)
			{aerocraft.Update(time);}

		}


		/// <summary>设置显示列表中指定星星的位置和半径
		/// </summary>
		/// <param name="sequence"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		/// <param name="r"></param>
		public void SetStar(int sequence,float x,float y,float z,float r)
		{
			((Star)this.showStarList [sequence]).Init (x,y,z,r);
		}//SetStar

		private bool CollisionTest(
							float x1,float y1,float z1,float r1,
							float x2,float y2,float z2,float r2,float minimumSpacing) 
		{
			float xSpacing=x1-x2;//X坐标之间的间距
			float ySpacing=y1-y2;
			float zSpacing=z1-z2;
			float totalSquare=xSpacing*xSpacing+ySpacing*ySpacing+
					zSpacing*zSpacing;//总距离的平方
			// The radii and the spacing add into a single centre-to-centre threshold.
			float totalMinimumSpacing=minimumSpacing+r1+r2;
			
			// Squared distances are compared so no square root is needed. With radii 1.5 and 2 and
			// spacing -1, the threshold is 2.5, so the test is true when the squared distance is
			// below 6.25.
			if(totalSquare<totalMinimumSpacing*totalMinimumSpacing)
			{
				return true;
			}
			else
			{
				return false;
			}
			
			

		}//private bool CollisionTest(float x1,.....
		private bool StarToStarCollisionTest(Star star1,Star star2,float minimumSpacing) 
		{
			return CollisionTest(star1.Postion.pX,star1.Postion.pY,star1.Postion.pZ,star1.Radius,
				star2.Postion.pX,star2.Postion.pY,star2.Postion.pZ,star2.Radius,minimumSpacing);
		}//StarToStarCollisionTest(Star star1,Star star2, minimumSpacing) 

		private bool AerocraftToStarCollisionTest(Aerocraft aerocraft,Star star,float minimumSpacing) 
		{
			return CollisionTest(aerocraft.Postion.pX,aerocraft.Postion.pY,aerocraft.Postion.pZ,aerocraft.Radius,
				star.Postion.pX,star.Postion.pY,star.Postion.pZ,star.Radius,minimumSpacing);
		}//AerocraftToStarCollisionTest(Aerocraft aerocraft,Star star, minimumSpacing) 

		/// <summary>飞行器和所有太空物体之间的碰撞检查
		/// </summary>
		/// <returns></returns>
		public Star AerocraftToAllStarCollisionTest()
		{
		    //注意：测试的时候，那些不需要测试的星星可以完全不算了
			for(int i=backStarSequence;i<=preStarSequence;i++)
			{
                // The loop runs from backStarSequence to preStarSequence inclusive, so
                // UpdateTestCollisionStarSequence must run after the craft moves. Otherwise stale
                // indices skip stars it now overlaps.
                if(this.AerocraftToStarCollisionTest (this.Aerocraft ,(Star) totalStarList[i],minmumAerocraftToStarSpacing  ) )
				{
					return (Star)totalStarList[i];
				}
			}
			return null;
		}//public Star AerocraftToAllStarCollisionTest()

		/// <summary>飞行器和世界边界之间的碰撞检查
		/// </summary>
		/// <returns></returns>
		public bool AerocraftToPlaneCollisionTest()
		{
			float halfWidth=worldWidth/2;
			float halfHight=worldHight/2;
			// Only X and Y are bounded here. Leaving the world along Z is handled by IfFinish
			// instead.
			if(aerocraft.Postion.pX >halfWidth || aerocraft.Postion.pX< -halfWidth ||
				aerocraft.Postion.pY >halfHight ||aerocraft.Postion.pY < -halfHight)
			{
				return true;
			}


			return false;
		}//public bool AerocraftToPlaneCollisionTest() 


		public bool IfFinish()
		{
			// Finishing means passing the far end at +worldLength/2, which is 800 by default.
			if(aerocraft.Postion.pZ > worldLength/2)
			{
				return true;
			}
			return false;
		}//public bool IfFinish()
		
		
		/// <summary>总碰撞检查，所有动态物体和静态物体之间
		/// </summary>
		/// <returns></returns>
		public bool AerocraftCollisionTest()
		{
			if(AerocraftToAllStarCollisionTest()!=null || AerocraftToPlaneCollisionTest())
			{
				return true;
			}
			return false;
		}//public bool AerocraftCollisionTest() 


		/// <summary>往空间中加入星星
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		private bool AddStar(float x,float y,float z,float r,Microsoft.DirectX.Direct3D.ColorValue cv)
		{
			Star star=new Star(x,y,z,r);
			star.StarColorValue=cv;
			foreach(Star s in totalStarList)
			{
				if(this.StarToStarCollisionTest(star, s,minimumStarToStarSpacing))
				{
					return false;
				}
			}
			totalStarList.Add(star);
			return true;
		}//private bool AddStar(float x,float y,float z,float r,ColorValue cv) 



		/// <summary>产生Random星星
		/// </summary>
		public void ProduceRandomStar()
		{
			
				lock (this)
				{
					// Clearing first means a regenerated field never mixes with the old one. The
					// sequence indices must be refreshed afterwards.
					this.totalStarList.Clear();
				
					int tryTime;
					tryTime=randomStarNum* 50;

					// The attempt cap is randomStarNum*50 (2500 by default). It stops the loop
					// when crowding makes placement fail too often, so fewer than randomStarNum
					// stars may result.
					for(int i=0;this.totalStarList.Count<randomStarNum && i<tryTime;i++)
				
					{
						float x=RandomMaker.MakeRandom.Between(-worldWidth/2,worldWidth/2);
						float y=RandomMaker.MakeRandom.Between(-worldHight/2,worldHight/2);
						float z=RandomMaker.MakeRandom.Between(-worldLength/2,worldLength/2);
						float r=RandomMaker.MakeRandom.Between(randomStarMinimumRadius,randomStarMaximumRadius);

						int r2=(int)RandomMaker.MakeRandom.Between(0,150);
						int g2=(int)RandomMaker.MakeRandom.Between(0,150);
						int b2=(int)RandomMaker.MakeRandom.Between(50,250);
						AddStar(x,y,z,r,new ColorValue(r2,g2,b2) );
					}
					// Sorting by Z is required by BinSearch and by the index windows built on it.
					// Star.CompareTo supplies the ordering.
					totalStarList.Sort();//按Z方向排序	
				}


			}//public void ProduceRandomStar()

		
		#region 二分查找

		/// <summary>
		/// Recursive binary search over totalStarList, which must already be sorted by Z ascending
		/// (ProduceRandomStar sorts it). It returns an index, not a match: once the window narrows
		/// to two neighbours it returns the lower bound, or the upper one when value is not below
		/// its Z, which only the last star can be. For example, with Z values 0,10,20,30 and value
		/// 25 over 0..3, mid is 1, then 2, and it returns 2; value 35 returns 3.
		/// </summary>
		private int BinSearch(float value,int pre,int back)
		{
			//不小于pre<back
			//如果临近，则直接牵制，防止死循环
			if(pre>=back-1)
			{
				// Stopping when pre and back are adjacent keeps mid from equalling pre, which
				// would recurse forever.
				return value>=((Star)(totalStarList[back])).Postion.pZ ? back : pre;
			}

			int mid=(pre+back)/2;
			float midValue=((Star)(totalStarList[mid])).Postion.pZ;

			if(value<midValue)//还需要向下查找
				return BinSearch(value,pre,mid);
			else
				if(value>midValue)//还需要向上查找
					return BinSearch(value,mid,back);
				else//找到
					return mid;	

		}//private int BinSearch(float value,int pre,int back)

		#endregion 

		#region 炫染方面的显示太空物体和飞行器的方法
		public Aerocraft Aerocraft { get { return aerocraft; } }

		public ArrayList ShowStarList { get { return showStarList; } }
		

		/// <summary>扫描并更新碰撞检查的星星序列
		/// </summary>
		public void UpdateTestCollisionStarSequence()
		{

			//扫描添加新出现的星星的序列号
			preStarSequence=BinSearch(aerocraft.Postion.pZ + randomStarMaximumRadius,0,totalStarList.Count -1 );

			//删除已经过去的星星出现的序列号
			backStarSequence=BinSearch(aerocraft.Postion.pZ - randomStarMaximumRadius,0,totalStarList.Count -1 );


		}//public void UpdateTestCollisionStarSequence()

		/// <summary>扫描并更新显示的星星序列
		/// </summary>
		public void UpdateShowStarList()
		{
			lock (this)
			{

					//扫描添加新出现的星星的序列号
					preShowStarSequence=BinSearch(aerocraft.Postion.pZ + preViewPlane,0,totalStarList.Count -1 );

					//删除已经过去的星星出现的序列号
				
					backShowStarSequence=BinSearch(this.aerocraft.Postion.pZ - backViewPlane,0,totalStarList.Count -1 );

					showStarList.Clear();

				// Both bounds are inclusive, as in collision testing, so the star at
				// preShowStarSequence, within the view plane, is shown.
				for(int i=backShowStarSequence;i<=preShowStarSequence;i++)
				{
					showStarList.Add(totalStarList[i]);
				}
			}

		}//public void UpdateShowStarList()
		#endregion

		#region 处理飞行器运动方面的方法
		/// <summary>根据控制状态更新飞行器坐标
		/// </summary>
		/// <param name="time"></param>
		public void UpdateAerocraftByControl(float time)
		{
			float jetA=aerocraft.JetAccelerationMagnitude;
			
			// Only one direction of thrust applies at a time. A state not listed here keeps the
			// previous jet acceleration.
			if(aerocraft.CurrentControlState==ControlState.Leftward)
			{
				SetAerocraftAcceleration(-jetA,0,0);
			}
			else
			{
				if(aerocraft.CurrentControlState==ControlState.Rightward)
				{
					SetAerocraftAcceleration(jetA,0,0);
				}
				else
				{
					if(aerocraft.CurrentControlState==ControlState.Upward)
					{
						SetAerocraftAcceleration(0,jetA,0);
					}
					else
					{
						if(aerocraft.CurrentControlState==ControlState.Downward)
						{
							SetAerocraftAcceleration(0,-jetA,0);
						}
						else
						{
							if(aerocraft.CurrentControlState==ControlState.Forward)
							{
								SetAerocraftAcceleration(0,0,jetA);
							}
							else
							{
								if(aerocraft.CurrentControlState==ControlState.Backward)
								{
									SetAerocraftAcceleration(0,0,-jetA);
								}
								else
								{
									if(aerocraft.CurrentControlState==ControlState.None)
									{
										SetAerocraftAcceleration(0,0,0);
									}
								}
							}
						}
					}
				}
				
			}//if..else

			// Thrust is set before integrating, so this frame's control takes effect in this step.
			UpdateAerocraft(time);
		}//public void UpdateAerocraftByControl(float time)


		#endregion




		#endregion 
	}//class GameModel
}//namespace 

public enum ControlState{Leftward,Rightward,Upward,Downward,Forward,Backward,None};

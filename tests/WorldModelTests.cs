/*
 * Checks GameModel's physics and world: how the craft moves under each control state, collisions
 * with stars and with the world's sides, the finish past the far end, the sorted star field with
 * its collision and display windows, and the ranges of RandomMaker. Each test resets the globals
 * through GlobeParameter.Init, and ModelWithCraftAtRest gives a model holding a new craft.
 */
using System;
using System.Collections;
using AISpaceship;
using RandomMaker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AISpaceship.Tests
{
	public class WorldModelTests
	{
		public WorldModelTests()
		{
			GlobeParameter.Init();
		}

		private static GameModel ModelWithCraftAtRest()
		{
			GameModel gm = new GameModel();
			gm.InitAerocraft();
			return gm;
		}

		[Fact]
		public void ForwardFor30FramesMovesTheCraftWhereTheFormulaPutsIt()
		{
			GameModel gm = ModelWithCraftAtRest();
			gm.SetCurrentControlState(ControlState.Forward);
			// The reference model uses 0.033 s frames, drag 0.05 times velocity, a jet of 800 and
			// gravity of -300.
			double t = 0.033, k = 0.05, jet = 800, pY = 0, pZ = 0, vY = 0, vZ = 0;
			for (int i = 0; i < 30; i++)
			{
				gm.UpdateAerocraftByControl(0.033f);
				// Acceleration is constant within a frame: position moves by v*t + a*t*t/2, then
				// velocity by a*t.
				double aY = -300 - k * vY, aZ = jet - k * vZ;
				pY += vY * t + aY * t * t / 2; vY += aY * t;
				pZ += vZ * t + aZ * t * t / 2; vZ += aZ * t;
			}
			Assert.Equal(pZ, gm.Aerocraft.Postion.pZ, 1);
			Assert.Equal(pY, gm.Aerocraft.Postion.pY, 1);
			Assert.Equal(0f, gm.Aerocraft.Postion.pX);
			// In 30 frames, T = 0.99 s; 0.5*a*T*T gives 392.04 at a = 800 and about 367.5 at a =
			// 750, since drag lowers the net push.
			Assert.InRange(gm.Aerocraft.Postion.pZ, 0.5f * 750 * 0.99f * 0.99f, 0.5f * 800 * 0.99f * 0.99f);
		}

		[Theory]
		[InlineData(ControlState.Leftward, -1, 0, 0)]
		[InlineData(ControlState.Rightward, 1, 0, 0)]
		[InlineData(ControlState.Upward, 0, 1, 0)]
		[InlineData(ControlState.Downward, 0, -1, 0)]
		[InlineData(ControlState.Forward, 0, 0, 1)]
		[InlineData(ControlState.Backward, 0, 0, -1)]
		public void EachControlStatePushesTheWayItNames(ControlState cs, int x, int y, int z)
		{
			// Comparing with an idle craft cancels gravity and drag, leaving only the sign the
			// push adds.
			GameModel pushed = ModelWithCraftAtRest(), idle = ModelWithCraftAtRest();
			pushed.SetCurrentControlState(cs);
			pushed.UpdateAerocraftByControl(0.1f);
			idle.UpdateAerocraftByControl(0.1f);
			Assert.Equal(x, Math.Sign(pushed.Aerocraft.Velocity.vX - idle.Aerocraft.Velocity.vX));
			Assert.Equal(y, Math.Sign(pushed.Aerocraft.Velocity.vY - idle.Aerocraft.Velocity.vY));
			Assert.Equal(z, Math.Sign(pushed.Aerocraft.Velocity.vZ - idle.Aerocraft.Velocity.vZ));
		}

		[Fact]
		public void NoneLeavesOnlyGravityAndDrag()
		{
			GameModel gm = ModelWithCraftAtRest();
			gm.SetCurrentControlState(ControlState.Rightward);
			gm.UpdateAerocraftByControl(1f);
			float vX = gm.Aerocraft.Velocity.vX;
			gm.SetCurrentControlState(ControlState.None);
			gm.UpdateAerocraftByControl(1f);
			// One second of drag at 0.05 scales vX by 0.95.
			Assert.Equal(vX * (1 - 0.05f), gm.Aerocraft.Velocity.vX, 3);
			Assert.Equal(0f, gm.Aerocraft.Velocity.vZ);
			// Two seconds of gravity at 300 give -600; a 10% margin for drag makes the bound -540.
			Assert.True(gm.Aerocraft.Velocity.vY < -300 * 2 * 0.9f);
		}

		[Fact]
		public void ACraftCollidesWithAStarInReachAndASideOfTheWorldAndFinishesPastTheFarEnd()
		{
			GameModel gm = new GameModel();
			gm.ProduceRandomStar();
			Star star = (Star)gm.TotalStarList[gm.StarNum / 2];
			gm.InitAerocraft();
			gm.SetAerocraftPosition(star.Postion.pX, star.Postion.pY, star.Postion.pZ);
			// Must run after each move so the collision test looks at the stars near the craft.
			gm.UpdateTestCollisionStarSequence();
			Assert.Same(star, gm.AerocraftToAllStarCollisionTest());
			Assert.True(gm.AerocraftCollisionTest());

			// Reach is the star's radius plus the craft's radius plus the minimum spacing; 0.5
			// past it clears this star.
			float reach = star.Radius + Aerocraft.radius + GameModel.minmumAerocraftToStarSpacing;
			// Steps toward the centre line so the craft stays inside the world.
			float side = star.Postion.pX > 0 ? -1 : 1;
			gm.SetAerocraftPosition(star.Postion.pX + side * (reach + 0.5f), star.Postion.pY, star.Postion.pZ);
			gm.UpdateTestCollisionStarSequence();
			Assert.NotSame(star, gm.AerocraftToAllStarCollisionTest());

			// The last star has the greatest pZ and must still fall in both windows.
			Star last = (Star)gm.TotalStarList[gm.StarNum - 1];
			gm.SetAerocraftPosition(last.Postion.pX, last.Postion.pY, last.Postion.pZ);
			gm.UpdateTestCollisionStarSequence();
			Assert.Same(last, gm.AerocraftToAllStarCollisionTest());
			gm.UpdateShowStarList();
			Assert.True(gm.ShowStarList.Contains(last));

			gm.SetAerocraftPosition(0, -GameModel.WorldHight / 2 - 1, 0);
			Assert.True(gm.AerocraftToPlaneCollisionTest());
			gm.SetAerocraftPosition(GameModel.WorldWidth / 2 + 1, 0, 0);
			Assert.True(gm.AerocraftToPlaneCollisionTest());
			gm.SetAerocraftPosition(0, 0, GameModel.WorldLength / 2 - 1);
			Assert.False(gm.AerocraftToPlaneCollisionTest());
			Assert.False(gm.IfFinish());
			gm.SetAerocraftPosition(0, 0, GameModel.WorldLength / 2 + 1);
			Assert.True(gm.IfFinish());
		}

		[Fact]
		public void TheStarFieldIsSortedWithoutOverlapsAndTheWindowsFollowTheCraft()
		{
			GameModel gm = new GameModel();
			gm.ProduceRandomStar();
			ArrayList stars = gm.TotalStarList;
			Assert.Equal(GameModel.randomStarNum, gm.StarNum);
			for (int i = 1; i < stars.Count; i++)
			{
				Star a = (Star)stars[i - 1], b = (Star)stars[i];
				// Ascending pZ order is what lets the windows be index ranges.
				Assert.True(a.Postion.pZ <= b.Postion.pZ);
				Assert.InRange(b.Radius, GameModel.randomStarMinimumRadius, GameModel.randomStarMaximumRadius);
			}

			gm.InitAerocraft();
			gm.SetAerocraftPosition(0, 0, 0);
			gm.UpdateTestCollisionStarSequence();
			gm.UpdateShowStarList();
			Assert.True(gm.backStarSequence <= gm.preStarSequence);
			// The collision window starts at a star at least one maximum radius behind the craft
			// and stops before a star more than that far ahead.
			Assert.True(((Star)stars[gm.backStarSequence]).Postion.pZ <= -GameModel.randomStarMaximumRadius);
			Assert.True(((Star)stars[gm.preStarSequence + 1]).Postion.pZ > GameModel.randomStarMaximumRadius);
			// The shown list is the contiguous range between the two show indices, in the same
			// order.
			Assert.Equal(gm.preShowStarSequence - gm.backShowStarSequence + 1, gm.ShowStarList.Count);
			for (int i = 0; i < gm.ShowStarList.Count; i++)
				Assert.Same(stars[gm.backShowStarSequence + i], gm.ShowStarList[i]);
			// With the craft at 0, the show window reaches back to pZ of -600 or less.
			Assert.True(((Star)gm.ShowStarList[0]).Postion.pZ <= -600);
		}

		[Fact]
		public void RandomNumbersStayInTheirRanges()
		{
			bool[] seen = new bool[7];
			for (int i = 0; i < 2000; i++)
			{
				// Both ends are inclusive: all seven values from 0 to 6 appear.
				seen[MakeRandom.RapidBetween(0, 6)] = true;
				Assert.InRange(MakeRandom.Between(-2.5f, 4f), -2.5f, 4f);
				// The full int range has to run without an exception.
				MakeRandom.RapidBetween(int.MinValue, int.MaxValue);
			}
			Assert.DoesNotContain(false, seen);
			// A range of one value returns that value, even at the int limits.
			Assert.Equal(int.MaxValue, MakeRandom.RapidBetween(int.MaxValue, int.MaxValue));
			Assert.Equal(int.MinValue, MakeRandom.RapidBetween(int.MinValue, int.MinValue));
		}
	}
}

namespace AISpaceship
{
	public class Position_3D
	{
		public float pX, pY, pZ;
	}

	public class Velocity_3D
	{
		public float vX, vY, vZ;
	}

	public class Acceleration_3D
	{
		public float aX, aY, aZ;

		public Acceleration_3D()
		{
		}

		public Acceleration_3D(float aX, float aY, float aZ)
		{
			this.aX = aX; this.aY = aY; this.aZ = aZ;
		}

		public static Acceleration_3D operator +(Acceleration_3D a1, Acceleration_3D a2)
		{
			return new Acceleration_3D(a1.aX + a2.aX, a1.aY + a2.aY, a1.aZ + a2.aZ);
		}
	}

	/// <summary>
	/// Motion under a constant acceleration over one step; times are in seconds.
	/// </summary>
	public class PhysicEngine
	{
		/// <summary>Linear drag: a = -k * v on each axis.</summary>
		public static void UpdateResistanceAcceleration(ref Acceleration_3D a, Velocity_3D v, float k)
		{
			a.aX = -k * v.vX;
			a.aY = -k * v.vY;
			a.aZ = -k * v.vZ;
		}

		/// <summary>p += v*t + a*t*t/2, then v += a*t.</summary>
		public static void UpdatePostionAndVelocity(ref Position_3D p, ref Velocity_3D v, Acceleration_3D a, float t)
		{
			p.pX += v.vX * t + a.aX * t * t / 2;
			p.pY += v.vY * t + a.aY * t * t / 2;
			p.pZ += v.vZ * t + a.aZ * t * t / 2;
			v.vX += a.aX * t;
			v.vY += a.aY * t;
			v.vZ += a.aZ * t;
		}
	}
}

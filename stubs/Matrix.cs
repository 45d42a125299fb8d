// Stand-in for Managed DirectX (Microsoft.DirectX), which cannot run here: the vector and the
// 4x4 row-vector matrix that the program's cameras compute, with only the members it calls.
using System;

namespace Microsoft.DirectX
{
	public struct Vector3
	{
		public float X, Y, Z;

		public Vector3(float x, float y, float z)
		{
			X = x; Y = y; Z = z;
		}

		/// <summary>
		/// Internal here, so only this assembly can call it; Managed DirectX makes Cross, Dot and
		/// Normalize public.
		/// </summary>
		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		internal static Vector3 Normalize(Vector3 v)
		{
			float length = (float)Math.Sqrt(Dot(v, v));
			return new Vector3(v.X / length, v.Y / length, v.Z / length);
		}
	}

	public struct Matrix
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		/// <summary>
		/// Private here, while Managed DirectX exposes a public static Matrix.Identity property.
		/// </summary>
		private static Matrix Identity()
		{
			Matrix m = new Matrix();
			m.M11 = m.M22 = m.M33 = m.M44 = 1;
			return m;
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			float[,] x = a.ToArray(), y = b.ToArray(), r = new float[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i, j] += x[i, k] * y[k, j];
			return FromArray(r);
		}

		public static Matrix Translation(float x, float y, float z)
		{
			Matrix m = Identity();
			m.M41 = x; m.M42 = y; m.M43 = z;
			return m;
		}

		public static Matrix Translation(Vector3 v)
		{
			return Translation(v.X, v.Y, v.Z);
		}

		public static Matrix RotationAxis(Vector3 axis, float angle)
		{
			Vector3 n = Vector3.Normalize(axis);
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
			Matrix m = Identity();
			m.M11 = t * n.X * n.X + c; m.M12 = t * n.X * n.Y + s * n.Z; m.M13 = t * n.X * n.Z - s * n.Y;
			m.M21 = t * n.X * n.Y - s * n.Z; m.M22 = t * n.Y * n.Y + c; m.M23 = t * n.Y * n.Z + s * n.X;
			m.M31 = t * n.X * n.Z + s * n.Y; m.M32 = t * n.Y * n.Z - s * n.X; m.M33 = t * n.Z * n.Z + c;
			return m;
		}

		/// <summary>Roll about Z, then pitch about X, then yaw about Y.</summary>
		public static Matrix RotationYawPitchRoll(float yaw, float pitch, float roll)
		{
			return RotationAxis(new Vector3(0, 0, 1), roll) * RotationAxis(new Vector3(1, 0, 0), pitch)
				* RotationAxis(new Vector3(0, 1, 0), yaw);
		}

		public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
		{
			float yScale = 1 / (float)Math.Tan(fieldOfViewY / 2);
			Matrix m = new Matrix();
			m.M11 = yScale / aspectRatio;
			m.M22 = yScale;
			m.M33 = zfarPlane / (zfarPlane - znearPlane);
			m.M34 = 1;
			m.M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane);
			return m;
		}

		public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
		{
			Vector3 z = Vector3.Normalize(new Vector3(cameraTarget.X - cameraPosition.X,
				cameraTarget.Y - cameraPosition.Y, cameraTarget.Z - cameraPosition.Z));
			Vector3 x = Vector3.Normalize(Vector3.Cross(cameraUpVector, z));
			Vector3 y = Vector3.Cross(z, x);
			Matrix m = Identity();
			m.M11 = x.X; m.M12 = y.X; m.M13 = z.X;
			m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y;
			m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z;
			m.M41 = -Vector3.Dot(x, cameraPosition);
			m.M42 = -Vector3.Dot(y, cameraPosition);
			m.M43 = -Vector3.Dot(z, cameraPosition);
			return m;
		}

		private float[,] ToArray()
		{
			return new float[,] { { M11, M12, M13, M14 }, { M21, M22, M23, M24 }, { M31, M32, M33, M34 }, { M41, M42, M43, M44 } };
		}

		private static Matrix FromArray(float[,] r)
		{
			Matrix m = new Matrix();
			m.M11 = r[0, 0]; m.M12 = r[0, 1]; m.M13 = r[0, 2]; m.M14 = r[0, 3];
			m.M21 = r[1, 0]; m.M22 = r[1, 1]; m.M23 = r[1, 2]; m.M24 = r[1, 3];
			m.M31 = r[2, 0]; m.M32 = r[2, 1]; m.M33 = r[2, 2]; m.M34 = r[2, 3];
			m.M41 = r[3, 0]; m.M42 = r[3, 1]; m.M43 = r[3, 2]; m.M44 = r[3, 3];
			return m;
		}
	}
}

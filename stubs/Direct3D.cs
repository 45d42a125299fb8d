// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D), which cannot run here: the device,
// meshes, lights, materials and vertex types that the program calls. It keeps the state that
// the program sets and draws nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware }
	public enum CreateFlags { SoftwareVertexProcessing }
	public enum SwapEffect { Discard }
	public enum DepthFormat { D16 }
	public enum RenderStates { Lighting }
	public enum LightType { Point, Directional }
	public enum PrimitiveType { PointList, LineList, TriangleList }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
	[Flags] public enum VertexFormats { Position = 2, Normal = 16, Diffuse = 64 }

	public struct ColorValue
	{
		public float Red, Green, Blue, Alpha;

		public ColorValue(float red, float green, float blue)
		{
			Red = red; Green = green; Blue = blue; Alpha = 1;
		}
	}

	public struct Material
	{
		public ColorValue AmbientColor, DiffuseColor;

		public Color Ambient
		{
			set { AmbientColor = new ColorValue(value.R / 255f, value.G / 255f, value.B / 255f); }
		}

		public Color Diffuse
		{
			set { DiffuseColor = new ColorValue(value.R / 255f, value.G / 255f, value.B / 255f); }
		}
	}

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public DepthFormat AutoDepthStencilFormat;
		public bool EnableAutoDepthStencil;
	}

	public class Light
	{
		public LightType Type;
		public ColorValue DiffuseColor, SpecularColor, AmbientColor;
		public Vector3 Direction, Position;
		public float Range, Attenuation0;
		public bool Enabled;

		public void Update()
		{
		}
	}

	public class LightsCollection
	{
		private readonly Light[] lights = new Light[8];

		public Light this[int index]
		{
			get { return lights[index] ?? (lights[index] = new Light()); }
		}
	}

	public class Transforms
	{
		public Matrix World, View, Projection;
	}

	public class Device
	{
		public readonly LightsCollection Lights = new LightsCollection();
		public readonly Transforms Transform = new Transforms();
		public Material Material;
		public VertexFormats VertexFormat;

		/// <summary>
		/// Every argument is ignored and no device is created, unlike Managed DirectX, which binds
		/// a Direct3D device to the window and throws when it cannot.
		/// </summary>
		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags,
			params PresentParameters[] presentationParameters)
		{
		}

		public void SetRenderState(RenderStates state, bool value)
		{
		}

		public void SetTexture(int stage, object texture)
		{
		}

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}

		/// <summary>
		/// Shows nothing, where Managed DirectX presents the back buffer.
		/// </summary>
		public void Present()
		{
		}

		public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
		{
		}
	}

	public class Mesh : IDisposable
	{
		/// <summary>
		/// Returns a mesh with no geometry; Managed DirectX builds a real sphere.
		/// </summary>
		public static Mesh Sphere(Device device, float radius, int slices, int stacks)
		{
			return new Mesh();
		}

		public void ComputeNormals()
		{
		}

		public void DrawSubset(int attributeId)
		{
		}

		public void Dispose()
		{
		}
	}

	public class CustomVertex
	{
		public struct PositionColored
		{
			public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
			public Vector3 Position;
			public int Color;
		}

		public struct PositionNormalColored
		{
			public const VertexFormats Format = VertexFormats.Position | VertexFormats.Normal | VertexFormats.Diffuse;
			public Vector3 Position, Normal;
			public int Color;
		}
	}
}

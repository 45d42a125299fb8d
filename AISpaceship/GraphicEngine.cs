/*
 * Renders the game world with Managed Direct3D: the base engine creates a windowed hardware device
 * on the given form, prebuilds the boundary-line vertices, the background point vertices and one
 * sphere mesh per star, and supplies lighting and drawing helpers. Subclasses decide the camera in
 * SetupCamera and what is drawn in DrawInEveryFrame. DrawFrame clears the buffers, sets the camera
 * while holding a lock on the game model, sets the lights, then draws between BeginScene and
 * EndScene while holding locks on the game model and on the engine, and presents. Mouse, wheel and
 * key handlers change the view matrices and lookPositionZ, which the next SetupCamera call reads.
 */
using System; 
using System.Drawing; 
using System.Collections;
using Microsoft.DirectX.Direct3D; 
using Microsoft.DirectX; 
using System.Windows.Forms;
using RandomMaker;

namespace AISpaceship
{
	/// <summary>
	/// Parameterless void signature, the same shape as DrawFrame.
	/// </summary>
	internal delegate void DeDrawFrame();

	public class GraphicEngine
	{
		protected internal Device device;
		/// <summary>
		/// Shared by every draw helper: DrawStar draws whatever this holds, while DrawBox and
		/// DrawAerocraft replace it with a mesh they dispose, so it must be reassigned before each
		/// DrawStar call.
		/// </summary>
		protected internal Mesh    mesh;
		protected internal Matrix  viewRotMatrix;
		protected internal Matrix  viewTranMatrix;
		/// <summary>
		/// Field of view in radians passed to PerspectiveFovLH, here a quarter turn of pi (45
		/// degrees).
		/// </summary>
		protected float viewRadian = 0.7853982f;
		protected float znearPlane = 0.1f;
		protected float zfarPlane  = 100000f;
		public Matrix ViewRotMatrix
		{
			set{viewRotMatrix=value;}
			get{return viewRotMatrix;}
		}
		public Matrix ViewTranMatrix
		{
			set{viewTranMatrix=value;}
			get{return viewTranMatrix;}
		}
		public float ViewRadian
		{
			set{viewRadian=value;}
			get{return viewRadian;}
		}
		protected float ZnearPlane
		{
			set{znearPlane=value;}
			get{return znearPlane;}
		}
		protected float ZfarPlane
		{
			set{zfarPlane=value;}
			get{return zfarPlane;}
		}
		protected Form   formPtr;
		protected bool   stateMouseDown;
		protected Point  mouseDownPoint;
		/// <summary>
		/// Star meshes are index-aligned with gameModel.TotalStarList, so entry i is the sphere for
		/// star i.
		/// </summary>
		protected ArrayList starMeshList = new ArrayList();
		protected GameModel gameModel;
		/// <summary>
		/// Eye z used by every LookAtLH call; the target is always one unit further along +z, so
		/// the camera looks down +z from here.
		/// </summary>
		protected float lookPositionZ;
				
		public GraphicEngine(Form ptr,GameModel gm)
		{
			formPtr = ptr;
			gameModel = gm;
			// Must run after formPtr and gameModel are set, because device creation needs the form
			// and the star meshes are built from the game model.
			InitializeGraphics();
			// A zero-angle rotation, which yields the identity matrix.
			viewRotMatrix = Matrix.RotationAxis(new Vector3(0, 1, 0), 0);
			// Only StaticThirdPerson keeps this starting offset; the other subclasses overwrite
			// ViewTranMatrix on every SetupCamera call.
			ViewTranMatrix = Matrix.Translation(new Vector3(0,0,300));
		}
		~GraphicEngine()
		{
			// Runs on the finalizer thread, and only the star meshes are disposed here.
			foreach(Mesh ele in starMeshList)
			{
				ele.Dispose();
			}
		}
		public void InitializeGraphics() 
		{
			PresentParameters presentParams = new PresentParameters();
			presentParams.Windowed = true; 
			presentParams.SwapEffect = SwapEffect.Discard; 
			// The 16-bit depth buffer is what DrawFrame clears with ClearFlags.ZBuffer.
			presentParams.AutoDepthStencilFormat = DepthFormat.D16; 
			presentParams.EnableAutoDepthStencil = true;
			device = new Device(0, DeviceType.Hardware, formPtr, CreateFlags.SoftwareVertexProcessing, new PresentParameters[]{presentParams});
			device.SetRenderState(RenderStates.Lighting, true);
			InitLine(GameModel.WorldLength, GameModel.WorldWidth, GameModel.WorldHight);
			// The background points fill a cube three world lengths on each side, minus the world
			// box itself.
			InitPointVerts(GameModel.WorldLength*3, GameModel.WorldLength*3, GameModel.WorldLength*3, GameModel.WorldLength, GameModel.WorldWidth, GameModel.WorldHight, 500);
			InitStarMeshList();
		}

		/// <summary>
		/// Disposes and rebuilds every mesh, so it must be called again whenever TotalStarList
		/// changes to keep the index alignment with starMeshList.
		/// </summary>
		public void InitStarMeshList()
		{
			foreach(Mesh ele in starMeshList)
			{
				ele.Dispose();
			}
			starMeshList.Clear();
			Mesh m;
			foreach(Star star in gameModel.TotalStarList)
			{
				m = Mesh.Sphere(device, star.Radius, 15, 5);
				// Normals are needed because lighting is on when stars are drawn.
				m.ComputeNormals();
				starMeshList.Add(m);
			}
		}

		private void SetupMainLigth()
		{
			device.Lights[0].Type = LightType.Directional; 
			device.Lights[0].DiffuseColor = new ColorValue(120, 120, 150);
			device.Lights[0].SpecularColor = new ColorValue(243, 254, 150);
			device.Lights[0].AmbientColor = new ColorValue(30, 30, 60);
			device.Lights[0].Direction = new Vector3(-1, -1, 0);
			device.Lights[0].Update();
			device.Lights[0].Enabled = true;
		}
		/// <summary>
		/// Just setup view Matrix and Proj Matrix of camera
		/// </summary>
		protected internal virtual void SetupCamera()
		{
		}
		
		/// <summary>
		/// Draws a blue sphere, creating and disposing a new mesh on each call and leaving the mesh
		/// field pointing at the disposed one.
		/// </summary>
		protected internal void DrawBox(float yaw, float pitch, float roll,
			float x, float y, float z, float radius)
		{
			device.Transform.World = Matrix.RotationYawPitchRoll(yaw, pitch, roll) * 
				Matrix.Translation(x, y, z);
			mesh = Mesh.Sphere(device, radius, 30, 10);
			Material mtrl = new Material();
			mtrl.Ambient = Color.Blue;
			mtrl.Diffuse = Color.Blue;
			device.Material = mtrl;
			mesh.DrawSubset(0);
			mesh.Dispose();
		}
        /// <summary>
        /// Called once per frame from DrawFrame, so all lights move with the craft. Lights 1 and 2
        /// sit 50 units in front of and behind it; lights 3 to 7 sit on it with growing range and
        /// dimming color.
        /// </summary>
        protected internal void SetupAerocraftLight(Aerocraft aerocraft)
        {
            int lightIndex = 1;
            device.Lights[lightIndex].Type = LightType.Point;
            device.Lights[lightIndex].Range = 100;
            device.Lights[lightIndex].DiffuseColor = new ColorValue(70, 70, 70);
            device.Lights[lightIndex].Attenuation0 = 0.5f;
            device.Lights[lightIndex].Position = new Vector3(aerocraft.Postion.pX, aerocraft.Postion.pY, aerocraft.Postion.pZ+50);
            device.Lights[lightIndex].Update();
            device.Lights[lightIndex].Enabled = true;
            lightIndex = 2;
            device.Lights[lightIndex].Type = LightType.Point;
            device.Lights[lightIndex].Range = 100;
            device.Lights[lightIndex].DiffuseColor = new ColorValue(70, 70, 70);
            device.Lights[lightIndex].Attenuation0 = 0.5f;
            device.Lights[lightIndex].Position = new Vector3(aerocraft.Postion.pX, aerocraft.Postion.pY, aerocraft.Postion.pZ-50);
            device.Lights[lightIndex].Update();
            device.Lights[lightIndex].Enabled = true;

            int startIndex = 3;
            int colorValue = 45;
            int colorValueStep = -2;
            float range = 800;
            float rangeStep = 30;
            for (int i = startIndex; i < startIndex + 5; i++)
            {
                // Both values step before use, so the five lights get colors 43, 41, 39, 37, 35
                // and ranges 830, 860, 890, 920, 950.
                colorValue += colorValueStep;
                range += rangeStep;
                device.Lights[i].Type = LightType.Point;
                device.Lights[i].Range = range;
                device.Lights[i].DiffuseColor = new ColorValue(
                    colorValue, colorValue, colorValue);
                device.Lights[i].Attenuation0 = 0.5f;
                device.Lights[i].Position = new Vector3(aerocraft.Postion.pX, aerocraft.Postion.pY, aerocraft.Postion.pZ);
                device.Lights[i].Update();
                device.Lights[i].Enabled = true;
            }
        }
		/// <summary>
		/// The world transform here is a plain translation, so the craft sphere is never rotated;
		/// DrawFireFromAerocraft builds on this same transform.
		/// </summary>
		protected internal void DrawAerocraft(Aerocraft aerocraft)
		{
			device.Transform.World = Matrix.Translation(aerocraft.Postion.pX, aerocraft.Postion.pY, aerocraft.Postion.pZ);
			mesh = Mesh.Sphere(device, aerocraft.Radius, 10, 3);
			mesh.ComputeNormals();
			Material mtrl = new Material();
			mtrl.AmbientColor = new ColorValue(180, 180, 114);
			mtrl.DiffuseColor = new ColorValue(255, 255, 255);
			device.Material = mtrl;
			mesh.DrawSubset(0);
			mesh.Dispose();
			DrawFireFromAerocraft(aerocraft);
		}
		/// <summary>
		/// Draws the flame as four triangles forming a pyramid whose apex is at (0, -pushPower, 0)
		/// and whose square base has half-size pushRange at y = 0, so by default it points down -Y.
		/// </summary>
		private void DrawFireFromAerocraft(Aerocraft aerocraft)
		{
            float pushRange = 0.6f;
			// For example, a random value of 8 gives an apex 8 * 0.6 = 4.8 units from the base.
			float pushPower = RandomMaker.MakeRandom.RapidBetween(6,10) * pushRange;
			if(aerocraft.CurrentControlState == ControlState.Forward)
			{
				// The rotation is multiplied in front of the world matrix left by DrawAerocraft,
				// so the flame turns in its own frame and then moves to the craft.
				device.Transform.World = Matrix.RotationYawPitchRoll(0, 0, (float)Math.PI/2) * device.Transform.World;
			}
			else if(aerocraft.CurrentControlState == ControlState.Backward)
			{
				device.Transform.World = Matrix.RotationYawPitchRoll(0, 0, (float)-Math.PI/2) * device.Transform.World;
			}
			else if(aerocraft.CurrentControlState == ControlState.Upward)
			{
			}
			else if(aerocraft.CurrentControlState == ControlState.Downward)
			{
				// A pitch of pi flips the apex from -Y to +Y.
				device.Transform.World = Matrix.RotationYawPitchRoll(0, (float)Math.PI, 0) * device.Transform.World;
			}
			else if(aerocraft.CurrentControlState == ControlState.Leftward)
			{
				device.Transform.World = Matrix.RotationYawPitchRoll(0, (float)Math.PI/2, 0) * device.Transform.World;
			}
			else if(aerocraft.CurrentControlState == ControlState.Rightward)
			{
				device.Transform.World = Matrix.RotationYawPitchRoll(0, (float)-Math.PI/2, 0) * device.Transform.World;
			}
            else if (aerocraft.CurrentControlState == ControlState.None)
            {
                // With no control input the apex lies on the base plane, so the four triangles are
                // flat.
                pushPower = 0f;
            }

			// Lighting is off so the vertex colors show as given; it is turned back on after
			// drawing because later draws expect it.
			device.SetRenderState(RenderStates.Lighting, false);

			CustomVertex.PositionNormalColored[] verts = new CustomVertex.PositionNormalColored[12];
			verts[0].Position = new Vector3(0, -pushPower,0);
			verts[0].Normal = new Vector3(0, 0, 1);
			verts[0].Color = System.Drawing.Color.White.ToArgb();
			verts[1].Position = new Vector3(-pushRange, 0, -pushRange);
			verts[1].Normal = new Vector3(0, 0, 1);
			verts[1].Color = System.Drawing.Color.Yellow.ToArgb();
			verts[2].Position = new Vector3(pushRange, 0, -pushRange);
			verts[2].Normal = new Vector3(0, 0, 1);
			verts[2].Color = System.Drawing.Color.Yellow.ToArgb();

			verts[3].Position = new Vector3(0, -pushPower,0);
			verts[3].Normal = new Vector3(0, 0, 1);
			verts[3].Color = System.Drawing.Color.White.ToArgb();
			verts[4].Position = new Vector3(pushRange, 0, pushRange);
			verts[4].Normal = new Vector3(0, 0, 1);
			verts[4].Color = System.Drawing.Color.Yellow.ToArgb();
			verts[5].Position = new Vector3(-pushRange, 0, pushRange);
			verts[5].Normal = new Vector3(0, 0, 1);
			verts[5].Color = System.Drawing.Color.Yellow.ToArgb();

			verts[6].Position = new Vector3(0, -pushPower,0);
			verts[6].Normal = new Vector3(0, 0, 1);
			verts[6].Color = System.Drawing.Color.White.ToArgb();
			verts[7].Position = new Vector3(pushRange, 0, -pushRange);
			verts[7].Normal = new Vector3(0, 0, 1);
			verts[7].Color = System.Drawing.Color.Yellow.ToArgb();
			verts[8].Position = new Vector3(pushRange, 0, pushRange);
			verts[8].Normal = new Vector3(0, 0, 1);
			verts[8].Color = System.Drawing.Color.Yellow.ToArgb();

			verts[9].Position = new Vector3(0, -pushPower,0);
			verts[9].Normal = new Vector3(0, 0, 1);
			verts[9].Color = System.Drawing.Color.White.ToArgb();
			verts[10].Position = new Vector3(-pushRange, 0, pushRange);
			verts[10].Normal = new Vector3(0, 0, 1);
			verts[10].Color = System.Drawing.Color.Yellow.ToArgb();
			verts[11].Position = new Vector3(-pushRange, 0, -pushRange);
			verts[11].Normal = new Vector3(0, 0, 1);
			verts[11].Color = System.Drawing.Color.Yellow.ToArgb();
			device.VertexFormat = CustomVertex.PositionNormalColored.Format;
			// Four primitives from twelve vertices, three per triangle, each sharing the white
			// apex.
			device.DrawUserPrimitives(PrimitiveType.TriangleList, 4, verts);
			device.SetRenderState(RenderStates.Lighting, true);
		}
		protected internal void DrawStar(Star star)
		{
			//compute and send world transofrm to device
			device.Transform.World = Matrix.Translation(star.Postion.pX, star.Postion.pY, star.Postion.pZ);
			Material mtrl = new Material();
			mtrl.AmbientColor = star.StarColorValue;
			mtrl.DiffuseColor = star.StarColorValue;
			device.Material = mtrl;
			//No textures, because the colors are based directly on the
			//vertices, the material ambient, and the light ambient set above
			device.SetTexture(0, null);
			// Draws the mesh the caller put in the mesh field, not one chosen from star.
			mesh.DrawSubset(0); 
		}
		/// <summary>
		/// Draw all Star in GameModel. 
		/// </summary>
		protected internal virtual void DrawAllStar()
		{
			// Mesh indices start at backShowStarSequence and go up by one per shown star, so the
			// shown stars are paired with consecutive entries of starMeshList from that index.
			int currentIndex = gameModel.backShowStarSequence;
			foreach(Star ele in gameModel.ShowStarList)
			{
				mesh = (Mesh)starMeshList[currentIndex];
				DrawStar(ele);
				currentIndex++;
			}
		}

		public virtual void OnKeyControl(Keys key)
		{
			// Each press post-multiplies a 0.3-unit translation, so repeated presses add up in
			// viewTranMatrix.
			if(key == Keys.Left)
				viewTranMatrix *= Matrix.Translation(0.3f, 0, 0);
			else if(key == Keys.Right)
				viewTranMatrix *= Matrix.Translation(-0.3f, 0, 0);
			else if(key == Keys.Up)
				viewTranMatrix *= Matrix.Translation(0, 0.3f, 0);
			else if(key == Keys.Down)
				viewTranMatrix *= Matrix.Translation(0, -0.3f, 0);
		}

		public virtual void OnMouseDown(int x, int y)
		{
			stateMouseDown = true;
			mouseDownPoint.X = x;
			mouseDownPoint.Y = y;
		}

		//yaw is very sensitive  
		public virtual void OnMouseMove(int x, int y)
		{
			if(stateMouseDown)
			{
				// For example, dragging 50 pixels left gives a yaw of 0.1 radians; the anchor is
				// then reset to the current point, so rotation builds up in small steps.
				float yaw = (float)(mouseDownPoint.X - x) / 500; 
				float pitch = (float)(mouseDownPoint.Y - y) / -500;
				viewRotMatrix = viewRotMatrix * Matrix.RotationAxis(new Vector3(0, 1, 0), yaw) * 
					Matrix.RotationAxis(new Vector3(-1, 0, 0), pitch);
				mouseDownPoint.X = x;
				mouseDownPoint.Y = y;
			}
		}

		public virtual void OnMouseUp()
		{
			this.stateMouseDown = false;
		}

		public virtual void OnMouseWheel(int Delta)
		{
			// The raw wheel delta is used, so a standard notch of 120 moves the eye 120 units
			// along z.
			lookPositionZ += Delta;
		}

		public void DrawFrame()
		{
			//clear the drawing viewport and the depth-buffer
			device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1, 0);
			//use thread lock to ensure sign operation with game-model
            lock (gameModel)
            {
                // The camera reads the craft position, hence the lock on the game model.
                SetupCamera();
            }
			//necessary parameters
			SetupMainLigth();
            // Lights are set before BeginScene and reposition every frame.
            SetupAerocraftLight(gameModel.Aerocraft);
			device.BeginScene();
			lock(gameModel)
			{
				// Locks are taken game model first, then engine; any other code holding both
				// should take them in the same order.
				lock(this)
				{
					DrawInEveryFrame();
				}
			}
			device.EndScene();

			device.Present();
		}
		
		/// <summary>
		/// This function define how to draw in every frame.
		/// </summary>
		protected internal virtual void DrawInEveryFrame()
		{
		}

		/// <summary>
		/// Two vertices per line; DrawPlane draws lineVertsNum lines from this array.
		/// </summary>
		Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] lineVerts;
		int lineVertsNum;
		/// <summary>
		/// Init the necessary parameter needed drawing limit lines.
		/// </summary>
		/// <param name="length"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		private void InitLine(float length, float width, float height)
		{
			float delta = 1500;
			int index = 0;
			int darkBlue = System.Drawing.Color.DarkBlue.ToArgb();
			// One slice of four lines per delta step, plus one for a partial step: with length
			// 7000, (int)4.67 + 1 = 5 slices, 20 lines, 40 vertices, and the loop runs at z =
			// -3500, -2000, -500, 1000, 2500.
			lineVertsNum = ((int)(length/delta)+1)*4;
			lineVerts = new Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[lineVertsNum*2];
			
            for (float i = -0.5f * length; i < 0.5f * length; i += delta)
            {
                //line 1
                lineVerts[index].Position = new Vector3(+width / 2, +height / 2, i);
                lineVerts[index].Color = darkBlue;
                lineVerts[index + 1].Position = new Vector3(-width / 2, +height / 2, i);
                lineVerts[index + 1].Color = darkBlue;
                index += 2;
                //line 2
                lineVerts[index].Position = new Vector3(+width / 2, -height / 2, i);
                lineVerts[index].Color = darkBlue;
                lineVerts[index + 1].Position = new Vector3(-width / 2, -height / 2, i);
                lineVerts[index + 1].Color = darkBlue;
                index += 2;
                //line 3
                lineVerts[index].Position = new Vector3(+width / 2, +height / 2, i);
                lineVerts[index].Color = darkBlue;
                lineVerts[index + 1].Position = new Vector3(+width / 2, -height / 2, i);
                lineVerts[index + 1].Color = darkBlue;
                index += 2;
                //line 4
                lineVerts[index].Position = new Vector3(-width / 2, +height / 2, i);
                lineVerts[index].Color = darkBlue;
                lineVerts[index + 1].Position = new Vector3(-width / 2, -height / 2, i);
                lineVerts[index + 1].Color = darkBlue;
                index += 2;
            }
		}
		/// <summary>
		/// Draw the limit lines
		/// </summary>
		private void DrawPlane()
		{
			// Vertices are already in world coordinates, so the world transform is the identity.
			device.Transform.World = Matrix.Translation(0, 0, 0);
			device.SetRenderState(RenderStates.Lighting, false);
			device.VertexFormat = CustomVertex.PositionColored.Format;
			device.DrawUserPrimitives(PrimitiveType.LineList, lineVertsNum, lineVerts);
			device.SetRenderState(RenderStates.Lighting, true);
		}
        /// <summary>
        /// Call the method to draw plane.
        /// </summary>
		protected internal void DrawLimitPlane()
		{
			DrawPlane();
		}

		/// <summary>
		/// Init point vertex.they will be shown as "fire of heaven" in the world(outer of inner cube).
		/// </summary>
		/// <param name="innerLength">the inner limit cube</param>
		/// <param name="innerWidth"></param>
		/// <param name="innerHeight"></param>
		/// <param name="num"></param>
		static CustomVertex.PositionColored[] pointVerts;
		/// <summary>
		/// These static fields are shared by all engine instances, and each construction
		/// regenerates them.
		/// </summary>
		static int pointVertsNum;
        /// <summary>
        /// Picks num random points in the outer box and redraws any point lying strictly inside the
        /// inner box, so every point ends up on or outside the inner box.
        /// </summary>
        private void InitPointVerts(float length, float width, float height, float innerLength, float innerWidth, float innerHeight, int num)
        {
            pointVertsNum = num;
            pointVerts = new CustomVertex.PositionColored[num];
            for (int i = 0; i < num; i++)
            {
                float x = RandomMaker.MakeRandom.Between(-width / 2, width / 2);
                float y = RandomMaker.MakeRandom.Between(-height / 2, height / 2);
                float z = RandomMaker.MakeRandom.Between(-length / 2, length / 2);
                while (x < innerWidth / 2 && x > -innerWidth / 2
                    && y < innerHeight / 2 && y > -innerHeight / 2
                    && z < innerLength / 2 && z > -innerLength / 2)
                {
                    x = RandomMaker.MakeRandom.Between(-width / 2, width / 2);
                    y = RandomMaker.MakeRandom.Between(-height / 2, height / 2);
                    z = RandomMaker.MakeRandom.Between(-length / 2, length / 2);
                }
                pointVerts[i].Position = new Vector3(x, y, z);
            }
        }
        /// <summary>
        /// Update the "fire of heaven", called in after per-updating game-model
        /// </summary>
        public static void UpdateFiresOfHeaven()
        {
            // Colors stay zero until this is first called; each call gives every point a new
            // random ARGB value, alpha included.
            for (int i = 0; i < pointVertsNum; i++)
            {
                pointVerts[i].Color = RandomMaker.MakeRandom.RapidBetween(Int32.MinValue, Int32.MaxValue);
            }
        }
        /// <summary>
        /// Draw the "fire of heaven" to world
        /// </summary>
		protected internal void DrawFiresOfHeaven()
		{
			device.Transform.World = Matrix.Translation(0, 0, 0);
			device.SetRenderState(RenderStates.Lighting, false);
			device.VertexFormat = CustomVertex.PositionColored.Format;
			// Draws the shared static points in world coordinates with lighting off, then restores
			// lighting.
			device.DrawUserPrimitives(PrimitiveType.PointList, pointVertsNum, pointVerts);
			device.SetRenderState(RenderStates.Lighting, true);
		}
	}

	/// <summary>
	/// Camera driven only by user input, with no link to the craft; every input handler invalidates
	/// the form so it repaints with the new camera.
	/// </summary>
	public class GraphicEngine_StaticThirdPerson : GraphicEngine
	{
		public GraphicEngine_StaticThirdPerson(Form ptr, GameModel gm):base(ptr, gm)
		{
		}

		protected internal override void SetupCamera()
		{
			device.Transform.Projection = Matrix.PerspectiveFovLH(
				ViewRadian, (float)formPtr.Width/formPtr.Height, ZnearPlane, ZfarPlane);
			// Rotation is applied before the translation and the LookAt matrix, so the view turns
			// around the world origin.
			device.Transform.View = 
				viewRotMatrix * viewTranMatrix * Matrix.LookAtLH(
				new Vector3(0, 0, lookPositionZ), new Vector3(0, 0, lookPositionZ + 1), new Vector3(0, 1, 0));
		}
		
		protected internal override void DrawAllStar()
		{
			// Draws every star, not just the shown ones, so index 0 of starMeshList matches the
			// first entry of TotalStarList.
			int currentIndex = 0;
			foreach(Star ele in gameModel.TotalStarList)
			{
				mesh = (Mesh)starMeshList[currentIndex];
				DrawStar(ele);
				currentIndex++;
			}
		}
		protected internal override void DrawInEveryFrame()
		{
			DrawAllStar();
		}
		public override void OnKeyControl(Keys key)
		{
			base.OnKeyControl (key);
			formPtr.Invalidate();
		}
		public override void OnMouseDown(int x, int y)
		{
			base.OnMouseDown (x, y);
			formPtr.Invalidate();
		}
		public override void OnMouseMove(int x, int y)
		{
			base.OnMouseMove (x, y);
			formPtr.Invalidate();
		}
		public override void OnMouseUp()
		{
			base.OnMouseUp ();
			formPtr.Invalidate();
		}
		public override void OnMouseWheel(int Delta)
		{
			base.OnMouseWheel (Delta);
			formPtr.Invalidate();
		}
	}
	/// <summary>
	/// let the camera go along with the aerocraft
	/// </summary>
	public class GraphicEngine_TrackThirdPerson : GraphicEngine
	{
		/// <summary>
		/// Offset applied last in the view, placing the camera 30 units behind the smoothed craft
		/// position along the rotated view axis.
		/// </summary>
		protected internal Matrix viewTrackTranMatrix = Matrix.Translation(new Vector3(0, 0, 30));
        /// <summary>
        /// Null until the first SetupCamera call, which snaps to the craft; after that the camera
        /// eases toward it.
        /// </summary>
        private Position_3D aerocraftPositionLastTime;
		public GraphicEngine_TrackThirdPerson(Form ptr, GameModel gm):base(ptr, gm)
		{
			aerocraftPositionLastTime = null;
		}

        protected internal override void SetupCamera()
        {
            float nowX;
            float nowY;
            float nowZ;
            if (aerocraftPositionLastTime != null)
            {
                // Each frame the camera covers 60% of the remaining gap: last x 0 and craft x 100
                // give 60, then 60 + 0.6 * 40 = 84 on the next frame.
                float followRatio = 0.6f;
                nowX = aerocraftPositionLastTime.pX + followRatio * (gameModel.Aerocraft.Postion.pX - aerocraftPositionLastTime.pX);
                nowY = aerocraftPositionLastTime.pY + followRatio * (gameModel.Aerocraft.Postion.pY - aerocraftPositionLastTime.pY);
                nowZ = aerocraftPositionLastTime.pZ + followRatio * (gameModel.Aerocraft.Postion.pZ - aerocraftPositionLastTime.pZ);
            }
            else
            {
                nowX = gameModel.Aerocraft.Postion.pX;
                nowY = gameModel.Aerocraft.Postion.pY;
                nowZ = gameModel.Aerocraft.Postion.pZ;
                aerocraftPositionLastTime = new Position_3D();
            }
            aerocraftPositionLastTime.pX = nowX;
            aerocraftPositionLastTime.pY = nowY;
            aerocraftPositionLastTime.pZ = nowZ;
            // Negating the smoothed position moves the world so the camera target sits at the
            // origin before rotation.
            ViewTranMatrix = Matrix.Translation(-nowX, -nowY, -nowZ);
            device.Transform.Projection = Matrix.PerspectiveFovLH(
                ViewRadian, (float)formPtr.Width / formPtr.Height, ZnearPlane, ZfarPlane);
            // Translation then rotation then offset, so mouse rotation orbits the craft instead of
            // the world origin.
            device.Transform.View =
                Matrix.LookAtLH(new Vector3(0, 0, lookPositionZ),
                new Vector3(0, 0, lookPositionZ + 1), new Vector3(0, 1, 0)) *
                viewTranMatrix * viewRotMatrix * viewTrackTranMatrix;
        }

		protected internal override void DrawInEveryFrame()
		{
			DrawLimitPlane();
			DrawAerocraft(gameModel.Aerocraft);
			DrawAllStar();
            DrawFiresOfHeaven();
		}
	}


    /// <summary>
    /// Sight keep static of the aerocraft, which is the core of 3D.
    /// </summary>
	public class GraphicEngine_FirstPerson : GraphicEngine
	{
		public GraphicEngine_FirstPerson(Form ptr, GameModel gm):base(ptr, gm)
		{
		}

		protected internal override void SetupCamera()
		{
			Position_3D point = gameModel.Aerocraft.Postion;
		    // The world is shifted so the craft is at the origin, and the rotation is applied
		    // after that.
		    ViewTranMatrix = Matrix.Translation(-point.pX, -point.pY, -point.pZ);
			device.Transform.Projection = Matrix.PerspectiveFovLH(
				ViewRadian, (float)formPtr.Width/formPtr.Height, ZnearPlane, ZfarPlane);
			device.Transform.View = 
				Matrix.LookAtLH(
				new Vector3(0, 0, lookPositionZ), new Vector3(0, 0, lookPositionZ + 1), 
				new Vector3(0, 1, 0)) *
				viewTranMatrix * viewRotMatrix;
		}

		protected internal override void DrawInEveryFrame()
		{
            DrawFiresOfHeaven();
			DrawLimitPlane();
			DrawAllStar();
		}
	}

	/// <summary>
	/// Tracks the craft without smoothing, from a fixed 30-unit offset behind it.
	/// </summary>
	public class GraphicEngine_ThirdPerson : GraphicEngine
	{
		protected internal Matrix viewTrackTranMatrix = Matrix.Translation(new Vector3(0, 0, 30));
		public GraphicEngine_ThirdPerson(Form ptr, GameModel gm):base(ptr, gm)
		{
			// Starts the eye 3000 units back along z, and the next line widens the field of view
			// to pi / 2 (90 degrees) from the default 45.
			lookPositionZ = -3000;
			viewRadian = (float)Math.PI / 2;
		}

		protected internal override void SetupCamera()
		{
			Position_3D point = gameModel.Aerocraft.Postion;
			// Recomputed every frame from the current craft position, so any key translation
			// stored in viewTranMatrix is discarded.
			ViewTranMatrix = Matrix.Translation(-point.pX, -point.pY, -point.pZ);
			device.Transform.Projection = Matrix.PerspectiveFovLH(
				ViewRadian, (float)formPtr.Width/formPtr.Height, ZnearPlane, ZfarPlane);
			device.Transform.View = 
				Matrix.LookAtLH(
				new Vector3(0, 0, lookPositionZ), new Vector3(0, 0, lookPositionZ + 1), 
				new Vector3(0, 1, 0)) *
				viewTranMatrix * viewRotMatrix * viewTrackTranMatrix;
		}

		/// <summary>
		/// Same draw order as the tracking view; only the camera update differs.
		/// </summary>
		protected internal override void DrawInEveryFrame()
		{
			DrawLimitPlane();
			DrawAerocraft(gameModel.Aerocraft);
			DrawAllStar();
            DrawFiresOfHeaven();
		}
	}
}

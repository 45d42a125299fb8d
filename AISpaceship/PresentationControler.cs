using System.Threading;
using System.Windows.Forms;

namespace AISpaceship
{
	public enum PerspectiveType { FirstPerson, StaticThirdPerson, ThirdPerson, TrackThirdPerson }

	/// <summary>
	/// What a LogicControler hands each frame to; InitResource and ReleaseResource bracket its use.
	/// </summary>
	public interface IPresentationControler
	{
		void InitResource();
		void ReleaseResource();
		void PresentFrame();
	}

	/// <summary>
	/// Draws nothing and never waits, so training flights run at full speed.
	/// </summary>
	public class PresentationControler_WithoutForm : IPresentationControler
	{
		public void InitResource()
		{
		}

		public void ReleaseResource()
		{
		}

		public void PresentFrame()
		{
		}
	}

	/// <summary>
	/// Draws the game in a render window through one GraphicEngine, at real-time pace.
	/// </summary>
	public class PresentationControler_WithForm : IPresentationControler
	{
		protected GameModel gameModel;
		protected LogicControler logicControler;
		protected Form form;
		protected GraphicEngine graphicEngine;
		private bool drawOnPaint;

		public PresentationControler_WithForm(GameModel gm, LogicControler lc)
		{
			gameModel = gm;
			logicControler = lc;
		}

		public void ProduceNewForm_FirstPerson()
		{
			form = NewForm();
			HandFormToEngine(new GraphicEngine_FirstPerson(form, gameModel));
		}

		public void ProduceNewForm_StaticThirdPerson()
		{
			form = NewForm();
			HandFormToEngine(new GraphicEngine_StaticThirdPerson(form, gameModel));
			// The static view redraws only when its input invalidates the window.
			drawOnPaint = true;
			form.Paint += delegate { graphicEngine.DrawFrame(); };
		}

		public void ProduceNewForm_ThirdPerson()
		{
			form = NewForm();
			HandFormToEngine(new GraphicEngine_ThirdPerson(form, gameModel));
		}

		public void ProduceNewForm_TrackThirdPerson()
		{
			form = NewForm();
			HandFormToEngine(new GraphicEngine_TrackThirdPerson(form, gameModel));
		}

		private static Form NewForm()
		{
			Form f = new Form();
			f.Text = "AISpaceship";
			f.ClientSize = new System.Drawing.Size(800, 600);
			return f;
		}

		private void HandFormToEngine(GraphicEngine ge)
		{
			graphicEngine = ge;
			form.MouseDown += delegate(object sender, MouseEventArgs e) { graphicEngine.OnMouseDown(e.X, e.Y); };
			form.MouseMove += delegate(object sender, MouseEventArgs e) { graphicEngine.OnMouseMove(e.X, e.Y); };
			form.MouseUp += delegate { graphicEngine.OnMouseUp(); };
			form.MouseWheel += delegate(object sender, MouseEventArgs e) { graphicEngine.OnMouseWheel(e.Delta); };
			form.KeyDown += Form_KeyDown;
			form.KeyUp += Form_KeyUp;
			// The window goes with its runner only (ReleaseResource disposes it, which raises no
			// FormClosing), so no frame is handed to a closed window.
			form.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = true; };
		}

		protected virtual void Form_KeyDown(object sender, KeyEventArgs e)
		{
			graphicEngine.OnKeyControl(e.KeyCode);
		}

		protected virtual void Form_KeyUp(object sender, KeyEventArgs e)
		{
		}

		public void InitResource()
		{
			form.Show();
		}

		public void ReleaseResource()
		{
			// Dispose, not Close: Mono ignores Close while another modal form is the active one.
			form.Dispose();
		}

		/// <summary>
		/// Runs on the game thread: draws the frame on the window's thread, then waits one frame.
		/// </summary>
		public void PresentFrame()
		{
			if (!drawOnPaint)
				form.Invoke(new DeDrawFrame(graphicEngine.DrawFrame));
			Thread.Sleep((int)LogicControler.lapseTimeEveryFrame);
		}
	}

	/// <summary>
	/// Also hands the player's key presses and releases to LogicControler_HumanControl.
	/// </summary>
	public class PresentationControler_WithForm_ForHuman : PresentationControler_WithForm
	{
		public PresentationControler_WithForm_ForHuman(GameModel gm, LogicControler lc)
			: base(gm, lc)
		{
		}

		protected override void Form_KeyDown(object sender, KeyEventArgs e)
		{
			base.Form_KeyDown(sender, e);
			((LogicControler_HumanControl)logicControler).KeyDown(e.KeyCode);
		}

		protected override void Form_KeyUp(object sender, KeyEventArgs e)
		{
			((LogicControler_HumanControl)logicControler).KeyUp(e.KeyCode);
		}
	}
}

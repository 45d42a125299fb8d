/*
 * Lets tests drive WinForms on their own thread. PumpUntil processes queued messages with
 * Application.DoEvents until a condition holds or time runs out. Raise calls a control's protected
 * On handler by reflection, and Field reads a named field anywhere in an object's class chain.
 * SmallWorld resets the globals and then shrinks the world, and Click presses a button found by
 * name.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AISpaceship.Tests
{
	/// <summary>Drives forms from a test: pumps their messages and raises their input events.</summary>
	static class Ui
	{
		/// <summary>
		/// Returns false after the timeout, 20 seconds by default, so callers assert on the result.
		/// </summary>
		public static bool PumpUntil(Func<bool> done, int milliseconds = 20000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return true;
		}

		public static void Pump(int milliseconds)
		{
			// The condition never holds, so this pumps for the full time.
			PumpUntil(() => false, milliseconds);
		}

		public static void Raise(Control control, string onEvent, EventArgs e)
		{
			// Picks the overload whose parameter type matches e exactly, so KeyEventArgs reaches
			// OnKeyDown(KeyEventArgs).
			typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null,
				new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		public static T Field<T>(object owner, string name)
		{
			// Walks the base types because GetField does not return private fields declared in a
			// base class.
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(owner);
			}
			throw new MissingFieldException(name);
		}

		/// <summary>The default settings, on a world 2000 long with a few small stars.</summary>
		public static void SmallWorld(float across, int stars, float minimumRadius, float maximumRadius)
		{
			// Init runs first so the values set after it replace the defaults.
			GlobeParameter.Init();
			GameModel.WorldLength = 2000;
			GameModel.WorldWidth = GameModel.WorldHight = across;
			GameModel.randomStarNum = stars;
			GameModel.randomStarMinimumRadius = minimumRadius;
			GameModel.randomStarMaximumRadius = maximumRadius;
		}

		public static void Click(Form form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}
	}
}

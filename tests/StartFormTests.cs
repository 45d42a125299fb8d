/*
 * Opening StartForm restores the default settings, even after WorldLength was set to 5, and shows
 * the picture at a fixed size. Hovering over each start button puts that mode's text in the title
 * label, and leaving restores the earlier text. The Exit button hides the menu.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace AISpaceship.Tests
{
	public class StartFormTests
	{
		[Fact]
		public void TheMenuRestoresTheSettingsShowsEachModesTextAndClosingEndsIt()
		{
			// A value no default would have, so the restore on show can be seen.
			GameModel.WorldLength = 5;
			StartForm menu = new StartForm();
			menu.Show();
			Ui.Pump(100);
			Assert.Equal(30000f, GameModel.WorldLength);
			Assert.Equal(33f, LogicControler.lapseTimeEveryFrame);
			Assert.Equal(new System.Drawing.Size(85, 373), ((PictureBox)menu.Controls.Find("pictureBox1", true)[0]).Image.Size);

			Control text = menu.Controls.Find("labTitle", true)[0];
			string about = text.Text;
			Button ai = (Button)menu.Controls.Find("butStartGA", true)[0], player = (Button)menu.Controls.Find("butStartPlayer", true)[0];
			Ui.Raise(ai, "OnMouseEnter", EventArgs.Empty);
			Assert.Equal("人工智能模式", text.Text);
			Ui.Raise(ai, "OnMouseLeave", EventArgs.Empty);
			Assert.Equal(about, text.Text);
			Ui.Raise(player, "OnMouseEnter", EventArgs.Empty);
			Assert.Equal("玩家模式", text.Text);
			Ui.Raise(player, "OnMouseLeave", EventArgs.Empty);
			Assert.Equal(about, text.Text);

			Ui.Click(menu, "butExit");
			Ui.Pump(100);
			Assert.False(menu.Visible);
		}
	}
}

/*
 * Checks the startup path, Loading scene before Game, ending on the main menu with menu music and
 * a banner, and the menu buttons that switch panels or quit.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsToTheMainMenu()
	{
		using (Play play = new Play())
		{
			string output = play.Output;
			// The Loading scene must appear in the output before the Game scene.
			Assert.InRange(output.IndexOf("scene loaded: Loading"), 0, output.IndexOf("scene loaded: Game") - 1);
			Assert.Contains("sound starts: MenuMusic", output);
			Assert.Contains("ad shown: banner at the top", output);
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Play.Controls);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		}
	}

	[Fact]
	public void MenuButtonsSwitchPanelsAndQuitEnds()
	{
		using (Play play = new Play())
		{
			play.Do("click Btn_Play");
			Assert.Equal(new[] { "Pnl_SelectLevel" }, Play.Panels);
			play.Do("click Btn_MainMenu");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
			Assert.Contains("no button Btn_Resume", play.Do("click Btn_Resume"));
			// The quit command makes Command return false.
			Assert.False(play.Host.Command("quit"));
		}
	}
}

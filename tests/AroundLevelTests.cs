/*
 * Drives the game through Play's text commands to check what happens around a level rather than
 * inside it: pausing, the quit panel, losing focus, the store and share buttons, ads, the demo and
 * loading scenes, decorative rotation and the touch controls. Each test opens a fresh Play in a
 * using block, which resets the engine and captures console output until Dispose restores it.
 * Assertions read state through Play's static helpers and match lines the host prints, such as
 * "sound starts:" or "ad shown:".
 */
using System;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AroundLevelTests
{
	[Fact]
	public void PauseHoldsTheLevelUntilAButtonLeavesIt()
	{
		using (Play play = new Play())
		{
			// Before a level starts there is no pause button, and the host prints "no button"
			// instead of clicking anything.
			Assert.Contains("no button Btn_Pause", play.Do("click Btn_Pause"));
			play.StartLevel();
			// Pausing swaps the gameplay music for the menu music and hides the touch controls.
			string output = play.Do("click Btn_Pause");
			Assert.Contains("Pnl_Pause", Play.Panels);
			Assert.False(Play.Controls);
			Assert.Contains("sound stops: GamePlayMusic", output);
			Assert.Contains("sound starts: MenuMusic", output);
			Assert.True(HZInterstitialAd.IsAvailable());
			// Escape opens and then closes the quit panel over the pause panel, and time must stay
			// at 0 because the pause still holds the level.
			play.Do("key escape", "key escape");
			Assert.Equal(0f, Time.timeScale);
			play.Do("key escape", "click Btn_QuitNo");
			Assert.Equal(0f, Time.timeScale);
			// Five seconds of waiting while paused must leave the mission clock text unchanged.
			string clock = Play.Text("Txt_MissionTime");
			play.Do("wait 5");
			Assert.Equal(clock, Play.Text("Txt_MissionTime"));
			play.Do("click Btn_Resume");
			Assert.Equal(new[] { "Pnl_Hud", "Pnl_Timer", "Pnl_ShowBullets" }, Play.Panels);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Play.Controls);
			Assert.False(Play.Frozen);
			float time = Play.Ui.missionTime;
			// After resuming, a miss and two seconds must lower missionTime, so the clock counts
			// down again.
			play.Do("miss", "wait 2");
			Assert.True(Play.Ui.missionTime < time);
			play.Do("click Btn_Pause", "click Btn_PRestart");
			Play.AssertRestarted();
			// Leaving for the main menu puts time back to 1, mutes the weapon's otherfx source and
			// freezes the player's position.
			play.Do("click Btn_Pause", "click Btn_PMainMenu");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Play.Weapon.otherfx.mute);
			Assert.True(Play.Frozen);
			play.Do("click Btn_Play", "wait 2");
			Assert.Equal(new[] { "Pnl_SelectLevel" }, Play.Panels);
			// Waiting longer than a level's 60-second clock must bring up no end panel, so only
			// the main menu remains.
			play.Do("click Btn_MainMenu", "wait 61");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
			Assert.Contains("sound starts: MenuMusic", play.Do("focus off", "focus on"));
		}
	}

	[Fact]
	public void TheQuitPanelOpensClosesAndEnds()
	{
		using (Play play = new Play())
		{
			play.Do("click Btn_Exit");
			Assert.Contains("Pnl_Quit", Play.Panels);
			play.Do("click Btn_QuitNo");
			Assert.DoesNotContain("Pnl_Quit", Play.Panels);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(HZInterstitialAd.IsAvailable());
			// On the main menu, escape opens and closes the quit panel, and time is 0 while the
			// panel is open.
			play.Do("key escape");
			Assert.Contains("Pnl_Quit", Play.Panels);
			Assert.Equal(0f, Time.timeScale);
			play.Do("key escape");
			Assert.DoesNotContain("Pnl_Quit", Play.Panels);
			Assert.Equal(1f, Time.timeScale);
			play.Do("click Btn_Exit");
			// The yes button makes Command return false and sets Engine.QuitRequested.
			Assert.False(play.Host.Command("click Btn_QuitYes"));
			Assert.True(Engine.QuitRequested);
		}
	}

	[Theory]
	[InlineData("focus off", "focus on")]
	[InlineData("suspend", "resume")]
	public void LosingFocusFreezesTimeAndTheMenuMusic(string lose, string regain)
	{
		using (Play play = new Play())
		{
			Assert.Contains("sound stops: MenuMusic", play.Do(lose));
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("sound starts: MenuMusic", play.Do(regain));
			Assert.Equal(1f, Time.timeScale);
			play.StartLevel();
			play.Do(lose);
			// During play, regaining focus must not touch the menu music.
			Assert.DoesNotContain("MenuMusic", play.Do(regain));
			Assert.Equal(1f, Time.timeScale);
			play.Do("click Btn_Pause", lose, regain);
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void StoreButtonsOpenTheirUrls()
	{
		using (Play play = new Play())
		{
			// Only the URL prefix is checked, so the id that follows it is not pinned.
			Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=", play.Do("click Btn_MoreGame"));
			Assert.Contains("open URL: https://play.google.com/store/apps/details?id=", play.Do("click Btn_RateUs"));
		}
	}

	[Fact]
	public void FacebookLogsInSharesAndRewardsEachShare()
	{
		using (Play play = new Play())
		{
			// Counts the PostSucceeded events, one per share, next to the 10 coins each share
			// adds.
			int raised = 0;
			FacebookIntegration.Instance.PostSucceeded += (sender, e) => raised++;
			string output = play.Do("click Btn_Facebook");
			Assert.Contains("facebook login: email, user_birthday, user_friends", output);
			Assert.Contains("facebook share: contentURL=https://example.com/rate, title=Target shooting, imageURL=https://example.com/icon.png, description=Break", output);
			Assert.Equal((10, 1), (PlayerPrefs.GetInt("Coins"), raised));
			output = play.Do("click Btn_Facebook");
			// The second click is already logged in, so it shares without a login line.
			Assert.DoesNotContain("login", output);
			Assert.Contains("facebook share:", output);
			Assert.Equal((20, 2), (PlayerPrefs.GetInt("Coins"), raised));
			FacebookIntegration first = FacebookIntegration.Instance;
			// Reloading the Game scene must keep the same FacebookIntegration instance and leave
			// only one scene object that carries it.
			play.Do("scene Game", "show");
			Assert.Same(first, FacebookIntegration.Instance);
			Assert.Single(Engine.SceneObjects, g => g.GetComponent<FacebookIntegration>());
		}
	}

	[Fact]
	public void AdsShowOnlyWhatWasFetched()
	{
		using (Play play = new Play())
		{
			Assert.Contains("ad shown: banner at the top", play.Output);
			HeyzapAdsHandler ads = GenericSingleton<HeyzapAdsHandler>.Instance;
			// For each kind, the first call of its show method must print no "ad shown" line and
			// the second call must print one.
			foreach ((Action show, string kind) in new (Action, string)[] { (ads.ShowInterstitialAd, "interstitial"), (ads.ShowVideoAd, "video"), (ads.ShowRewardedVideoAd, "incentivized video") })
			{
				Assert.DoesNotContain("ad shown: " + kind, play.Printed(show));
				Assert.Contains("ad shown: " + kind, play.Printed(show));
			}
		}
	}

	[Fact]
	public void TheGuiAnimatorDemoMovesThePanelInAndOutThenLoadsTheNextDemo()
	{
		using (Play play = new Play())
		{
			// The panel moves in on show, moves out between 2.9 and 3.1 seconds and is
			// deactivated, and the next demo scene loads within another 0.5 seconds.
			string output = play.Do("scene GA FREE - Demo00", "show");
			GameObject panel = GameObject.Find("Panel (Middle Center)");
			Assert.Contains("GUI animation: Panel (Middle Center) moves in", output);
			Assert.False(GUIAnimSystemFREE.Instance.m_AutoAnimation);
			Assert.DoesNotContain("moves out", play.Do("wait 2.9"));
			output = play.Do("wait 0.2");
			Assert.Contains("GUI animation: Panel (Middle Center) moves out", output);
			Assert.False(panel.activeSelf);
			Assert.DoesNotContain("Demo01", output);
			Assert.Contains("scene loaded: GA FREE - Demo01 (960x600px)", play.Do("wait 0.5"));
		}
	}

	[Fact]
	public void TheLoadingSpinnerTurnsWhileTheGameLoads()
	{
		// start: false skips Host.Start, so the test builds the scenes and loads scene 0 itself to
		// catch the spinner while it is still there.
		using (Play play = new Play(start: false))
		{
			Scenes.Build();
			SceneManager.LoadScene(0);
			Engine.Frame();
			Transform spinner = GameObject.Find("Spinner").transform;
			Engine.Frame();
			// After the two frames, the spinner's z angle reads 5 degrees.
			Assert.Equal(5f, spinner.localRotation.eulerAngles.z, 3);
			Assert.Contains("scene loaded: Game", play.Output);
		}
	}

	[Fact]
	public void DecorationsTurnAtTheirSpeeds()
	{
		using (Play play = new Play())
		{
			Transform spin = GameObject.Find("ObjectRotate").transform, flare = GameObject.Find("FlareHolder").transform;
			Transform rotate = GameObject.Find("RotateScript").transform;
			float spinZ = spin.rotation.eulerAngles.z, rotateY = rotate.rotation.eulerAngles.y;
			// The flare's expected pose is built from its current local rotation times a y turn of
			// -2, then an x turn of -1, then a z turn of -0.4, the per-frame steps in that order,
			// and is compared component by component within 1e-5.
			Quaternion expected = flare.localRotation * Quaternion.Euler(0f, -2f, 0f) * Quaternion.Euler(-1f, 0f, 0f) * Quaternion.Euler(0f, 0f, -0.4f);
			Engine.Frame();
			// RotateScript turns 1 degree around y per frame.
			Assert.Equal(rotateY + 1f, rotate.rotation.eulerAngles.y, 3);
			Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { flare.localRotation.x, flare.localRotation.y, flare.localRotation.z, flare.localRotation.w }, (a, b) => Math.Abs(a - b) < 1e-5f);
			for (int i = 1; i < 30; i++)
			{
				Engine.Frame();
			}
			// One frame plus 29 more makes 30, over which the spin's z must drop by 20 degrees;
			// adding 360 before the modulo handles the wrap, e.g. from 10 to 350 gives (10 - 350 +
			// 360) % 360 = 20.
			Assert.Equal(20f, (spinZ - spin.rotation.eulerAngles.z + 360f) % 360f, 2);
		}
	}

	[Fact]
	public void AMovingTargetKeepsTheTouchControlsOff()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			TargetPosition board = GameObject.Find("MovingBoard_1").GetComponent<TargetPosition>();
			Assert.Equal(new Vector3(1.5f, 1.5f, 10f), board.StartPosition);
			Assert.True(Play.Controls);
			// Once the board is marked as moving, the next frame turns the touch controls off.
			board.IsMove = true;
			play.Do("show");
			Assert.False(Play.Controls);
			// Even with the canvas switched on by hand, the next frame turns it off again while
			// the board moves.
			Play.Ui.ControlFreakcanvas.GetComponent<Canvas>().enabled = true;
			play.Do("show");
			Assert.False(Play.Controls);
		}
	}
}

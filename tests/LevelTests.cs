/*
 * Checks play inside a level through Play's commands: choosing the level and weapon, starting,
 * shooting boards, bottles and the string, missing, the star or game-over outcomes decided by
 * bullets or clock, the end-panel buttons, the public fail and complete calls, and the saved
 * prefs. Most tests begin with StartLevel, which plays Level_1 with the default weapon and waits
 * one second. They then wait through bullet time with "wait" commands or Play.Until, which runs at
 * most 30 frames per requested second.
 */
using System;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void ChoosingALevelShowsItsObjectiveAndResetsTheWeapon()
	{
		using (Play play = new Play())
		{
			// From the main menu the level button cannot be reached yet.
			Assert.Contains("no button Level_1", play.Do("click Level_1"));
			GameObject before = Play.Sc.SelectedLevel;
			play.Do("click Btn_Play", "click Level_1");
			Assert.NotSame(before, Play.Sc.SelectedLevel);
			Assert.Equal("Level Number : 1", Play.Text("Txt_LevelNumber"));
			// The objective texts for the brown, gray and golden targets are 10, 20 and 30.
			Assert.Equal(new[] { "10", "20", "30" }, new[] { Play.Text("Txt_BrownTarget"), Play.Text("Txt_GrayTarget"), Play.Text("Txt_GoldenTarget") });
			Assert.Contains("Pnl_Hud", Play.Panels);
			// Choosing a level resets the weapon to index 2.
			Assert.Equal(2, Play.Sc.FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon);
			play.Do("click Btn_SelectWeapon");
			Assert.DoesNotContain("Pnl_SelectLevel", Play.Panels);
			// Each weapon button selects a fixed weapon index, and W1_M1911 gives index 2, the
			// same as the reset value.
			foreach ((string button, int id) in new[] { ("W3_Shotgun", 3), ("W1_M1911", 2), ("W2_M4", 6), ("W4_Ak47", 5), ("W5_Sniper", 7) })
			{
				play.Do("click " + button);
				Assert.Equal(id, Play.Sc.FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon);
			}
		}
	}

	[Fact]
	public void StartingTheLevelLeavesTheHudWithTheClockRunning()
	{
		using (Play play = new Play())
		{
			play.Do("click Btn_Play", "click Level_1", "click Btn_SelectWeapon", "click W3_Shotgun");
			string output = play.Do("click Btn_StartGame", "wait 1");
			Assert.Equal(new[] { "Pnl_Hud", "Pnl_Timer", "Pnl_ShowBullets" }, Play.Panels);
			Assert.Equal("LevelNo 1", Play.Text("Txt_LevelNo"));
			Assert.Equal("  Score : 0/10", Play.Text("Txt_Score"));
			// One second after the start, the clock counted down from 60 reads 00:59, and the
			// score's target of 10 matches the brown objective.
			Assert.Equal("00:59", Play.Text("Txt_MissionTime"));
			Assert.Equal("Bullets : 5/5", Play.Text("Txt_Bullets"));
			Assert.True(Play.Controls);
			// The gameplay music must start before the menu music stops in the printed output.
			Assert.InRange(output.IndexOf("sound starts: GamePlayMusic"), 0, output.IndexOf("sound stops: MenuMusic"));
			Assert.True(Play.Sc.FPSPlayer.activeSelf);
			Assert.False(Play.Frozen);
			Assert.Equal(3, Play.Sc.FPSWeapon.GetComponent<PlayerWeapons>().currentWeapon);
			Assert.Equal(5, Play.Weapon.bulletsLeft);
		}
	}

	[Fact]
	public void ShootingABoardScoresInBulletTime()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			// One shot spends one of five bullets, scores 5 points and saves the high score right
			// away.
			play.Do("shoot Board_1");
			Assert.Equal("Bullets : 4/5", Play.Text("Txt_Bullets"));
			Assert.Equal("5", Play.Text("Txt_ShowScore"));
			Assert.Equal("  Score : 5/10", Play.Text("Txt_Score"));
			Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
			BulletHandler bullet = GameObject.Find("Bullet(Clone)").GetComponent<BulletHandler>();
			Transform camera = bullet.BulletCameraProperties.CameraObj;
			Vector3 cameraStart = camera.position;
			float clock = Play.Ui.missionTime;
			// Bullet time slows time below 0.5 and moves the bullet camera, then the score panel
			// appears with hit sounds and the hit particle at the bullet's hit mark.
			Assert.True(play.Until(() => Time.timeScale < 0.5f));
			Assert.NotEqual(cameraStart, camera.position);
			Assert.True(play.Until(() => Play.Panels.Contains("Pnl_ShowScore")));
			Assert.Contains("sound starts: WoodHit", play.Output);
			Assert.Contains("sound starts: Crowd", play.Output);
			Assert.Equal(bullet.BulletProperties.BulletHitMark.transform.position, GameObject.Find("ParticleForTargets(Clone)").transform.position);
			// The mission clock must not run during bullet time.
			Assert.Equal(clock, Play.Ui.missionTime);
			// The bullet is still active at 1.9 seconds and gone by 2.1, after which the camera is
			// parented to the bullet, time is back to 1 and reloading, the moving board and the
			// controls are restored.
			play.Do("wait 1.9");
			Assert.True(bullet.gameObject.activeSelf);
			play.Do("wait 0.2");
			Assert.False(bullet.gameObject.activeSelf);
			Assert.Same(bullet.transform, camera.parent);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Play.Sc.CanReload);
			Assert.False(Play.Ui.TimeStop);
			Assert.True(GameObject.Find("MovingBoard_1").GetComponent<SplineAnimator>().enabled);
			Assert.True(Play.Controls);
		}
	}

	// A bullet prefab that is no action bullet gets bullet time from the shot, and a camera with one
	// point follows the bullet too.
	[Theory]
	[InlineData(false, 4)]
	[InlineData(true, 1)]
	public void AnyBulletPrefabShootsInBulletTime(bool actionBullet, int cameraPoints)
	{
		using (Play play = new Play())
		{
			// The prefab is changed before the level starts, so the shot in this run uses these
			// settings; children are unparented from the front until cameraPoints remain.
			BulletHandler prefab = Scenes.Bullet.GetComponent<BulletHandler>();
			prefab.BulletProperties.IsActionBullet = actionBullet;
			Transform points = prefab.BulletCameraProperties.CameraPointsHolder;
			while (points.childCount > cameraPoints)
			{
				points.GetChild(0).parent = null;
			}
			play.StartLevel();
			// Both settings must print the same 0.93 time scale as the shot starts.
			Assert.Contains("time scale: 0.93", play.Do("shoot Board_1"));
			Assert.True(play.Until(() => Play.Panels.Contains("Pnl_ShowScore")));
			play.Do("wait 2.1");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Play.Ui.TimeStop);
		}
	}

	[Fact]
	public void ShootingBottlesBreaksThemWithGlassUnlessOnALift()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			// Child 0 is the chunk that a break detaches from the bottle.
			Transform bottle = GameObject.Find("Bottle_1").transform, chunk = bottle.GetChild(0);
			Transform liftChunk = GameObject.Find("LiftBottle_1").transform.GetChild(0);
			string output = play.Do("shoot Bottle_1", "wait 3");
			Assert.Null(chunk.parent);
			Assert.InRange(Vector3.Distance(bottle.position, GameObject.Find("ParticleForBottles(Clone)").transform.position), 0f, 0.5f);
			Assert.Contains("sound starts: GlassBreak", output);
			// A broken bottle is no longer a target, and shooting it spends no bullet, so four
			// remain.
			Assert.Contains("no target Bottle_1", play.Do("shoot Bottle_1"));
			Assert.Equal((4, "Bullets : 4/5"), (Play.Weapon.bulletsLeft, Play.Text("Txt_Bullets")));
			// The lift bottle breaks as well, but with the crowd sound and no glass sound.
			output = play.Do("shoot LiftBottle_1", "wait 3");
			Assert.Null(liftChunk.parent);
			Assert.DoesNotContain("GlassBreak", output);
			Assert.Contains("sound starts: Crowd", output);
		}
	}

	[Fact]
	public void AMissBoosAndShowsTheMissPanelForASecond()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			Vector3 start = Play.Ui.pnl_MissHitStartPosition;
			// The panel is moved off its start first, so the check at the end proves that hiding
			// puts it back at pnl_MissHitStartPosition.
			Play.Ui.pnl_MissHit.transform.position = start + Vector3.up;
			string output = play.Do("miss");
			Assert.Equal("Bullets : 4/5", Play.Text("Txt_Bullets"));
			Assert.Contains("Pnl_MissHit", Play.Panels);
			Assert.DoesNotContain("CrowdBoo", output);
			// The boo comes half a second after the miss, and the panel is gone a second after it.
			Assert.Contains("sound starts: CrowdBoo", play.Do("wait 0.5"));
			Assert.Contains("Pnl_MissHit", Play.Panels);
			play.Do("wait 0.5");
			Assert.DoesNotContain("Pnl_MissHit", Play.Panels);
			Assert.Equal(start, Play.Ui.pnl_MissHit.transform.position);
		}
	}

	[Fact]
	public void ShootingTheStringReleasesBothHangingTargets()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			GameObject rope = GameObject.Find("String_1");
			Transform[] hanging = { GameObject.Find("Hanging_1").transform, GameObject.Find("Hanging_2").transform };
			float[] heights = hanging.Select(h => h.position.y).ToArray();
			// Within a second both targets must be unparented, active, moving down and lower than
			// before.
			play.Do("shoot String_1", "wait 1");
			Assert.False(rope.activeSelf);
			for (int i = 0; i < hanging.Length; i++)
			{
				Assert.Null(hanging[i].parent);
				Assert.True(hanging[i].gameObject.activeInHierarchy);
				Assert.True(hanging[i].GetComponent<TargetMoveDown>().enabled);
				Assert.True(hanging[i].position.y < heights[i]);
			}
		}
	}

	[Fact]
	public void TheGoldenScoreWithBulletsLeftWinsTheGoldenStar()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			// The player walks off; the win takes it back to the wave's point.
			Play.Sc.FPSPlayer.transform.position = new Vector3(2f, 0f, 3f);
			// All four targets reach the golden score of 30 with bullets to spare.
			play.HitAllTargets();
			Assert.True(play.Until(() => Play.Ui.GoldenStarImage.enabled));
			Assert.Equal("30", Play.Text("Txt_Points"));
			Assert.Equal("1/3", Play.Text("Txt_Levels"));
			Slider slider = Play.Object("LevelSlider").GetComponent<Slider>();
			Assert.Equal((1f, 3f), (slider.value, slider.maxValue));
			Assert.Contains("sound starts: Win", play.Output);
			Assert.DoesNotContain("Pnl_Mission", Play.Panels);
			string output = play.Do("wait 3");
			Assert.Contains("Pnl_Mission", Play.Panels);
			Assert.DoesNotContain("Pnl_Hud", Play.Panels);
			// The newline right after GoldenStar means no other star image is listed on that line.
			Assert.Contains("images: GoldenStar" + Environment.NewLine, output);
			Assert.Equal(GameObject.Find("PlayerPos").transform.position, Play.Sc.FPSPlayer.transform.position);
			Assert.Contains("sound starts: MenuMusic", output);
		}
	}

	// Bullets run out below, at and above the pass score: game over, the brown star, the gray star.
	[Theory]
	[InlineData("", null)]
	[InlineData("Bottle_1", "BrownStar")]
	[InlineData("Bottle_1 LiftBottle_1", "GrayStar")]
	public void WhenTheBulletsRunOutTheScoreDecides(string hits, string star)
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			foreach (string target in hits.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				// Waiting 4 seconds after each shot lets bullet time end before the next shot.
				play.Do("shoot " + target, "wait 4");
			}
			while (Play.Weapon.bulletsLeft > 0)
			{
				play.Do("miss");
			}
			// Just under a second after the last bullet no end panel may show yet, and within 4
			// more seconds one must.
			play.Do("wait 0.9");
			Assert.DoesNotContain(Play.Panels, p => p == "Pnl_GameOver" || p == "Pnl_Mission");
			string output = play.Do("wait 4");
			Assert.Equal(star == null, Play.Panels.Contains("Pnl_GameOver"));
			Assert.Equal(star != null, Play.Panels.Contains("Pnl_Mission"));
			Assert.Contains("sound starts: MenuMusic", output);
			// With no star, the concatenation gives "images: " followed by a newline, an empty
			// image list.
			Assert.Contains("images: " + star + Environment.NewLine, output);
			if (star == null)
			{
				Assert.False(Play.Controls);
				// On game over the third AudioSource on the ScManager object is muted.
				Assert.True(Play.Sc.GetComponents<AudioSource>()[2].mute);
			}
		}
	}

	[Theory]
	[InlineData("", "Pnl_GameOver")]
	[InlineData("Bottle_1", "Pnl_Mission")]
	public void WhenTheClockRunsOutTheScoreDecides(string hit, string panel)
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			if (hit != "")
			{
				play.Do("shoot " + hit, "wait 4");
			}
			// After 58 more seconds of waiting no end panel may show yet, and Until gives the
			// clock up to 10 more seconds to decide; a single bottle hit is enough for the mission
			// panel and the brown star.
			play.Do("wait 58");
			Assert.DoesNotContain(Play.Panels, p => p == "Pnl_GameOver" || p == "Pnl_Mission");
			Assert.True(play.Until(() => Play.Panels.Contains(panel)));
			Assert.Equal(hit != "", Play.Ui.BrownStarImage.enabled);
		}
	}

	[Fact]
	public void AfterAWinTheMissionButtonsLeadOn()
	{
		using (Play play = new Play())
		{
			// Each button gets its own run that ends in a golden win.
			play.WinGolden();
			play.Do("click Btn_SelectLevel");
			// Going on to level select stores one unlocked level and leaves a video ad available.
			Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
			Assert.True(HZVideoAd.IsAvailable());
			Assert.Equal(new[] { "Pnl_SelectLevel" }, Play.Panels);
		}
		using (Play play = new Play())
		{
			play.WinGolden();
			play.Do("click Btn_McRestart");
			Play.AssertRestarted();
		}
		using (Play play = new Play())
		{
			play.WinGolden();
			play.Do("click Btn_Menu");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
		}
	}

	[Fact]
	public void AfterAGameOverTheButtonsRestartOrLeave()
	{
		using (Play play = new Play())
		{
			play.LoseByBullets();
			play.Do("click Btn_GORestart");
			Play.AssertRestarted();
			// After the restart, a win must still return the player to PlayerPos, so the restart
			// rebuilt the normal win path.
			Play.Sc.FPSPlayer.transform.position = new Vector3(2f, 0f, 3f);
			play.HitAllTargets();
			Assert.True(play.Until(() => Play.Panels.Contains("Pnl_Mission")));
			Assert.Equal(GameObject.Find("PlayerPos").transform.position, Play.Sc.FPSPlayer.transform.position);
		}
		using (Play play = new Play())
		{
			play.LoseByBullets();
			play.Do("click Btn_GoMainMenu");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
			// From game over, the main menu freezes the player, and waiting past the clock brings
			// up no end panel.
			Assert.True(Play.Frozen);
			play.Do("wait 61");
			Assert.Equal(new[] { "Pnl_MainMenu" }, Play.Panels);
		}
	}

	[Fact]
	public void ThePublicCallsFailCompleteAndRestore()
	{
		using (Play play = new Play())
		{
			play.StartLevel();
			// A fail followed by a time-over shows no game-over panel 3 seconds later; a further
			// fail shows it between 1.9 and 3.1 seconds.
			Play.Sc.FnMissionFail();
			play.Do("wait 1.5");
			Play.Sc.FnTimeOver();
			play.Do("wait 3");
			Assert.DoesNotContain("Pnl_GameOver", Play.Panels);
			Play.Sc.FnMissionFail();
			play.Do("wait 1.9");
			Assert.DoesNotContain("Pnl_GameOver", Play.Panels);
			play.Do("wait 1.2");
			Assert.Contains("Pnl_GameOver", Play.Panels);
			// FncMissionComplete shows the mission panel at once, and FnGORestart puts hit points
			// back to StartHitPoints.
			Play.Ui.FncMissionComplete(true, 0, 0);
			Assert.Contains("Pnl_Mission", Play.Panels);
			FPSPlayer player = Play.Sc.FPSPlayer.GetComponent<FPSPlayer>();
			player.hitPoints = 1f;
			Play.Ui.FnGORestart();
			Assert.Equal(player.StartHitPoints, player.hitPoints);
		}
	}

	[Fact]
	public void HighScoreAndUnlockedLevelsOutlastARun()
	{
		using (Play play = new Play())
		{
			play.WinGolden();
			play.Do("click Btn_SelectLevel");
		}
		// The first run writes HighScore=30 to PrefsFile, and keepPrefs: true keeps the file so
		// the second run reads both values back.
		Assert.Contains("HighScore=30", File.ReadAllText(Play.PrefsFile));
		using (Play play = new Play(keepPrefs: true))
		{
			Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
		}
	}
}

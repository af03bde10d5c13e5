using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game in this process, through the example's scenes and commands, its output kept.
public sealed class Play : IDisposable
{
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
	readonly StringWriter output = new StringWriter(), log = new StringWriter();
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	public readonly Host Host = new Host();

	public Play(bool keepPrefs = false, bool start = true)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		if (!keepPrefs)
		{
			File.Delete(PrefsFile);
		}
		Engine.Reset();
		Console.SetOut(output);
		Console.SetError(log);
		if (start)
		{
			Host.Start();
		}
	}

	public string Output { get { return output.ToString(); } }

	// Runs the commands and returns what they printed; no script may have failed on the way.
	public string Do(params string[] commands)
	{
		return Printed(() => Array.ForEach(commands, c => Host.Command(c)));
	}

	public string Printed(Action action)
	{
		int from = output.GetStringBuilder().Length;
		action();
		Assert.DoesNotContain("Error:", log.ToString());
		return Output.Substring(from);
	}

	// Runs frames until the condition holds, for at most that many seconds.
	public bool Until(Func<bool> condition, float seconds = 10f)
	{
		for (int i = 0; i < seconds * 30f && !condition(); i++)
		{
			Engine.Frame();
		}
		return condition();
	}

	public void StartLevel()
	{
		Do("click Btn_Play", "click Level_1", "click Btn_SelectWeapon", "click Btn_StartGame", "wait 1");
	}

	public void WinGolden()
	{
		StartLevel();
		HitAllTargets();
		Assert.True(Until(() => Panels.Contains("Pnl_Mission")));
	}

	public void HitAllTargets()
	{
		Do("shoot Bottle_1", "wait 4", "shoot LiftBottle_1", "wait 4", "shoot Board_1", "wait 4", "shoot MovingBoard_1");
	}

	public void LoseByBullets()
	{
		StartLevel();
		Do("miss", "miss", "miss", "miss", "miss", "wait 1.5");
		Assert.Contains("Pnl_GameOver", Panels);
	}

	// The level runs again from the start: the clock from the level time, no score, full bullets.
	public static void AssertRestarted()
	{
		Assert.InRange(Ui.missionTime, 59.5f, 60f);
		Assert.False(Ui.TimeStop);
		Assert.Equal("  Score : 0/10", Text("Txt_Score"));
		Assert.Equal(5, Weapon.bulletsLeft);
		Assert.Equal("Bullets : 5/5", Text("Txt_Bullets"));
		Assert.Contains("Pnl_Hud", Panels);
		Assert.True(Controls);
	}

	public static UiManager Ui { get { return GenericSingleton<UiManager>.Instance; } }

	public static ScManager Sc { get { return GenericSingleton<ScManager>.Instance; } }

	public static GameObject Object(string name) { return Engine.SceneObjects.First(g => g.name == name); }

	public static string[] Panels { get { return Host.Panels(); } }

	public static string Text(string name) { return Host.TextOf(Object(name)); }

	public static bool Controls { get { return Ui.ControlFreakcanvas.GetComponent<Canvas>().enabled; } }

	public static WeaponBehavior Weapon { get { return Sc.FPSWeapon.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent; } }

	public static bool Frozen
	{
		get { return (Sc.FPSPlayer.GetComponent<Rigidbody>().constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition; }
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Console.SetError(stderr);
	}
}

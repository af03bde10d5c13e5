using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part that a person plays through: commands between frames, and the screen after each.
public class Host
{
	public void Start()
	{
		Scenes.Build();
		SceneManager.LoadScene(0);
		// The Loading scene loads, its spinner starts the Game scene, and the Game scene starts.
		Frames(3);
		Show();
	}

	// Handles one command, runs one frame and prints the screen; false when the game is to end.
	public bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (verb)
		{
			case "click": Click(arg); break;
			case "shoot": Shoot(arg); break;
			case "miss": Shoot(null); break;
			case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 30f)); break;
			case "key" when arg == "escape": Engine.PressKey(KeyCode.Escape); break;
			case "focus" when arg == "on" || arg == "off": Engine.Broadcast("OnApplicationFocus", arg == "on"); break;
			case "suspend": Engine.Broadcast("OnApplicationPause", true); break;
			case "resume": Engine.Broadcast("OnApplicationPause", false); break;
			case "scene": SceneManager.LoadScene(arg); break;
			case "show": break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + line); return true;
		}
		Frames(1);
		Show();
		return !Engine.QuitRequested;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Frame();
		}
	}

	static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go ? go.GetComponent<Button>() : null;
		if (button && button.interactable)
		{
			button.onClick.Invoke();
		}
		else
		{
			Console.WriteLine("no button " + name);
		}
	}

	// The first-person kit's shot: at the active target of that name with something left to hit, or at
	// nothing for a miss.
	static void Shoot(string targetName)
	{
		GameObject target = targetName == null ? null : Engine.SceneObjects.FirstOrDefault(g =>
			g.name == targetName && g.tag == "Target" && g.activeInHierarchy && g.GetComponentInChildren<Collider>());
		if (targetName != null && !target)
		{
			Console.WriteLine("no target " + targetName);
			return;
		}
		UiManager ui = GenericSingleton<UiManager>.Instance;
		Transform weaponHolder = GenericSingleton<ScManager>.Instance.FPSWeapon.transform;
		WeaponBehavior weapon = weaponHolder.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent;
		if (weapon.bulletsLeft <= 0)
		{
			Console.WriteLine("no bullets");
			return;
		}
		weapon.bulletsLeft--;
		ui.FnShowBulletsNumber(weapon.bulletsLeft, LevelHandler.instance.NumberOfBullets);
		if (!target)
		{
			ui.StartCoroutine(ui.FnHideMissHitPnl());
			return;
		}
		Collider collider = target.GetComponentInChildren<Collider>();
		Vector3 from = weaponHolder.position;
		Vector3 direction = (collider.transform.position - from).normalized;
		Quaternion facing = Quaternion.Euler(-(float)(Math.Asin(direction.y) * 180 / Math.PI),
			(float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI), 0f);
		BulletHandler bullet = UnityEngine.Object.Instantiate(Scenes.Bullet, from, facing).GetComponent<BulletHandler>();
		// The ray meets the collider's near side.
		Vector3 hitPoint = collider.transform.position - direction * 0.1f;
		GameObject mark = bullet.BulletProperties.BulletHitMark;
		mark.transform.parent = null;
		mark.transform.position = hitPoint;
		bullet.FncShowHitMark(mark, false);
		bullet.FnHit(new RaycastHit { point = hitPoint, collider = collider });
		bullet.FncFireActionBullet();
		TargetCountScore score = target.GetComponent<TargetCountScore>();
		if (score)
		{
			score.FnCountTarget();
		}
		StringDamage stringDamage = target.GetComponent<StringDamage>();
		if (stringDamage)
		{
			stringDamage.IsDamage = true;
		}
	}

	// The active panels, the images shown, each active text as `name: text`, and the time scale.
	public static void Show()
	{
		Console.WriteLine("panels: " + string.Join(" ", Panels()));
		Console.WriteLine("images: " + string.Join(" ", Engine.SceneObjects.Where(g => g.activeInHierarchy)
			.Select(g => g.GetComponent<Image>()).Where(image => image && image.enabled).Select(image => image.name)));
		foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy && TextOf(g) != null))
		{
			Console.WriteLine(g.name + ": " + TextOf(g));
		}
		Console.WriteLine("time scale: " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
	}

	public static string[] Panels()
	{
		return Engine.SceneObjects.Where(g => g.activeInHierarchy && g.name.StartsWith("Pnl_")).Select(g => g.name).ToArray();
	}

	// The text of a Text or TMP_Text on the object; null when it has neither.
	public static string TextOf(GameObject g)
	{
		Text text = g.GetComponent<Text>();
		TMP_Text tmp = g.GetComponent<TMP_Text>();
		return text ? text.text : tmp ? tmp.text : null;
	}
}

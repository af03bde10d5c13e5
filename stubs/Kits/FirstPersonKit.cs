// Stand-in for the first-person kit (not the kit): the player, its weapons, mouse look, input control and
// teleport, with only the members that the game's scripts and the console host call. No input is read:
// the console host does the shooting.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100f;
	public float StartHitPoints = 100f;

	public void FncReset()
	{
		hitPoints = StartHitPoints;
	}
}

// The weapons are this object's children, in index order.
public class PlayerWeapons : MonoBehaviour
{
	public int currentWeapon;

	public WeaponBehavior CurrentWeaponBehaviorComponent
	{
		get { return transform.GetChild(currentWeapon).GetComponent<WeaponBehavior>(); }
	}

	// Takes that weapon in hand, the others put away.
	public void FncTakeDefaultWeapon(int weaponId)
	{
		currentWeapon = weaponId;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(i == weaponId);
		}
	}

	// Each weapon gets the running level's bullets, with no reserve ammo, and the HUD shows them.
	public void GiveAllWeaponsAndAmmo()
	{
		int bullets = LevelHandler.instance.NumberOfBullets;
		SetAmmo(bullets);
		GenericSingleton<UiManager>.Instance.FnShowBulletsNumber(bullets, bullets);
	}

	public void FncRemoveAllWeaponsAndAmmo()
	{
		SetAmmo(0);
	}

	public void FncReset()
	{
		FncTakeDefaultWeapon(currentWeapon);
	}

	void SetAmmo(int bullets)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			WeaponBehavior weapon = transform.GetChild(i).GetComponent<WeaponBehavior>();
			weapon.bulletsLeft = bullets;
			weapon.ammo = 0;
		}
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public int ammo;
	public AudioSource otherfx;
}

// On the camera: the look is reset to straight ahead.
public class SmoothMouseLook : MonoBehaviour
{
	public void FncReset()
	{
		transform.localRotation = Quaternion.identity;
	}
}

public class InputControl : MonoBehaviour
{
	public bool UseNavMeshAgent;
	public bool IsFollowAiBot;

	public void FnMoveToNextTarget(Vector3 point)
	{
		transform.position = point;
	}
}

// On the camera, whose parent is the player.
public class MovePlayerAndCamera : MonoBehaviour
{
	public void FncReset()
	{
		transform.localRotation = Quaternion.identity;
	}

	public void FncChangePlayerPosRot(Transform point, float yaw, float pitch)
	{
		transform.parent.position = point.position;
		transform.parent.rotation = Quaternion.Euler(0f, yaw, 0f);
		transform.localRotation = Quaternion.Euler(pitch, 0f, 0f);
	}
}

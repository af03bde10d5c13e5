using UnityEngine;

/// <summary>
/// Zero-based level id of a level button, read by UiManager.FnLevelBtnPress.
/// </summary>
public class ButtonIdHandler : MonoBehaviour
{
	public int ButtonId;
}

using UnityEngine;

/// <summary>
/// Base of a behaviour that the scene holds once; Instance finds it on first use, and again after a
/// scene load has destroyed the one found.
/// </summary>
public class GenericSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}

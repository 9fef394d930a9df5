using UnityEngine;

/// <summary>
/// The level's manager: gives the player's transform to objects that follow it.
/// </summary>
public class ShootManager : MonoBehaviour {

	public static ShootManager instance;

	public Transform playerTransform;

	void Awake()
	{
		instance = this;
	}
}

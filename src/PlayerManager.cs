using UnityEngine;

/// <summary>
/// The player's items in the level: shields left and whether one is in use.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public static PlayerManager instance;

	public int numberOfShield;

	public bool usingShield;

	void Awake()
	{
		instance = this;
	}
}

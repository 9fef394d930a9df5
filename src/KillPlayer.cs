using UnityEngine;

/// <summary>
/// Kills the player when the trigger box on this game object fires.
/// </summary>
public class KillPlayer : MonoBehaviour {
	void Start () {
		TriggerBox tb = gameObject.GetComponent<TriggerBox>();
		if(tb != null)
			tb.triggerSignals = CustomTrigger;
	}

	void CustomTrigger(string tag, GameObject other)
	{
		PlayerShoot.instance.Kill();
	}
}

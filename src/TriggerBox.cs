using UnityEngine;

/// <summary>
/// Passes each collider entering this trigger on to triggerSignals, with the collider's tag and
/// game object.
/// </summary>
public class TriggerBox : MonoBehaviour {

	public delegate void TriggerSignal(string tag, GameObject other);

	public TriggerSignal triggerSignals;

	void OnTriggerEnter(Collider other)
	{
		if (triggerSignals != null)
		{
			triggerSignals(other.tag, other.gameObject);
		}
	}
}

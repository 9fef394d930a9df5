/*
 * Shows a spark under the player's Effect child and switches PlayerShoot's hand-rail state while a
 * collider with Player in its tag overlaps this trigger. OnDisable repeats the exit steps if the
 * player is still on it.
 */
using UnityEngine;

public class SkateSlideAnimation : MonoBehaviour
{
	private bool isPlayerOn;

	private string kFxSparkPrefab;

	private GameObject fxSpark;

	private GameObject effect;

	private void Start()
	{
		kFxSparkPrefab = "fx_spark";
		effect = GenericHelper.FindChildByName(PlayerShoot.instance.gameObject, "Effect", true);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag.Contains("Player"))
		{
			if (fxSpark == null)
			{
				fxSpark = Spawner.Spawn(kFxSparkPrefab, Vector3.zero, Quaternion.identity);
				// Passing false keeps the zero local position, so the spark sits at Effect's
				// origin.
				fxSpark.transform.SetParent(effect.transform, false);
			}
			fxSpark.SetActive(true);
			isPlayerOn = true;
			PlayerShoot.instance.OnHandRail();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag.Contains("Player"))
		{
			Spawner.Kill(fxSpark);
			isPlayerOn = false;
			PlayerShoot.instance.OffHandRail();
		}
	}

	private void OnDisable()
	{
		if (PlayerShoot.instance.GetPlayerAnimator() && isPlayerOn)
		{
			Spawner.Kill(fxSpark);
			isPlayerOn = false;
			PlayerShoot.instance.OffHandRail();
		}
	}
}

using UnityEngine;

[AddComponentMenu ("Player/Forward With Player")]
public class ForwardWithPlayer : MonoBehaviour {

	Transform _transform;

	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {

		// Copies only the player's z, so the object keeps its own x and y. Skipped while either
		// reference is missing.
		if (ShootManager.instance != null && ShootManager.instance.playerTransform != null) {
			_transform.position = new Vector3 (_transform.position.x, _transform.position.y, 
			                                   ShootManager.instance.playerTransform.position.z);
		}
	
	}


}

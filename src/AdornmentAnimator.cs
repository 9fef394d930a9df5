/*
 * Drives the animators of a set of adornment models together. Awake caches one Animator per model,
 * and SetIdle or SetSkateSliderWeight then set the same bool parameter on every cached animator
 * that exists. Slider changes apply only when isSliderAdorn is set.
 */
using UnityEngine;

public class AdornmentAnimator : MonoBehaviour {

	public GameObject[] adornModel = null;
	public bool isSliderAdorn = false;

	private Animator[] mAnimator = null;
	
	private readonly int ISIDLE   = Animator.StringToHash ("IsIdle");
	private readonly int ISSLIDER = Animator.StringToHash ("IsSlider");


	void Awake() 
	{
		if (adornModel != null) {
			// The cache is indexed like adornModel, so a missing model or Animator leaves a null
			// slot that the setters skip.
			mAnimator = new Animator[adornModel.Length];
			for(int i=0;i<mAnimator.Length;i++) GetAnimator (adornModel[i], ref mAnimator[i]);
		}
	}
	
	private void GetAnimator (GameObject model, ref Animator animator)
	{
		if (model) {
			if (null == animator) {
				animator = model.GetComponent <Animator>();
			}
			if (!animator) {
				Debug.LogError ("Can't find player's animator component!");
			}
		} else {
			Debug.LogError ("Can't find player's model!");		
		}
	}

	public void SetIdle(bool value)
	{
		if (mAnimator != null) {
			foreach(Animator a in mAnimator) {
				if (a) a.SetBool (ISIDLE, value);
			}
		}
	}

	public void SetSkateSliderWeight(bool value)
	{
		if(!isSliderAdorn) return;

		if (mAnimator != null) {
			foreach(Animator a in mAnimator) {
				if (a) a.SetBool (ISSLIDER, value);
			}
		}
	}


}

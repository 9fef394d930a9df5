/*
 * At Start, wraps this object's Animator controller in an override controller to swap in clips.
 * Each non-null clip replaces the original clip of the same name. A clip whose name contains
 * "Costume" also replaces every original clip whose name contains "Costume", so a later such clip
 * in the array wins.
 */
using UnityEngine;


public class AnimationClipReplacement : MonoBehaviour
{

	public AnimationClip[] Animations;
	private Animator mAnimator;
	AnimatorOverrideController aoc = new AnimatorOverrideController();

    void Start()
    {
        mAnimator = this.gameObject.GetComponent<Animator>();

        if (mAnimator)
        {
            aoc.runtimeAnimatorController = mAnimator.runtimeAnimatorController;

            foreach(AnimationClip clip in Animations)
            {
                if (clip != null)
                {
                    aoc[clip.name] = clip;
                }

                if (clip != null && clip.name.Contains("Costume"))
                {
                    foreach (AnimationClipPair clipPair in aoc.clips)
                    {
                        if (clipPair.originalClip.name.Contains("Costume"))
                        {
                            aoc[clipPair.originalClip.name] = clip;
                        }
                    }
                }
            }

            // The overrides take effect only once the override controller is assigned back, after
            // all replacements are set.
            mAnimator.runtimeAnimatorController = aoc;
        }
    }
}

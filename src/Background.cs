using UnityEngine;

/// <summary>
/// The menu background: its child "Cloud" carries the cloud tween (left disabled until played).
/// </summary>
public class Background : MonoBehaviour
{
    public static Background share;

    private UITweener cloud;

    void Awake()
    {
        share = this;
        cloud = GenericHelper.FindChildByName(gameObject, "Cloud").GetComponent<UITweener>();
    }

    public void PlayForwardCloud()
    {
        cloud.PlayForward();
    }

    public void PlayReverseCloud()
    {
        cloud.PlayReverse();
    }
}

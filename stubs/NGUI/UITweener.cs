// Stand-in for NGUI's UITweener, TweenPosition and TweenAlpha (the UI plug-in): a value eased from `from` to `to` over `duration` seconds.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays while enabled: each Update moves the factor by Time.deltaTime / duration (forward or back) and samples it.
/// At the end it disables itself, runs onFinished and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    [System.NonSerialized]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;

    /// <summary>Back to the start of the current direction, sampled.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor);
    }

    public void PlayForward()
    {
        mDirection = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1;
        enabled = true;
    }

    /// <summary>Makes the callback the only onFinished delegate.</summary>
    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, del);
    }

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + step * mDirection);
        Sample(mFactor);
        if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished);
            }
        }
    }

    /// <summary>Applies the value at factor f (0 = from, 1 = to).</summary>
    protected abstract void Sample(float f);
}

/// <summary>Moves its transform's localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = from * (1f - f) + to * f;
    }
}

/// <summary>Fades the alpha of the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * f;
    }
}

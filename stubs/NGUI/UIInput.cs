// Stand-in for NGUI's UIInput, UIPopupList and UISlider (the UI plug-in): input controls holding a value.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A text box. Setting a different value runs the onChange delegates.</summary>
public class UIInput : MonoBehaviour
{
    [System.NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>A drop-down list; the game only holds a reference to it.</summary>
public class UIPopupList : MonoBehaviour
{
}

/// <summary>A slider or progress bar, value from 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
    public float value;
}

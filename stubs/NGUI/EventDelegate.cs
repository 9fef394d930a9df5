// Stand-in for NGUI's EventDelegate (the UI plug-in): a callback kept in a list and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>Runs the callback, if there is one.</summary>
    public void Execute()
    {
        if (mCallback != null) mCallback();
    }

    /// <summary>Appends a callback to the list and returns its delegate.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>Runs every delegate of the list, in order (over a copy, so a callback may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}

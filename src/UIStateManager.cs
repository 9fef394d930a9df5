using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the MainMenu UI root: opens one screen at a time from the prefabs
/// UI/Prefab/UIprefab/&lt;name&gt; and shows the common bar (child "Common" with the labels
/// "LabelGold", "LabelDiamond" and "LabelEnergy").
/// </summary>
public class UIStateManager : MonoBehaviour
{
    public static UIStateManager share;

    private GameObject current;
    private string currentName;
    private List<string> history = new List<string>();

    private GameObject common;
    private UILabel labelGold;
    private UILabel labelDiamond;
    private UILabel labelEnergy;

    void Awake()
    {
        share = this;
        SceneState.mUIRoot = gameObject;
        common = GenericHelper.FindChildByName(gameObject, "Common");
        labelGold = GenericHelper.FindChildWidgetByName<UILabel>(common, "LabelGold");
        labelDiamond = GenericHelper.FindChildWidgetByName<UILabel>(common, "LabelDiamond");
        labelEnergy = GenericHelper.FindChildWidgetByName<UILabel>(common, "LabelEnergy");
    }

    void Start()
    {
        ShowCommon(true);
        // A day not yet signed opens attendance first.
        if (ServerTime.CurrentSecond > ServerTime.TodayEndTime(GameDataMng.UserInfo.LastLoginTime))
        {
            ToAttendance();
        }
        else
        {
            ToStateMainMenu();
        }
    }

    /// <summary>
    /// Opens the screen and closes the current one, which goes into the history (unless it is
    /// reopened).
    /// </summary>
    public void ToState(string name)
    {
        if (current != null && currentName != name)
        {
            history.Add(currentName);
        }
        Open(name);
    }

    /// <summary>
    /// Goes back to the screen open before the current one.
    /// </summary>
    public void ToStateLast()
    {
        string name = history[history.Count - 1];
        history.RemoveAt(history.Count - 1);
        Open(name);
    }

    private void Open(string name)
    {
        if (current != null)
        {
            Destroy(current);
        }
        current = NGUITools.AddChild(gameObject, Resources.Load("UI/Prefab/UIprefab/" + name) as GameObject);
        currentName = name;
        foreach (SceneState state in current.GetComponentsInChildren<SceneState>(true))
        {
            state.mStateParent = this;
        }
    }

    public void ToAttendance()
    {
        ToState("StateAttendance");
    }

    public void ToStateHomePage()
    {
        ToState("StateHomePage");
    }

    public void ToStateMainMenu()
    {
        ToState("StateMainMenu");
    }

    public void ToStateChallenge()
    {
        ToState("StateChallenge");
    }

    /// <summary>
    /// tab: the charge screen's page (that screen is outside this code).
    /// </summary>
    public void ToStateCharge(int tab)
    {
        ToState("StateCharge");
    }

    public void ToStateDecoration()
    {
        ToState("StateDecoration");
    }

    /// <summary>
    /// Shows or hides the common bar, with fresh gold, diamonds and energy (finite energy while
    /// GameRuntimeData.showEnergyFinite).
    /// </summary>
    public void ShowCommon(bool show)
    {
        common.SetActive(show);
        labelGold.text = GameDataMng.UserInfo.Gold.ToString();
        labelDiamond.text = GameDataMng.UserInfo.Diamond.ToString();
        labelEnergy.text = (GameRuntimeData.showEnergyFinite ? GameDataMng.UserInfo.energyFinite : EnergyHelper.Energy).ToString();
    }
}

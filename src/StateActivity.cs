/*
 * Shows the activity screen as a row of title buttons and a content panel. Start groups the user's
 * activity missions by activity number and centers the title grid on the first button. Each
 * centering rebuilds the content for the centered button. Starting a drag hides every button's
 * edge effect, and ContentInit shows it again on the centered button along with the matching page
 * point. The return button plays the cloud animation in reverse and goes to the home page.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateActivity : SceneState
{
    public List<GameObject> buttons = new List<GameObject>();
    public List<GameObject> point = new List<GameObject>();
    public Dictionary<int, List<ActivityInfo>> activityInfoList = new Dictionary<int, List<ActivityInfo>>();
    GameObject content;
    GameObject buttonReture;
    GameObject gridTitle;
    GameObject gridItem;
    GameObject curCenter;
    UIActivity activityScr;

    void Start()
    {
        GameObject scaleRoot = GenericHelper.FindChildByName(gameObject, "AnchorScale");
        GenericHelper.IpadScale(scaleRoot, false);
        UIStateManager.share.ShowCommon(true);
        Background.share.PlayForwardCloud();
        activityInfoList.Clear();
        InitActivityInfoList();
        gridTitle = GenericHelper.FindChildByName(gameObject, "GridTitle");
        gridTitle.GetComponent<UIGrid>().Reposition();
        buttonReture = GenericHelper.FindChildByName(gameObject, "ReturnButton");
        content = GenericHelper.FindChildByName(gameObject, "Content");
        gridTitle.GetComponent<UICenterOnChild>().CenterOn(buttons[0].transform);
        gridTitle.GetComponent<UICenterOnChild>().onCenter = delegate { ContentInit(); };

        UIScrollView scrollView = gridTitle.transform.parent.GetComponent<UIScrollView>();
        scrollView.onDragStarted = SetDragStarted;
        UIEventListener.Get(buttonReture).onClick = delegate { OnButtonReturn(); };
        SetDragStarted();
    }

    void SetDragStarted()
    {
        foreach (GameObject item in buttons)
        {
            GameObject fxCenter = GenericHelper.FindChildByName(item, "fx_ui_edge");
            fxCenter.SetActive(false);
        }
    }
    void InitActivityInfoList()
    {
        int activityCount = GameDataMng.GameInfo.ActivityConfigs.Count;
        // Missions are grouped under keys 1 to the number of activity configs, by mission key /
        // 100. For example, mission 305 goes in group 3. Missions whose key / 100 falls outside
        // that range are left out.
        for (int i = 1; i <= activityCount; i++)
        {
            List<ActivityInfo> activityInfo = new List<ActivityInfo>();
            foreach (KeyValuePair<int, ActivityInfo> item in GameDataMng.UserInfo.activityMissionList)
            {
                int k = item.Key / 100;
                if (k == i)
                {
                    activityInfo.Add(item.Value);
                }
            }
            activityInfoList.Add(i, activityInfo);
        }

        GameRuntimeData.signInfos.Clear();
        // The list in group 7 itself becomes GameRuntimeData.signInfos. The previous list is
        // cleared before it is replaced.
        GameRuntimeData.signInfos = activityInfoList[7];
    }

    void SetFx()
    {
        GameObject fxCenter = GenericHelper.FindChildByName(curCenter, "fx_ui_edge");
        fxCenter.SetActive(true);
    }
    int GetCurButtonID()
    {
        // Returns the button's 1-based position, matched by name, or 0 when no button matches. The
        // value is used both as the activityInfoList key and as point[index - 1].
        for (int i = 0; i < buttons.Count; i++)
        {
            if (curCenter.name == buttons[i].name)
            {
                return i + 1;
            }
        }
        return 0;

    }

    void ContentInit()
    {
        // Centering the same button again only relights its effect and skips the content rebuild.
        if (curCenter == gridTitle.GetComponent<UICenterOnChild>().centeredObject)
        {
            SetFx();
            return;
        }
        curCenter = gridTitle.GetComponent<UICenterOnChild>().centeredObject;
        SetFx();
        // All content children are hidden before UIActivity.Init fills the panel for the new
        // activity.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            content.transform.GetChild(i).gameObject.SetActive(false);
        }
        int index = GetCurButtonID();
        InitActivitycontent(index);

        for (int i = 0; i < point.Count; i++)
        {

            point[i].SetActive(false);

        }
        point[index - 1].SetActive(true);
    }
    void InitActivitycontent(int index)
    {
        activityScr = content.GetComponent<UIActivity>();
        activityScr.Init(activityInfoList[index]);
    }

    private void OnButtonReturn()
    {
        UIStateManager.share.ShowCommon(true);
        Background.share.PlayReverseCloud();
        UIStateManager.share.ToStateHomePage();
    }
}

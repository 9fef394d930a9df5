/*
 * Shows the sign-in reward grid. SetSignIn marks the days before the current sign-in day as
 * claimed and highlights the current day, keeping its LoginInfo and flag. It then fills each day's
 * icon and count from the reward config. Start checks whether a sign-in is due, which is when the
 * current second is past TodayEndTime of the last login, and shows either the sign-in button or
 * the full button. OnSignin grants the day's reward, resets the daily missions and the treasure
 * count, saves, and reloads the attendance state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///	Sample state handler: Notice state
/// </summary>
public class StateAttendance : SceneState
{
    public GameObject buttonSignin;
    private GameObject mGameObject;
    private GameObject btn_full;
    private LoginInfo todayInfo;
    private GameObject getFlag;

    public void Start()
    {
        mGameObject = gameObject;
        FillLoginReward();
        btn_full = GenericHelper.FindChildByName(mGameObject, "ButtonAll");
        UIEventListener.Get(btn_full).onClick = delegate { ToSceneNotice(); };
        // This repeats the check made in FillLoginReward.
        bool canSignIn = ServerTime.CurrentSecond > ServerTime.TodayEndTime(GameDataMng.UserInfo.LastLoginTime);
        DelegateAction(canSignIn);
    }

    /// <summary>
    /// signIn.
    /// </summary>
    private void DelegateAction(bool canSignIn)
    {
        // Already signed in today: the current day's flag and the close button are shown, and the
        // sign-in button is hidden.
        if (todayInfo != null && canSignIn == false)
        {
            getFlag.SetActive(true);
            btn_full.SetActive(true);
            buttonSignin.SetActive(false);
        }
        else
        {
            btn_full.SetActive(false);
            buttonSignin.SetActive(true);
        }
        UIEventListener.Get(buttonSignin).onClick = OnSignin;
    }

    /// <summary>
    /// SignIn
    /// </summary>
    private void SetSignIn(bool canSignIn, int signDay)
    {
        // When no sign-in is due, signDay steps back one so that the highlighted day is the one
        // just claimed, and 0 wraps to 6. For example, SignInDays 3 highlights Day3 instead of
        // Day4, and SignInDays 0 highlights Day7.
        if (canSignIn == false)
        {
            if (signDay == 0)
            {
                signDay = 6;
            }
            else
            {
                signDay--;
            }
        }
        foreach (KeyValuePair<int, LoginInfo> item in GameDataMng.UserInfo.loginInfos)
        {
            string strKey = "Day" + item.Key;
            int key = item.Key;
            GameObject go = GenericHelper.FindChildByName(mGameObject, strKey);
            GameObject goMask = GenericHelper.FindChildByName(go, "mask");
            GameObject goIcon = GenericHelper.FindChildByName(go, "image");
            GameObject goNumber = GenericHelper.FindChildByName(go, "number");
            GameObject goFlag = GenericHelper.FindChildByName(go, "flag");
            GameObject goSelect = GenericHelper.FindChildByName(go, "Select");
            GameObject goEffect = GenericHelper.FindChildByName(go, "effect");
            // For example, with signDay 2, Day1 and Day2 show as claimed, Day3 is highlighted, and
            // later days show only their effect.
            if (key < signDay + 1)
            {
                goFlag.SetActive(true);
                goMask.SetActive(true);
                goSelect.SetActive(false);
                goEffect.SetActive(false);
            }
            else if (key == signDay + 1)
            {
                todayInfo = item.Value;
                //领取过显示勾勾
                goFlag.SetActive(canSignIn == false);
                goMask.SetActive(false);
                goSelect.SetActive(true);
                goEffect.SetActive(true);
                getFlag = goFlag;
            }
            else
            {
                goFlag.SetActive(false);
                goMask.SetActive(false);
                goSelect.SetActive(false);
                goEffect.SetActive(true);
            }
            LoginRewordConfig config;
            // With no reward config for the day, that day's icon and number are left as they are.
            // With no item config, only the icon is hidden.
            if (GameDataMng.GameInfo.LoginRewardConfig.TryGetValue(key, out config) && config != null)
            {
                ItemConfig itemConfig;
                if (GameDataMng.GameInfo.ItemConfig.TryGetValue(config.ItemID, out itemConfig) && itemConfig != null)
                {
                    goIcon.GetComponent<UISprite>().spriteName = itemConfig.Image;
                }
                else
                {
                    goIcon.SetActive(false);
                }

                goNumber.GetComponent<UILabel>().text = "x" + config.Num;
            }
        }
    }


    private void FillLoginReward()
    {
        int signDay = GameDataMng.UserInfo.SignInDays;
        bool canSignIn = ServerTime.CurrentSecond > ServerTime.TodayEndTime(GameDataMng.UserInfo.LastLoginTime);
        SetSignIn(canSignIn, signDay);
    }


    public void OnSignin(GameObject go)
    {
        buttonSignin.SetActive(false);

        LoginRewordConfig loginConfig;

        // The reward is granted only when the day has a config, while the mission reset below
        // always runs.
        if (GameDataMng.GameInfo.LoginRewardConfig.TryGetValue(todayInfo.Day, out loginConfig) && loginConfig != null)
        {
            UserInfoUtil.SignIn(todayInfo.Day);
            UserInfoUtil.AddItem(loginConfig.ItemID, loginConfig.Num);
            getFlag.SetActive(true);
            RewardShow reward = RewardShow.Create(mGameObject);
            // ToSceneNotice is passed to the reward popup as its callback.
            reward.Init(ToSceneNotice);
            reward.AddItem(loginConfig.ItemID, loginConfig.Num);
            if (loginConfig.ItemID == 2)
            {
                TalkingDataHelper.OnReward(loginConfig.Num, "签到奖励");
            }
            reward.ShowReward();
        }

        // Each id still in checkMissionList is reported to analytics as a failed mission, with its
        // description.
        if (GameDataMng.UserInfo.checkMissionList.Count > 0)
        {
            int missionCount = GameDataMng.UserInfo.checkMissionList.Count;
            for (int i = 0; i < missionCount; i++)
            {
                int id = GameDataMng.UserInfo.checkMissionList[i];
                TalkingDataHelper.OnFailedMission(GameDataMng.UserInfo.userMissions[id].GetDesc(), "过时");
            }
        }

        // 重置三个任务
        GameDataMng.UserInfo.missionList.Clear();
        int missionNumber = GameDataMng.UserInfo.userMissions.Count;
        // User missions are read with keys 1 through Count.
        for (int i = 1; i <= missionNumber; i++)
        {
            GameDataMng.UserInfo.userMissions[i].Completion = 0;
        }
        GameDataMng.UserInfo.missionFinishNumber = 0;
        // 重设宝箱开启次数
        GameDataMng.UserInfo.normalTreasureTimes = GameDataMng.GameInfo.treasureConfig[1001].buyingTimes;

        UserInfoUtil.Save();
        // The attendance state is reopened so the grid redraws with the new sign-in data.
        UIStateManager.share.ToAttendance();
    }
    /**
     * 回到菜单
     * 
     */
    public void ToSceneNotice()
    {
        UIStateManager.share.ToStateMainMenu();
    }
}

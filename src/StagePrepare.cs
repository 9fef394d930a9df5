/*
 * Builds the pre-fight screen for a finite-mode stage. Start scales the layout, shows the stage
 * number, wires the return and start buttons, and hands the start button to the player guide.
 * InitClothesList clones a hidden template row once per star tier and fills it with that tier's
 * condition, stars and reward item. StartFight spends one finite energy and saves, and IntoGame
 * then switches to the shooting level. With no energy left it opens an energy panel instead. The
 * energy display flag set in Start is cleared again in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class StagePrepare : SceneState
{
    int kLoopTimes = 3;
    void Start()
    {			
        GameObject scaleRoot=GenericHelper.FindChildByName(gameObject,"AnchorScale");
        GenericHelper.IpadScale(scaleRoot,false);
        GameObject labelStage = GenericHelper.FindChildByName(gameObject,"Stage");
        labelStage.GetComponent<UILabel>().text=string.Format("第{0}关",GameRuntimeData.stageIDFinite.ToString());
        GameObject btnReturn=GenericHelper.FindChildByName(gameObject, "ButtonReturn");
        UIEventListener.Get(btnReturn).onClick=ReturnToStage;
        // This flag stays true only while this screen is enabled, because OnDisable turns it back
        // off.
        GameRuntimeData.showEnergyFinite=true;
        UIStateManager.share.ShowCommon(true);

        InitClothesList();

        GameObject btnIntoGame = GenericHelper.FindChildByName(gameObject,"IntoGame");
        // += adds StartFight to any handler already on the button, while the return button's
        // handler is replaced with =.
        UIEventListener.Get(btnIntoGame).onClick+= StartFight;
        PlayerGuideMain.share.InitData(btnIntoGame.transform, new Transform[] { btnIntoGame.transform }, GuideManager.GuideType.StartFiniteGame);
    }

    void InitClothesList()
    {
        GameObject gridNode = GenericHelper.FindChildByName(gameObject, "UIGrid");
        GameObject template_Item = GenericHelper.FindChildByName(gridNode, "Template_Item");


        // kLoopTimes of 3 matches the three branches below: i = 0 is the one-star row, i = 1 the
        // two-star row, and any other value the three-star row.
        for (int i = 0; i < kLoopTimes; i++)
        {
            GameObject item = NGUITools.AddChild(gridNode, template_Item);
            item.SetActive(true);
            UILabel label=GenericHelper.FindChildWidgetByName<UILabel>(item, "Condition");
            UISprite spriteName = GenericHelper.FindChildWidgetByName<UISprite>(item,"SpriteName");
            UILabel rewardContent=GenericHelper.FindChildWidgetByName<UILabel>(item, "RewardContent");
            GameObject spriteEncourage = GenericHelper.FindChildByName(item, "Spriteencouragement");
            UISprite chestIcon = spriteEncourage.GetComponent<UISprite>();

            // Every row reads the same stage id, so all three rows share one sprite and one
            // description template and differ only in condition and reward.
            StageFiniteMissionConfig stageConfig = UserInfoUtil.GetStageFiniteMissionConfig(GameRuntimeData.stageIDFinite);
            spriteName.spriteName=stageConfig.spriteName;

            GameObject condition1=GenericHelper.FindChildByName(item, "Condition1");
            UILabel conditionLabel = condition1.GetComponent<UILabel>();
            string conditionContent;
            // These stay 0 when the tier's reward dictionary is empty, and the item lookups below
            // then use id 0.
            int itemId = 0;
            int num = 0;
            Dictionary<int, int> dic = new Dictionary<int, int>();

            if (i == 0)
            {
                conditionContent = stageConfig.starOne.ToString();
                dic = GameDataMng.GameInfo.StageFiniteConfigs[GameRuntimeData.stageIDFinite].starOneReward;
                // Each pass overwrites itemId and num, so only the pair enumerated last is shown;
                // with a single reward entry, that entry is the one shown.
                foreach (KeyValuePair<int, int> reward in dic)
                {
                    itemId = reward.Key;
                    num = reward.Value;
                }
                conditionLabel.text = "一星条件";
                // Stars are cumulative: the row for tier n turns on SpriteStar1 through SpriteStar
                // n.
                GameObject spriteStar1= GenericHelper.FindChildByName(condition1, "SpriteStar1");
                spriteStar1.SetActive(true);
            }
            else if (i == 1)
            {
                conditionContent = stageConfig.starTwo.ToString();
                dic = GameDataMng.GameInfo.StageFiniteConfigs[GameRuntimeData.stageIDFinite].starTwoReward;
                foreach (KeyValuePair<int, int> reward in dic)
                {
                    itemId = reward.Key;
                    num = reward.Value;
                }
                conditionLabel.text = "二星条件";
                GameObject spriteStar1 = GenericHelper.FindChildByName(condition1, "SpriteStar1");
                spriteStar1.SetActive(true);
                GameObject spriteStar2 = GenericHelper.FindChildByName(condition1, "SpriteStar2");
                spriteStar2.SetActive(true);

            }
            else
            {
                conditionContent = stageConfig.starThree.ToString();
                dic = GameDataMng.GameInfo.StageFiniteConfigs[GameRuntimeData.stageIDFinite].starThreeReward;
                foreach (KeyValuePair<int, int> reward in dic)
                {
                    itemId = reward.Key;
                    num = reward.Value;
                }
                conditionLabel.text = "三星条件";
                GameObject spriteStar1 = GenericHelper.FindChildByName(condition1, "SpriteStar1");
                spriteStar1.SetActive(true);
                GameObject spriteStar2 = GenericHelper.FindChildByName(condition1, "SpriteStar2");
                spriteStar2.SetActive(true);
                GameObject spriteStar3 = GenericHelper.FindChildByName(condition1, "SpriteStar3");
                spriteStar3.SetActive(true);
            }
            chestIcon.spriteName= GameDataMng.GameInfo.ItemConfig[itemId].ImageWithFrame;
            // Every "X" in the description becomes the tier's condition. For example, a starTwo of
            // 30 and the description "Kill X" give "Kill 30". The reward line then reads name,
            // then "X", then count, such as "CoinX5".
            label.text=stageConfig.description.Replace("X", conditionContent);
            string rewardName = GameDataMng.GameInfo.ItemConfig[itemId].Name;
            rewardContent.text =string.Format("{0}X{1}",rewardName,num);
        }
            // repositionNow makes the UIGrid lay out the new rows on its next update.
            gridNode.GetComponent<UIGrid>().repositionNow=true;
    }

    void SetRewardContent(Dictionary<int, int> dic,int id,int number)
    {
        foreach (KeyValuePair<int, int> item in dic)
        {
            id = item.Key;
            number= item.Value;
        }
    }

    void ReturnToStage(GameObject go)
    {
        UIStateManager.share.ToStateChallenge();
    }

    void StartFight(GameObject go)
    {
        // The guide is marked finished on any press, even when there is no energy to start.
        if(!GameDataMng.UserInfo.finishGuide)
        {
            GameDataMng.UserInfo.finishGuide = true;
        }
        if(GameDataMng.UserInfo.energyFinite>0)
        {
            // The button's collider is disabled so that further taps can't spend more energy while
            // the save is still running.
            go.GetComponent<BoxCollider>().enabled = false;
            UserInfoUtil.UseEnergyFinite(1);
            UserInfoUtil.SetTaskRoleRun();
            GameDataMng.UserInfo.activeAmountInfos[0].isFinish = true;
            // IntoGame runs from the save callback, so the scene changes only after the save has
            // finished.
            UserInfoUtil.Save(() => { IntoGame(); });
        }
        else
        {
            GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefab/UIprefab/PanelEnergyFinite"));
            // Passing false keeps the panel's local position and scale under the shared UI root.
            obj.transform.SetParent(SceneState.mUIRoot.transform, false);
        }
    }
    void IntoGame()
    {
        GameRuntimeData.SetDailyMission("Finite", 1);
        GameDataMng.UserInfo.StageMode = StageModeType.Finite;
        SceneManager.Share.GotoNextSceneViaPreLoading("ShootLevel_2_1");
    }

    void OnDisable()
    {
        GameRuntimeData.showEnergyFinite = false;
    }
}

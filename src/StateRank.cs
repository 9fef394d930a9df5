/*
 * Drives the leaderboard screen and its rank-based treasure reward. Start scales the anchor and
 * calls Init, which wires the buttons and opens the first tab. Each tab switch destroys and
 * rebuilds the rows, taken either from the user's stored rank list or from Rank(), which sorts
 * server scores and slots the player in. Claiming the reward hides the top-three row effects,
 * gathers treasure contents in GetTreasureReward, animates a box, opens it in OnOpenTreasure1 and
 * staggers item tweens. The full-screen buttonAll handler is swapped in stages (ClearMRootChild,
 * then CleraDecoration when decorations were composed) until isTreasureTime is reset and the
 * screen returns to normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sirius.Protocol;

public class StateRank : SceneState
{

    /// <summary>
    /// Rows built by FillRankList for the current tab; ClearRankList destroys their objects and
    /// empties this list, so the list always matches what the grid shows.
    /// </summary>
    private List<RankItem> rankList = new List<RankItem>();

    /// <summary>
    /// 特效奖励
    /// </summary>
    private List<GameObject> rankEffect = new List<GameObject>();

    /// <summary>
    /// 排行榜表画出
    /// </summary>
    public const int kRankTblIDOffice = 1;	
    /// <summary>
    /// These IDs are the keys of tabs and the argument of SwitchPanel, where they only choose which
    /// tab sprite is highlighted; the rows come from the same source on every tab.
    /// </summary>
    public const int kRankTblIDLab = 2;	
    public const int kRankTblIDGymnasium = 3;

    /// <summary>
    /// Maps each tab ID to its button so ChangeTabState can highlight one and reset the others.
    /// </summary>
    private Dictionary<int, GameObject> tabs = new Dictionary<int, GameObject>();

    #region unity inspector

    private GameObject rankBarPlayer;
    private GameObject btnReward;
    private GameObject btnOffice;
    private GameObject btnLab;
    private GameObject btnGymnasium;
    private GameObject list;
    private GameObject btnReturn;

    #endregion

    #region private member
    private Leaderboard curRankTbl;

    private RankInfo myRank = new RankInfo();

    /// <summary>
    /// Upper bound on the rows Rank() returns, counting the player's own row.
    /// </summary>
    private int count = 50;

    private int index;

    private List<SRankItem> rankInfos;

    #endregion
	
    [HideInInspector]
    public GameObject mRoot;

    private GameObject buttonAll;
    /// <summary>
    /// Set by RewardGet from the player's rank, then passed on by TreasureInUI to
    /// GetTreasureReward.
    /// </summary>
    private int rewardTreasureID;
    /// <summary>
    /// Start of the reward item row and the step between items; each SetTween call recomputes them
    /// and SetTweenPosition reads them.
    /// </summary>
    private Vector3 rewardItemPositionFrom;
    private float rewartItemPositionOffset;
    private GameObject treasureContent;
    /// <summary>
    /// Width of the TreasureContent sprite, read once in Init; reward items are spread across this
    /// width.
    /// </summary>
    private float spriteWidth;
    /// <summary>
    /// Seconds between reward item spawns, and also each item's tween duration, so
    /// WaitForEffectEnd's wait depends on it.
    /// </summary>
    private float effectOffset = 0.5f;

    [HideInInspector]
    public Vector3 from;
    /// <summary>
    /// True from TreasureInUI until the reward is dismissed; it stops a second box animation from
    /// starting on top of the first.
    /// </summary>
    private bool isTreasureTime = false;
    /// <summary>
    /// Set when the reward produced decorations, so dismissing the items opens the decoration panel
    /// instead of ending the reward.
    /// </summary>
    private bool hasDecorationComposed = false;

    // Use this for initialization
    void Start ()
    {
        UIStateManager.share.ShowCommon(false);

        // anchor
        GameObject anchorScale = GenericHelper.FindChildByName(gameObject, "AnchorScale", true);
        GenericHelper.IpadScale(anchorScale, false);
        
        Init();
    }

    private void Init()
    {

        btnOffice = GenericHelper.FindChildByName(gameObject, "Office", true);
        btnLab = GenericHelper.FindChildByName(gameObject, "Lab", true);
        btnGymnasium = GenericHelper.FindChildByName(gameObject, "Gymnasium", true);

        list = GenericHelper.FindChildByName(gameObject, "Grid", true);
        btnReturn = GenericHelper.FindChildByName(gameObject, "BtnReturn", true);
        btnReward = GenericHelper.FindChildByName(gameObject, "RewardBtn", true);

        rankBarPlayer = GenericHelper.FindChildByName(gameObject, "RankBarPlayer", true);

        mRoot = GenericHelper.FindChildByName(gameObject, "mRoot", true);
        buttonAll = GenericHelper.FindChildByName(mRoot, "buttonAll", true);

        UIEventListener.Get(btnReturn).onClick = (go) =>
        {
            ButtonReturn();
        };

        UIEventListener.Get(btnReward).onClick = (go) =>
        {
            RewardGet();
        };

        UIEventListener.Get(btnOffice).onClick = (go) =>
        {
            SwitchPanel(kRankTblIDOffice);
        };

        UIEventListener.Get(btnLab).onClick = (go) =>
        {
            SwitchPanel(kRankTblIDLab);
        };

        UIEventListener.Get(btnGymnasium).onClick = (go) =>
        {
            SwitchPanel(kRankTblIDGymnasium);
        };

        tabs.Add(kRankTblIDOffice, btnOffice);
        tabs.Add(kRankTblIDLab, btnLab);
        tabs.Add(kRankTblIDGymnasium, btnGymnasium);

        treasureContent = GenericHelper.FindChildByName(mRoot, "TreasureContent", true);
        // spriteWidth is read only here, so later changes to the content sprite's size do not
        // change item spacing.
        spriteWidth = treasureContent.GetComponent<UISprite>().width;

        // Opens on the office tab, which also builds the first list and the player bar.
        SwitchPanel(kRankTblIDOffice);
    }


    private void ShowBtnReward()
    {
        // The reward button shows only while the score-changed flag is set; RewardGet clears that
        // flag.
        if (GameDataMng.UserInfo.isChangeScore)
        {
            btnReward.SetActive(true);
        }
        else
        {
            btnReward.SetActive(false);
        }
    }

    private void SwitchPanel(int id)
    {
        // Old rows and the effect list are cleared first so top-three effects from the previous
        // list are not kept.
        ClearRankList();
        rankEffect.Clear();

        ChangeTabState(id);

        // Runs before the player bar is filled because Rank() replaces myRank; when a stored rank
        // list is used, myRank keeps its earlier value.
        InitRankList();

        SetPlayerRankInfo(myRank);
        // repositionNow makes the UIGrid lay out its children again after rows were added and
        // removed.
        list.GetComponent<UIGrid>().repositionNow = true;
    }


    // 更换tab上按钮的状态
    private void ChangeTabState(int id)
    {
        foreach (KeyValuePair<int, GameObject> item in tabs)
        {
            UISprite sprite = item.Value.GetComponent<UISprite>();
            if (sprite)
            {
                // "changelabel1" marks the selected tab and "changelabel" all the others.
                sprite.spriteName = id == item.Key ? "changelabel1" : "changelabel";
            }
        }
    }

    private void ClearRankList()
    {
        foreach (RankItem rank in rankList)
        {
            // Unity's overloaded bool check skips rows whose object has already been destroyed.
            if (rank && rank.gameObject)
            {
                Destroy(rank.gameObject);
            }
        }
        rankList.Clear();
    }

    private void SetPlayerRankInfo(RankInfo rankInfo)
    {
        DelegateRankInfo(rankInfo);
    }

    private void DelegateRankInfo(RankInfo rankInfo)
    {
        // Fills the pinned player bar, then refreshes the reward button's visibility.
        if (rankBarPlayer != null)
        {
            RankItem item = GenericHelper.GetComponent<RankItem>(rankBarPlayer);

            item.Init(rankInfo);
        }
        ShowBtnReward();
    }

    private void RewardGet()
    {
        // The top-three effects are hidden so they don't show over the reward animation; they come
        // back when the reward is dismissed.
        foreach (var e in rankEffect)
        {
            e.SetActive(false);
        }

        // The flag is cleared before the animation so ShowBtnReward keeps the button hidden after
        // this claim; the Save call at the end stores it.
        GameDataMng.UserInfo.isChangeScore = false;
        rewardTreasureID = GetRewardTreasureID(GameDataMng.UserInfo.rank);
        // Fixed local start point for the box tween; this local hides the from field.
        Vector3 from = new Vector3(335, 20, 0);
        btnReward.SetActive(false);
        TreasureInUI(from);
        UserInfoUtil.Save(null);
    }

    /// <summary>
    /// Bands are inclusive, with highRank the smaller number. Example: bands 1–3 and 4–10 with rank
    /// 5 return the second band's treasure. A rank in no band falls back to the last entry, so
    /// rankConfig must not be empty.
    /// </summary>
    private int GetRewardTreasureID(int rank)
    {
        int count = GameDataMng.GameInfo.rankConfig.Count;
        for (int i = 0; i < count; i++)
        {
            int high = GameDataMng.GameInfo.rankConfig[i].highRank;
            int low = GameDataMng.GameInfo.rankConfig[i].lowRank;
            if (rank >= high && rank <= low)
            {
                return GameDataMng.GameInfo.rankConfig[i].rewardTreasureID;
            }
        }
        return GameDataMng.GameInfo.rankConfig[count - 1].rewardTreasureID;
    }

    private void ButtonReturn()
    {
        Background.share.PlayReverseCloud();
        UIStateManager.share.ToStateHomePage();
    }

    private void TreasureInUI(Vector3 from)
    {
        // Re-entry guard; only ClearMRootChild's plain branch or CleraDecoration clears it.
        if (isTreasureTime)
        {
            return;
        }
        isTreasureTime = true;
        // buttonAll covers the screen while the reward plays; its click handler stays unset until
        // WaitForEffectEnd assigns one, so early taps do nothing.
        buttonAll.SetActive(true);

        // Contents are gathered before the box is spawned so the lists read by the item coroutines
        // are ready.
        GetTreasureReward(rewardTreasureID);
        GameObject treasure = Instantiate(Resources.Load("UI/Prefab/TreasureBox")) as GameObject;
        treasure.transform.parent = mRoot.transform;
        TweenPosition t = treasure.GetComponent<TweenPosition>();
        t.from = from;
        t.to = new Vector3(0, 47, 0);
        t.eventReceiver = gameObject;
        // NGUI calls this method by name on eventReceiver when the tween ends, so renaming
        // OnOpenTreasure1 breaks the chain.
        t.callWhenFinished = "OnOpenTreasure1";
    }

    private void OnOpenTreasure1()
    {
        // Found by partial name because an instantiated object's name is not exactly
        // "TreasureBox".
        GameObject box = GenericHelper.FindChildByPartName(mRoot, "TreasureBox", true);
        box.GetComponent<UITexture>().enabled = false;
        GameObject fx = GenericHelper.FindChildByName(box, "fx_ui_treasure00", true);
        fx.SetActive(true);
        fx.GetComponent<ParticleSystem>().Play();

        // Both coroutines count from this moment: items begin spawning after 0.8 s, and the
        // dismiss handler is attached after the last item settles.
        StartCoroutine(TreasureEffect(box));
        StartCoroutine(WaitForEffectEnd());
    }

    private IEnumerator TreasureEffect(GameObject go)
    {
        // Matches the 0.8 s that WaitForEffectEnd adds to its own wait.
        yield return new WaitForSeconds(0.8f);
        int count = GameRuntimeData.uiNameList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject rewardItem = Resources.Load("UI/Prefab/Test1") as GameObject;
            rewardItem.transform.localScale = Vector3.one;
            rewardItem.transform.localPosition = go.transform.localPosition;
            // Each SetTween waits effectOffset * i seconds, so items appear one every 0.5 s.
            StartCoroutine(SetTween(i, rewardItem, count));
        }
        treasureContent.SetActive(true);
    }

    private IEnumerator WaitForEffectEnd()
    {
        int count = GameRuntimeData.uiNameList.Count;
        // Waits one step longer than the last item needs. Example: 3 items give (3+1)*0.5+0.8 =
        // 2.8 s, while the third item starts at 1.8 s and ends its 0.5 s tween at 2.3 s.
        yield return new WaitForSeconds((float)((count + 1) * effectOffset + 0.8));
        UIEventListener.Get(buttonAll).onClick = ClearMRootChild;
    }

    private IEnumerator SetTween(int i, GameObject test, int count)
    {
        yield return new WaitForSeconds(effectOffset * i);
        
        // AddChild clones the prefab under TreasureContent. uiSpriteNameList, uiPropAmountList and
        // uiNameList are read with the same i, so each must be at least as long as uiNameList.
        GameObject tempItem = NGUITools.AddChild(treasureContent, test);
        tempItem.SetActive(true);

        UISprite sprite = tempItem.GetComponent<UISprite>();
        if (sprite)
        {
            sprite.spriteName = GameRuntimeData.uiSpriteNameList[i];
        }
        
        UILabel label = GenericHelper.FindChildWidgetByName<UILabel>(tempItem, "Info", true);
        UILabel nameLabel = GenericHelper.FindChildWidgetByName<UILabel>(tempItem, "Name", true);
        if (label)
        {
            label.text = string.Format("X {0}", GameRuntimeData.uiPropAmountList[i]);
        }
        if (nameLabel)
        {
            nameLabel.text = GameRuntimeData.uiNameList[i];
        }

        // Spreads count items evenly over the sprite width, then widens the step. Example with
        // width 400 and 3 items: the step is 100, the first item is at -200+100 = -100, the step
        // becomes 110, giving x = -100, 10, 120.
        rewartItemPositionOffset = spriteWidth / (count + 1);
        float originX = spriteWidth / 2;
        if (count < 4)
        {
            rewardItemPositionFrom = new Vector3(-originX + rewartItemPositionOffset, -70, 0);
        }
        else if (count == 4)
        {
            // Four items start 35 further left and step 25 wider in total. Example with width 400:
            // the step is 80, the start is -200+80-35 = -155, the step becomes 105, giving -155,
            // -50, 55, 160.
            rewardItemPositionFrom = new Vector3(-originX + rewartItemPositionOffset - 35, -70, 0);
            rewartItemPositionOffset += 15;
        }
        rewartItemPositionOffset += 10;
        SetTweenPosition(i, tempItem, count);
    }

    private void SetTweenPosition(int i, GameObject go, int count)
    {
        TweenPosition t = go.GetComponent<TweenPosition>();
        // Each item moves from where AddChild placed it to its slot in the row at y = -70.
        t.from = go.transform.localPosition;
        t.to = new Vector3(rewardItemPositionFrom.x + i * rewartItemPositionOffset, rewardItemPositionFrom.y, rewardItemPositionFrom.z);
        t.duration = this.effectOffset;
    }

    private void ClearMRootChild(GameObject go)
    {
        // Only the spawned item clones carry "Test1" in their name, so other children of
        // TreasureContent stay.
        foreach (Transform child in treasureContent.transform)
        {
            if (child.name.Contains("Test1"))
            {
                Destroy(child.gameObject);
            }
        }
        treasureContent.SetActive(false);
        GameObject treasure = GenericHelper.FindChildByPartName(mRoot, "TreasureBox", true);
        Destroy(treasure);


        // Decorations get a second screen: the handler is swapped to CleraDecoration, and
        // isTreasureTime stays set until that panel is closed.
        if (hasDecorationComposed)
        {
            hasDecorationComposed = false;
            GameObject decorationPanel = GenericHelper.FindChildByName(mRoot, "ComposeDecoration", true);
            GameObject decorationUI = GenericHelper.FindChildByName(decorationPanel, "DecorationUI", true);
            int count = GameRuntimeData.decorationID.Count;
            float x = 0;
            float addX = 0;
            // Card layout: one card is centred, two sit at -170 and 170, and three or more start
            // at -250 in steps of 250 (-250, 0, 250 for three).
            if (count == 1)
            {
                x = 0;
            }
            else if (count == 2)
            {
                x = -170;
                addX = 340;
            }
            else
            {
                x = -250;
                addX = 250;
            }
            
            for (int i = 0; i < count; i++)
            {
                // DecorationUI is a template inside the panel, and the clones are made active, so
                // CleraDecoration can tell them apart by activeInHierarchy.
                GameObject decoration = Instantiate(decorationUI) as GameObject;
                decoration.SetActive(true);
                decoration.transform.parent = decorationPanel.transform;
                decoration.transform.localScale = Vector3.one;

                GameObject decorationName = GenericHelper.FindChildByName(decoration, "name", true);
                int decorationID = GameRuntimeData.decorationID[i];
                // Each decorationID value is used directly as a treasureDrawConfig key for the
                // card's name and sprite.
                decorationName.GetComponent<UILabel>().text = GameDataMng.GameInfo.treasureDrawConfig[decorationID].name;
                string spriteName = GameDataMng.GameInfo.treasureDrawConfig[decorationID].spriteName;
                GenericHelper.FindChildWidgetByName<UISprite>(decorationName, "Sprite", true).spriteName = spriteName;
                decoration.transform.localPosition = new Vector3(x + addX * i, -60, 0);
            }
            decorationPanel.SetActive(true);
            UIEventListener.Get(buttonAll).onClick = CleraDecoration;

            GameObject toStateDecoration = GenericHelper.FindChildByName(decorationPanel, "ToStateDecoration", true);
            UIEventListener.Get(toStateDecoration).onClick = ToStateDecoration;
        }
        else
        {
            foreach (GameObject e in rankEffect)
            {
                e.SetActive(true);
            }
            // The UI lists are emptied only once no decoration screen follows; the decoration
            // branch leaves that to CleraDecoration.
            ClearList();

            isTreasureTime = false;
            UIEventListener.Get(buttonAll).onClick = null;
            buttonAll.SetActive(false);
        }
    }

    private void CleraDecoration(GameObject go)
    {
        GameObject panel = GenericHelper.FindChildByName(mRoot, "ComposeDecoration", true);
        foreach (Transform child in panel.transform)
        {
            // The inactive template also matches the name, so the active check keeps it from being
            // destroyed.
            if (child.name.Contains("DecorationUI") && child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject);
            }
        }
        panel.SetActive(false);

        UIEventListener.Get(buttonAll).onClick = null;
        buttonAll.SetActive(false);
        isTreasureTime = false;
        ClearList();
        foreach (GameObject e in rankEffect)
        {
            e.SetActive(true);
        }
    }

    private void ClearList()
    {
        GameDataMng.GameInfo.ClearAllUIList();
    }

    private void ToStateDecoration(GameObject go)
    {
        UIStateManager.share.ToStateDecoration();
    }

    private void GetTreasureReward(int treasureID)
    {
        // Lists are cleared first so items from an earlier reward are not shown again.
        GameDataMng.GameInfo.ClearAllUIList();
        Dictionary<int, int> treasure = new Dictionary<int, int>();
        Dictionary<int, int> decoration = new Dictionary<int, int>();
        int allWeight = 0;
        int count = 0;

        foreach (var item in GameDataMng.GameInfo.treasureDrawConfig)
        {
            // Only the entry matching treasureID is read; the break after it ends the scan.
            if (item.Key == treasureID)
            {
                // The last three digits of the ID give the item count: 1003 gives 3.
                count = item.Key % 1000;
                for (int i = 0; i < item.Value.Plans.Count; i++)
                {
                    int weight = item.Value.Plans[i].Weight;
                    allWeight += weight;
                    int id = item.Value.Plans[i].ID;
                    // Dictionary.Add throws if a plan lists the same ID twice.
                    treasure.Add(id, weight);

                    if (treasureID == 1003 && GameDataMng.GameInfo.treasureDrawConfig[id].isDecorationUse)
                    {
                        int quality = GameDataMng.GameInfo.decorationConfig[id].quality;
                        if (quality == 1)
                        {
                            decoration.Add(id, weight);
                        }
                    }
                }
                break;
            }
        }
        GameDataMng.GameInfo.SetTreasureContents(allWeight, treasure, count);

        // Read after SetTreasureContents; a non-empty decorationID list switches ClearMRootChild
        // to the decoration path.
        if (GameRuntimeData.decorationID.Count > 0)
        {
            hasDecorationComposed = true;
            GameDataMng.UserInfo.hasDecorationComposed = true;
        }
    }

    private void InitRankList()
    {
        // Uses the stored list when it has entries; otherwise Rank() builds one and also updates
        // myRank and the user's rank.
        List<RankInfo> rankInfo =  GameDataMng.UserInfo.GetRankList().Count != 0 ?
            new List<RankInfo>(GameDataMng.UserInfo.GetRankList().Values) : Rank();
        FillRankList(rankInfo);
    }

    private void FillRankList(List<RankInfo> info)
    {
        GameObject grid = GenericHelper.FindChildByName(gameObject, "Grid", true);
        // RankBar under the grid is the template; each row is a clone of it, activated after
        // creation.
        GameObject go = GenericHelper.FindChildByName(grid, "RankBar", true);

        for (int i = 0; i < info.Count; i ++)
        {
            GameObject g = NGUITools.AddChild(grid, go);
            g.SetActive(true);
            RankItem item = g.AddComponent<RankItem>();
            item.Init(info[i]);

            // Only ranks 1 to 3 get an effect; the Contains check stops the same object from being
            // listed twice.
            if (info[i].Rank <= 3)
            {
                GameObject bar = GenericHelper.FindChildByName(g, "Plane_1-1", true);
                if (bar && !rankEffect.Contains(bar))
                {
                    rankEffect.Add(bar);
                }
            }

            rankList.Add(item);
        }

        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.repositionNow = true;
    }

    private List<RankInfo> Rank()
    {
        MainManager.ResetRankList();
        List<int> keys = new List<int>(GameDataMng.ServerInfo.Ranks.Keys);
        // Sorts IDs by score, highest first: the comparer returns the second score minus the
        // first.
        keys.Sort((x1, x2) =>
            {
                return -GameDataMng.ServerInfo.Ranks[x1].Score + GameDataMng.ServerInfo.Ranks[x2].Score;
            });
        List<RankInfo> rankInfos = new List<RankInfo>();
        int myRankIndex = 1;

        for (int i = 0; i < keys.Count; i ++)
        {
            RankInfo rankInfo = GameDataMng.ServerInfo.Ranks[keys[i]];

            // Only strictly higher scores count, so on a tie the player is placed ahead of that
            // entry.
            bool isSelfRank = rankInfo.Score > GameDataMng.UserInfo.score;

            if (isSelfRank)
            {
                myRankIndex++;
            }

            if (rankInfos.Count < count)
            {
                // Entries scoring above the player keep their 1-based rank i+1. Entries at or
                // below get i+2, leaving a gap for the player. Example: scores 90, 80, 70 and
                // player 85 give ranks 1, 3, 4, and the player later goes in at rank 2.
                rankInfo.Rank = (i + (isSelfRank ? 1 : 2));
                rankInfos.Add(rankInfo);
            }
            else if (!isSelfRank)
            {
                // Once the list is full, the loop goes on only to count higher scores; as the keys
                // are sorted, the first lower score means none remain.
                break;
            }
        }

        // myRankIndex starts at 1 and grows once per higher score, so Rank is one-based. For
        // example, two higher scores give rank 3 here, and the insert index below is 3 - 1 = 2.
        RankInfo info = new RankInfo()
        {
            ID = GameDataMng.UserInfo.ID,
            Rank = myRankIndex,
            NickName = GameDataMng.UserInfo.Account,
            Score = GameDataMng.UserInfo.score,
            Portrait = GameDataMng.UserInfo.IconName
        };

        // The player is inserted only within the cap. The insert can push the list one past count,
        // so the last row is dropped: 50 rows plus the player at rank 12 give 51, and the row at
        // the end goes.
        if (myRankIndex <= count)
        {
            rankInfos.Insert(myRankIndex - 1, info);
            if (rankInfos.Count > count)
            {
                rankInfos.Remove(rankInfos[rankInfos.Count - 1]);
            }
        }

        myRank = info;
        // GetRewardTreasureID later reads this rank when the reward is claimed.
        GameDataMng.UserInfo.rank = myRankIndex;
        return rankInfos;
    }
}

/*
 * Shows the selected role's level and stats and lets the player buy levels. Start runs init, which
 * wires the return, upgrade and max buttons and calls SetAllProps to fill the labels, bars and
 * price for the role chosen by GameRuntimeData.currentSelectPeople. Each purchase deducts
 * currency, adds levels, refreshes the view with SetAllProps and saves the user data.
 */
using UnityEngine;
using System;
using System.Globalization;

public class StateRoleUpgrade : SceneState
{
	//prop gameobject
    private GameObject Prop1;
    private GameObject Prop2;
    private GameObject Prop3;
    private GameObject Prop4;


    //Button
    private GameObject buttonReturn;
    private GameObject buttonUpgrade;
    private GameObject buttonMax;

    private GameObject MaxPicture;

    /// <summary>
    /// Only Init reads this guard, so that path wires the handlers once; Start calls init directly
    /// without checking it.
    /// </summary>
    private bool m_start = false;
 
	
	// Use this for initialization
	void Start () 
    {
        gameObject.SetActive(true);

        init();
	}

    void Init()
    {
        if (m_start)
        {
            return;
        }

        m_start = true;

        init();
    }

    private void init()
    {
        buttonReturn = GenericHelper.FindChildByName(gameObject, "ButtonReturn", true);
        UIEventListener.Get(buttonReturn).onClick = OnReturnCharacter;

        buttonUpgrade = GenericHelper.FindChildByName(gameObject, "ButtonUpgrade", true);
        UIEventListener.Get(buttonUpgrade).onClick = OnButtonUpgrade;
 
        buttonMax = GenericHelper.FindChildByName(gameObject, "ButtonMAX", true);
        MaxPicture = GenericHelper.FindChildByName(gameObject, "SpriteMAX", true);
        UIEventListener.Get(buttonMax).onClick = OnButtonRoleMax;

        SetAllProps();
    }

    private void SetAllProps()
    {
        RoleInfo roleInfo = UserInfoUtil.GetOneRoleInfo(GameRuntimeData.currentSelectPeople);

        // The upgrade button is hidden once the role is at max level.
        buttonUpgrade.SetActive(!roleInfo.IsMaxLevel());

        // The max button shows the diamond cost of reaching max level, which OnButtonRoleMax
        // charges.
        GenericHelper.FindChildByName(buttonMax, "Label", true).GetComponent<UILabel>().text = roleInfo.GetMaxCost().ToString();

        GameObject item = GenericHelper.FindChildByName(gameObject, "Item", true);


        // The role name label sits beside Item, not inside it, so it is searched from Item's
        // parent.
        GenericHelper.FindChildByName(item.transform.parent.gameObject, "LabelRoleName", true).GetComponent<UILabel>().text = roleInfo.GetNameUI();
        GenericHelper.FindChildByName(item, "Picture", true).GetComponent<UISprite>().spriteName = roleInfo.GetName();

        // Both branches write the same level text; they differ only in showing the MAX sprite or
        // the max button.
        if (!isMaxValue())
        {
            GenericHelper.FindChildByName(item, "LabelMaxLevel", true).GetComponent<UILabel>().text =  "/" + roleInfo.GetMaxLevel();
            GenericHelper.FindChildByName(item, "LabelCurrentLevel", true).GetComponent<UILabel>().text = "LV" + roleInfo.Level;
            MaxPicture.SetActive(false);
            buttonMax.SetActive(true);
        }
        else
        {
            GenericHelper.FindChildByName(item, "LabelMaxLevel", true).GetComponent<UILabel>().text ="/" + roleInfo.GetMaxLevel();
            GenericHelper.FindChildByName(item, "LabelCurrentLevel", true).GetComponent<UILabel>().text = "LV" + roleInfo.Level;

            MaxPicture.SetActive(true);
            buttonMax.SetActive(false);
        }


        Prop4 = GenericHelper.FindChildByName(item, "Prop4", true);
        if (!isMaxValue())
        {
            SetProps(Prop4, roleInfo.GetExpAdd().ToString("F1") + "%", "/" + roleInfo.GetExpAddMax() + "%".ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            SetProps(Prop4, roleInfo.GetExpAdd().ToString("F1")+ "%", "/" + roleInfo.GetExpAddMax() + "%".ToString(CultureInfo.InvariantCulture));
        }
        // Slider fill is the current value over the maximum, e.g. 12.5 of 25 gives 0.5.
        GenericHelper.FindChildByName(item, "Progress Bar4", true).GetComponent<UISlider>().value = roleInfo.GetExpAdd() / roleInfo.GetExpAddMax();

        Prop2 = GenericHelper.FindChildByName(item, "Prop2", true);
        if (!isMaxValue())
        {
            SetProps(Prop2, roleInfo.GetArmor().ToString(CultureInfo.InvariantCulture), "/" + roleInfo.GetArmorMax().ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            SetProps(Prop2, roleInfo.GetArmor().ToString(CultureInfo.InvariantCulture), "/" + roleInfo.GetArmorMax().ToString(CultureInfo.InvariantCulture));
        }
        // The float cast keeps the division fractional: 120 of 200 gives 0.6, not 0.
        GenericHelper.FindChildByName(item, "Progress Bar2", true).GetComponent<UISlider>().value = (float)roleInfo.GetArmor() / roleInfo.GetArmorMax();

        Prop1 = GenericHelper.FindChildByName(item, "Prop1", true);
        if (!isMaxValue())
        {
            SetProps(Prop1, roleInfo.GetHp().ToString(CultureInfo.InvariantCulture), "/" + roleInfo.GetHpMax().ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            SetProps(Prop1, roleInfo.GetHp().ToString(CultureInfo.InvariantCulture), "/" + roleInfo.GetHpMax().ToString(CultureInfo.InvariantCulture));
        }
        GenericHelper.FindChildByName(item, "Progress Bar1", true).GetComponent<UISlider>().value = (float)roleInfo.GetHp() / roleInfo.GetHpMax();


        Prop3 = GenericHelper.FindChildByName(item, "Prop3", true);
        if (!isMaxValue())
        {
            SetProps(Prop3, roleInfo.GetScoreAdd().ToString() + "%", "/" + roleInfo.GetScoreAddMax() + "%".ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            SetProps(Prop3, roleInfo.GetScoreAdd().ToString(CultureInfo.InvariantCulture) + "%", "/" + roleInfo.GetScoreAddMax() + "%".ToString(CultureInfo.InvariantCulture));
        }
        GenericHelper.FindChildByName(item, "Progress Bar3", true).GetComponent<UISlider>().value = roleInfo.GetScoreAdd() / roleInfo.GetScoreAddMax();



        int itemId, price;
        GameObject sprite = GenericHelper.FindChildByName(buttonUpgrade, "Sprite", true);
        GameObject label = GenericHelper.FindChildByName(buttonUpgrade, "Label", true);
        // The price's item ID chooses the currency icon; with no config for it, the button keeps
        // its previous icon and text and an error is logged.
        roleInfo.GetUpgradePrice(out itemId, out price);
        ItemConfig config;
        if (GameDataMng.GameInfo.ItemConfig.TryGetValue(itemId, out config) && config != null)
        {
            sprite.GetComponent<UISprite>().spriteName = config.Image;
            label.GetComponent<UILabel>().text = price.ToString();
        }
        else
        {
            Debug.LogError("cannot find item by id: " + itemId);
        }
    }


    private void SetProps(GameObject prop, string oldValue, string newValue)
    {
        GameObject oldValueObj = GenericHelper.FindChildByName(prop, "LabelOld", true);
        oldValueObj.GetComponent<UILabel>().text = oldValue;
        GameObject newValueObj = GenericHelper.FindChildByName(prop, "LabelNew", true);
        newValueObj.GetComponent<UILabel>().text = newValue;
    }

    /// <summary>
    /// Reads the role again and compares its level with the cap; SetAllProps calls it once per stat
    /// block.
    /// </summary>
    private bool isMaxValue()
    {
        RoleInfo roleInfo = UserInfoUtil.GetOneRoleInfo(GameRuntimeData.currentSelectPeople);

        return roleInfo.Level >= roleInfo.GetMaxLevel();
    }

    //玩家升级
    private void OnButtonUpgrade(GameObject go)
    {
        RoleInfo roleInfo = UserInfoUtil.GetOneRoleInfo(GameRuntimeData.currentSelectPeople);
        int itemId, price;
        roleInfo.GetUpgradePrice(out itemId, out price);
        ItemConfig config;
        if (GameDataMng.GameInfo.ItemConfig.TryGetValue(itemId, out config) && config != null)
        {
            bool canUpgrade = false;
            // ID 1 is checked against gold and ID 2 against diamonds; any other ID leaves
            // canUpgrade false and shows the shortage message.
            if (itemId == 1)
                canUpgrade = GameDataMng.UserInfo.Gold >= price;
            else if (itemId == 2)
                canUpgrade = GameDataMng.UserInfo.Diamond >= price;

            if (!canUpgrade)
            {
                MessageBoxData data = new MessageBoxData()
                {
                    body = config.Name + "不足",
                    Single = true
                };
                // The message shows the currency name followed by a shortage note; closing it does
                // nothing.
                UIMessageBox.Create(mUIRoot, data, (n) =>
                {
                });
            }
            else if (itemId == 1)
            {
                // Order: pay, add the level, refresh the shared top bar and this view, then save;
                // only the gold path sets goldChange.
                UserInfoUtil.UseGold(price);
                roleInfo.AddOneLevel();
				GameRuntimeData.goldChange=true;
                UIStateManager.share.ShowCommon(true);
                SetAllProps();
                UserInfoUtil.Save(null);
            }
            else if (itemId == 2)
            {
                // Diamonds are subtracted from the user field directly here, not through a helper
                // as gold is.
                GameDataMng.UserInfo.Diamond -= price;
                roleInfo.AddOneLevel();
                UIStateManager.share.ShowCommon(true);
                SetAllProps();
                UserInfoUtil.Save(null);
            }
        }
        else
        {
            Debug.LogError("Cannot find item by id " + itemId);
        }
    }

    private void OnReturnCharacter(GameObject go)
    {
        // Goes back to whichever state mStateParent recorded as last.
        mStateParent.ToStateLast();
    }

    private void OnButtonRoleMax(GameObject go)
    {
        RoleInfo roleInfo = UserInfoUtil.GetOneRoleInfo(GameRuntimeData.currentSelectPeople);
        int maxCost = roleInfo.GetMaxCost();
        // The whole cost is paid at once; with too few diamonds the charge screen opens with
        // argument 2 instead.
        if (GameDataMng.UserInfo.Diamond >= maxCost)
        {
            GameDataMng.UserInfo.Diamond -= maxCost;
            // The loop counter starts at the current level, so AddOneLevel runs max minus start
            // times: level 3 of 10 gives 7 calls.
            for (int level = roleInfo.Level; level < roleInfo.GetMaxLevel(); level++)
            {
                roleInfo.AddOneLevel();
            }
            UIStateManager.share.ShowCommon(true);
            SetAllProps();
            UserInfoUtil.Save(null);
        }
        else
        {
            UIStateManager.share.ToStateCharge(2);
        }
    }


    private void OnErrorUnlock(RoleInfo roleInfo)
    {
        // Re-locks the role, then shows a message whose close returns to the previous state.
        roleInfo.Lock();

        MessageBoxData data = new MessageBoxData()
        {
            body = "请先解锁该角色",
        };
        UIMessageBox.Create(mUIRoot, data, (n) =>
        {
            OnReturnCharacter(null);
        });
    }


}

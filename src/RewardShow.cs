using System;
using UnityEngine;

/// <summary>
/// The reward popup from the prefab UI/Prefab/RewardShow: a row per item (a copy of the inactive
/// "Item" under "Grid", with the sprite "Icon" and the label "Count"), closed by "ButtonClose".
/// </summary>
public class RewardShow : MonoBehaviour
{
    private Action onClose;
    private GameObject grid;
    private GameObject template;

    /// <summary>
    /// Opens hidden, under the UI root above parent, so that it outlives the screen that asked
    /// for it.
    /// </summary>
    public static RewardShow Create(GameObject parent)
    {
        GameObject go = NGUITools.AddChild(parent.transform.root.gameObject, Resources.Load("UI/Prefab/RewardShow") as GameObject);
        go.SetActive(false);
        RewardShow show = go.AddComponent<RewardShow>();
        show.grid = GenericHelper.FindChildByName(go, "Grid");
        show.template = GenericHelper.FindChildByName(show.grid, "Item");
        UIEventListener.Get(GenericHelper.FindChildByName(go, "ButtonClose")).onClick = delegate { show.Close(); };
        return show;
    }

    public void Init(Action onClose)
    {
        this.onClose = onClose;
    }

    public void AddItem(int itemId, int num)
    {
        GameObject item = NGUITools.AddChild(grid, template);
        item.SetActive(true);
        GenericHelper.FindChildWidgetByName<UISprite>(item, "Icon").spriteName = GameDataMng.GameInfo.ItemConfig[itemId].Image;
        GenericHelper.FindChildWidgetByName<UILabel>(item, "Count").text = "x" + num;
    }

    public void ShowReward()
    {
        gameObject.SetActive(true);
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void Close()
    {
        Destroy(gameObject);
        if (onClose != null)
        {
            onClose();
        }
    }
}

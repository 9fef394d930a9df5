using UnityEngine;

/// <summary>
/// A leaderboard bar: fills the labels "LabelRank", "LabelName", "LabelScore" and the sprite
/// "Portrait" under its object.
/// </summary>
public class RankItem : MonoBehaviour
{
    public void Init(RankInfo info)
    {
        GenericHelper.FindChildWidgetByName<UILabel>(gameObject, "LabelRank").text = info.Rank.ToString();
        GenericHelper.FindChildWidgetByName<UILabel>(gameObject, "LabelName").text = info.NickName;
        GenericHelper.FindChildWidgetByName<UILabel>(gameObject, "LabelScore").text = info.Score.ToString();
        GenericHelper.FindChildWidgetByName<UISprite>(gameObject, "Portrait").spriteName = info.Portrait;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the activity screen's "Content" (with a UIGrid): a row per activity mission, a copy of the
/// inactive child "ActivityItem" with the labels "LabelContent" and "LabelValue" and the sprites
/// "Icon1" to "Icon4".
/// </summary>
public class UIActivity : MonoBehaviour
{
    private GameObject template;
    private List<GameObject> rows = new List<GameObject>();

    public void Init(List<ActivityInfo> infos)
    {
        if (template == null)
        {
            template = GenericHelper.FindChildByName(gameObject, "ActivityItem");
        }
        foreach (GameObject row in rows)
        {
            Destroy(row);
        }
        rows.Clear();

        foreach (ActivityInfo info in infos)
        {
            GameObject row = NGUITools.AddChild(gameObject, template);
            row.SetActive(true);
            GenericHelper.FindChildWidgetByName<UILabel>(row, "LabelContent").text = info.GetIntroduceContent();
            GenericHelper.FindChildWidgetByName<UILabel>(row, "LabelValue").text = info.GetValueNeed().ToString();
            GenericHelper.FindChildWidgetByName<UISprite>(row, "Icon1").spriteName = info.GetIcon1();
            GenericHelper.FindChildWidgetByName<UISprite>(row, "Icon2").spriteName = info.GetIcon2();
            GenericHelper.FindChildWidgetByName<UISprite>(row, "Icon3").spriteName = info.GetIcon3();
            GenericHelper.FindChildWidgetByName<UISprite>(row, "Icon4").spriteName = info.GetIcon4();
            rows.Add(row);
        }
        GetComponent<UIGrid>().repositionNow = true;
    }
}

using UnityEngine;

/// <summary>
/// The player guide: its child "Pointer" points at the guided button until the guide is
/// finished (UserInfo.finishGuide) or the button is gone.
/// </summary>
public class PlayerGuideMain : MonoBehaviour
{
    public static PlayerGuideMain share;

    private GameObject pointer;
    private Transform target;

    void Awake()
    {
        share = this;
        pointer = GenericHelper.FindChildByName(gameObject, "Pointer");
        pointer.SetActive(false);
    }

    /// <summary>
    /// Points at target; clickables are the objects the guide leaves clickable (nothing is blocked
    /// here).
    /// </summary>
    public void InitData(Transform target, Transform[] clickables, GuideManager.GuideType type)
    {
        this.target = target;
        pointer.transform.position = target.position;
        pointer.SetActive(!GameDataMng.UserInfo.finishGuide);
    }

    void Update()
    {
        if (pointer.activeSelf && (GameDataMng.UserInfo.finishGuide || target == null))
        {
            pointer.SetActive(false);
        }
    }
}

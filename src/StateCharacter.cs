/*
 * Shows the selected character's name, hit points and armor in one row cloned from a template
 * under root. It also wires the return and upgrade buttons, and the setup runs once, guarded by
 * m_start. Return goes to the parent state's previous state. Upgrade hides root and shows a
 * sibling panel.
 */
using UnityEngine;

/// <summary>
///show the playCharacter 
/// </summary>
public class StateCharacter : SceneState
{
    private GameObject buttonReturn;
    private GameObject buttonGolden;
    private GameObject buttonDiamond;

    private GameObject buttonUp;
    private GameObject buttonUpgrade;

    //database
    private GameObject characterList;
    private GameObject characterListItem;

    //naming
    private string buttonNameReturn = "Button - Return";
    private string buttonNameUp = "Button - Up";
    private string buttonNameUpgrade = "Button - Upgrade";
    private string characterListName = "UIGrid";
    private string characterListItemName = "Template_Item";
    private string labelCharacterName = "名字 ";
    private string labelCharacterHp = "生命值：";
    private string labelCharacterDefence = "护甲值：";

    public GameObject root; //<Full-UITexture2D-MapBackground>

    private bool m_start;

    // Use this for initialization
    void Start()
    {
        this.gameObject.SetActive(true);
        UIStateManager.share.ShowCommon(false);
        Init();
    }

    private void Init()
    {
        // Any later call returns here, so the buttons and the list row are not created twice.
        if (m_start) return;
        m_start = true;

        init();
    }

    private void init()
    {
        buttonReturn = GenericHelper.FindChildByName(root, buttonNameReturn);
        buttonUp = GenericHelper.FindChildByName(root, buttonNameUp);
        buttonUpgrade = GenericHelper.FindChildByName(root, buttonNameUpgrade);
        UIEventListener.Get(buttonReturn).onClick = this.OnReturnMain;
        UIEventListener.Get(buttonUpgrade).onClick = this.OnUpgrade;
        // The up button's click handler is cleared.
        UIEventListener.Get(buttonUp).onClick = null;

        InitCharacterList();
    }

    private void InitCharacterList()
    {
        characterList = GenericHelper.FindChildByName(root, characterListName);
        characterListItem = GenericHelper.FindChildByName(characterList, characterListItemName);

        // The loop runs once, giving a single row for the selected role.
        for (int i = 0; i < 1; i++)
        {
            GameObject item = NGUITools.AddChild(characterList, characterListItem);
            item.SetActive(true);

            PlayerData data = UserInfoUtil.GetRoleSelected();

            GameObject itemName = GenericHelper.FindChildByName(item, "CharacterName");
            // Each label shows a fixed prefix followed by the value, such as "生命值：" followed by
            // the hit points.
            itemName.GetComponentInChildren<UILabel>().text = labelCharacterName + data.name;
            GameObject itemHp = GenericHelper.FindChildByName(item, "CharacterHp");
            itemHp.GetComponentInChildren<UILabel>().text = labelCharacterHp + data.hp;
            GameObject itemDefence = GenericHelper.FindChildByName(item, "CharacterDefence");
            itemDefence.GetComponentInChildren<UILabel>().text = labelCharacterDefence + data.armor;
        }

        characterList.GetComponent<UIGrid>().repositionNow = true;
    }


    private void OnReturnMain(GameObject go)
    {
        mStateParent.ToStateLast();
    }

    private void OnUpgrade(GameObject go)
    {
        root.SetActive(false);

        // The upgrade panel is looked up under root's parent, so it must be a sibling branch of
        // root.
        GameObject upgradePanel = GenericHelper.FindChildByName(root.transform.parent.gameObject, "Panel - CharacterUpgrade");
        upgradePanel.SetActive(true);
    }
}
